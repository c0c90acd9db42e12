using UnityEngine;
public class GameSound : SoundBehaviour {
	public AudioClip audioStarDrop;
	public AudioClip audioFigureBeat;
	public AudioClip audioEvilLaugh;
	public AudioClip audioHorse;
}
