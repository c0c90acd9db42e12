/*
 * Shows the credits panel with localized headings. Init adds those headings on top of the base
 * setup and moves the slide target down 20 units. Show slides the panel up and close slides it
 * down. A close sound plays only when sound is enabled in the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCredits : PanelMoveable
{
    public Text textHeader, textDev, textArt, textMusic, textSound, textClose;
    public AudioSource audioSource;

    public override void Init()
    {
        base.Init();
        textClose.text = Localisation.GetText("Close");
        textHeader.text = Localisation.GetText("Authors");
        textDev.text = Localisation.GetText("Dev");
        textArt.text = Localisation.GetText("Art");
        textMusic.text = Localisation.GetText("Music");
        textSound.text = Localisation.GetText("Sound");
        // Applied once in Init, so every later MoveUp and MoveDown uses the shifted target.
        AddToDestinationY(-20);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(MoveUp());
    }

    public void ButtonClose_Click()
    {
        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }
        StopAllCoroutines();
        StartCoroutine(MoveDown());
    }
}
