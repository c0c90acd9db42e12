/*
 * Shows and toggles the social sign-in state. Update polls Social.localUser.authenticated every
 * frame and swaps the button sprite only when it differs. Click signs out of Play Games when
 * signed in, or starts authentication with an empty callback otherwise.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.UI;

using UnityEngine.SocialPlatforms;
public class ButtonGooglePlay : MonoBehaviour
{
    public Sprite spriteOK;
    public Sprite spriteNotOK;
    public Image imageButton;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Social.localUser.authenticated)
        {
            if (imageButton.sprite != spriteOK)
                imageButton.sprite = spriteOK;
        }
        else
        {
            if (imageButton.sprite != spriteNotOK)
                imageButton.sprite = spriteNotOK;
        }
    }

    public void Click()
    {
        if (Social.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        }
        else
        {
            Social.localUser.Authenticate((bool success) => { });
        }
    }

}
