/*
 * Per-level progress saved to disk; it starts with no stars, horseshoes or coins, and not passed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelState {
	
	public int starsCount;
	public int horseShoeCount;
	public int coins;
	public bool isPassed;
	
	public LevelState(){
		starsCount = 0;
		horseShoeCount = 0;
		coins = 0;
		isPassed = false;
	}
}
