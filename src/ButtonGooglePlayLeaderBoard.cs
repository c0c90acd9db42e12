/*
 * Enables the leaderboard button only while the local user is authenticated, polled every frame in
 * Update, and on click asks PlayGamesPlatform to show the leaderboard with the given ID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;

public class ButtonGooglePlayLeaderBoard : MonoBehaviour
{
    public Button button;
    // Use this for initialization
    private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
        if (Social.localUser.authenticated)
        {
            if (!button.interactable)
                button.interactable = true;
        }
        else
        {
            if (button.interactable)
                button.interactable = false;
        }
    }

    public void Click()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }


}
