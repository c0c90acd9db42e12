using UnityEngine;


public class TicTacToeSounds : SoundBehaviour
{
    public AudioClip audioFigureBeat;
    public AudioClip audioDrawnGame;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioVictory;
    public AudioClip audioDefeat;
}
