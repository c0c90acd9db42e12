/*
 * Saved settings plus three slots; music, sound and ads start on, and each slot starts null.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Save {
	public bool musicOn;
	public bool soundOn;
	public bool AdsOn;
	public DateTime dateTimeAdsWatch;
	
	public Slot[] slot;
	
	public Save(){
		AdsOn = true;
		musicOn = true;
		soundOn = true;
		slot = new Slot[3];
	}	
}
