/*
 * Exposes the most recently started menu sound component through a static Instance.
 */
using UnityEngine;

public class MenuSound : SoundBehaviour
{
    public AudioClip audioBuyItem;
    public AudioClip audioAchivmentUnlock;

    public static MenuSound Instance { get; set; }

    public void Start()
    {
        Instance = this;
    }
}
