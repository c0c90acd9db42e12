/*
 * Plays one clip at a time through a single AudioSource, only while sound is on in the save.
 */
using UnityEngine;
public class GameSound : MonoBehaviour {
	public AudioSource audioSource;


	public AudioClip audioClick;
	public AudioClip audioStarDrop;
	public AudioClip audioFigureBeat;
	public AudioClip audioEvilLaugh;
	public AudioClip audioHorse;

	public void PlaySound(AudioClip ac){
		if (GameData.save.soundOn) {
			// Setting a new clip replaces whatever was playing.
			audioSource.clip = ac;
			audioSource.Play ();
		}
	}
}
