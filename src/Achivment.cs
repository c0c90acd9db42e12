/*
 * Achievement data: each Achivment pairs an event type with a threshold (unlockValue) and a Prize
 * bundle, and Slot.CheckForAchivments unlocks it once the matching counter reaches that threshold.
 */
using UnityEngine;
public struct Prize{
    
    public int coins;

    public int queen;

    public int wizard;

    public int bottle;

    /// <summary>
    /// Level names granted by this prize.
    /// </summary>
    public string[] levels;

    public Prize(int coins, int queen, int wizard, int bottle, string[] levels)
    {
        this.coins = coins;
        this.queen = queen;
        this.wizard = wizard;
        this.bottle = bottle;
        this.levels = levels;
    }
}

public class Achivment {
	public string name;
	public GameEventType type;
	public int unlockValue;
	public Prize prize;
	/// <summary>
	/// Identifier of the matching Google Play achievement.
	/// </summary>
	public string googlePlayAchievmentID;
	public Achivment(string name, GameEventType type, int unlockValue, Prize prize, string googlePlayAchievmentID) {
		this.name = name;
		this.type = type;
		this.unlockValue = unlockValue;
		this.prize = prize;
		this.googlePlayAchievmentID = googlePlayAchievmentID;
	}
}
