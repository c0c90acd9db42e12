/*
 * Enables the achievements button only while the local user is authenticated, checked every frame
 * in Update, and opens the platform achievements UI on click.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.UI;

public class ButtonGooglePlayAchievments : MonoBehaviour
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
        Social.ShowAchievementsUI();
    }
}
