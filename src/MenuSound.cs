using UnityEngine;

public class MenuSound : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip audioClick;
    public AudioClip audioBuyItem;
    public AudioClip audioAchivmentUnlock;

    public static MenuSound Instance { get; set; }

    public void Start()
    {
        Instance = this;
    }

    public void PlaySound(AudioClip ac)
    {
        if (GameData.save.soundOn)
        {
            audioSource.clip = ac;
            audioSource.Play();
        }
    }
}
