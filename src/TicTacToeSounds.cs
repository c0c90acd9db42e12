/*
 * Plays a given clip on its single audio source when sound is on, replacing whatever that source
 * was playing.
 */
using UnityEngine;


public class TicTacToeSounds : MonoBehaviour
{
    public AudioSource audioSource;

    public AudioClip audioClick;
    public AudioClip audioFigureBeat;
    public AudioClip audioDrawnGame;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioVictory;
    public AudioClip audioDefeat;

    public void PlaySound(AudioClip ac)
    {
        if (GameData.save.soundOn)
        {
            audioSource.clip = ac;
            audioSource.Play();
        }
    }
}
