/*
 * Runs the main menu. Start activates Google Play Games, signs in while no slot has been selected
 * yet, initialises the slot and credits panels and shows the language flag. The buttons and Escape
 * open or close panels, start a game or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class MenuMain : MonoBehaviour
{
    public PanelSlot panelSlot;
    public PanelCredits panelCredits;
    public Text startText;
    public Text exitText;
    public Image imageEng;
    public Image imageRus;
    public AudioSource audioSource;

    private void Start()
    {
        PlayGamesPlatform.Activate();

        // ButtonSlot.Click sets slotSelected to a slot index, so once a slot has been entered,
        // returning here skips the sign-in.
        if (GameData.slotSelected == -1)
        {
            GooglePlayAuthenticate();
        }

        panelSlot.Init();
        panelCredits.Init();

        startText.text = Localisation.GetText("Start");
        exitText.text = Localisation.GetText("Exit");
        // The Russian flag shows only for a Russian system language; every other language shows
        // the English one.
        imageRus.gameObject.SetActive(Application.systemLanguage == SystemLanguage.Russian);
        imageEng.gameObject.SetActive(Application.systemLanguage != SystemLanguage.Russian);
    }

    public void ButtonExitClick()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        Application.Quit();
    }

    public void ButtonStartClick()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        // With all three slots empty, the slot picker is skipped and slot 0 is started directly,
        // which creates it and loads MenuLevel.
        if (GameData.save.slot[0] == null && GameData.save.slot[1] == null && GameData.save.slot[2] == null)
        {
            panelSlot.slots[0].Click();
        }
        else
        {
            panelSlot.Show();
        }
    }

    public void ButtonCredits_Click()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }

        panelCredits.Show();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (panelCredits.isActiveAndEnabled)
            {
                panelCredits.ButtonClose_Click();
            }
            else if (panelSlot.isActiveAndEnabled)
            {
                panelSlot.ButtonClose_Click();            
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void GooglePlayAuthenticate()
    {
        // The sign-in result is ignored; MenuLevel checks Social.localUser.authenticated before
        // reporting achievements.
        Social.localUser.Authenticate((bool success) => { });
    }
}
