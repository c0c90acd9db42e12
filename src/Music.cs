/*
 * Plays or stops background music to follow the saved music setting, polling it every frame and
 * acting only when it changes; Instance is set in Awake.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public AudioSource audioSource;

    public static Music Instance { get; set; }

    private bool isMusicOn = true;

	private void Awake ()
	{
		Instance = this;
	}
	
	private void Start ()
	{
		UpdateMusic();
	}

    private void Update()
    {
        if (isMusicOn != GameData.save.musicOn)
        {
            UpdateMusic();
        }
    }

    private void UpdateMusic()
    {
        isMusicOn = GameData.save.musicOn;

        if (isMusicOn)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }
}
