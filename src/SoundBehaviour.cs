/*
 * Plays the given clip through the shared audio source, but only while the saved sound setting is
 * on.
 */
using UnityEngine;

public class SoundBehaviour : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip audioClick;

    public void PlaySound(AudioClip ac)
    {
        if (GameData.save.soundOn)
        {
            audioSource.clip = ac;
            audioSource.Play();
        }
    }
}
