/*
 * Runs the final screen after all levels are done. Start sets the texts, picks the Russian or
 * English image from the system language and starts the music if sound is on. Update fires a
 * firework burst from a random particle system, then waits a random 0.5–2 s before the next one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelFinal : MonoBehaviour
{
    public Text textTitle, textDescription, textButton;
    public GameObject imageEng, imageRus;
    public PanelLoading panelLoading;
    public AudioSource audioSource;
    public Particle[] particleSalut;

    /// <summary>
    /// The time of the last burst; a new burst fires once more than pause seconds have passed since
    /// it.
    /// </summary>
    private System.DateTime salutTime;
    private float pause;

    public void Start()
    {
        panelLoading.Init();
        textTitle.text = Localisation.GetText("AllLevelsCompleted") + "!";
        textDescription.text = Localisation.GetText("FinalText");
        textButton.text = Localisation.GetText("Yippee") + "!";
        imageRus.SetActive(Application.systemLanguage == SystemLanguage.Russian);
        imageEng.SetActive(!(Application.systemLanguage == SystemLanguage.Russian));
        salutTime = DateTime.Now;
        // The first burst comes 2 s after start; later gaps are random.
        pause = 2;

        if (GameData.save.soundOn)
        {
            audioSource.Play();
        }
    }

    public void ButtonMenu_Click()
    {
        panelLoading.gameObject.SetActive(true);
        SceneManager.LoadScene("MenuLevel");
    }

    public void Update()
    {
        if ((DateTime.Now - salutTime).TotalSeconds > pause)
        {
            salutTime = DateTime.Now;
            pause = UnityEngine.Random.Range(0.5f, 2.0f);
            // The integer range gives 20 to 49 particles per burst.
            particleSalut[UnityEngine.Random.Range(0, particleSalut.Length)].Emit(UnityEngine.Random.Range(20, 50));
        }
    }
}
