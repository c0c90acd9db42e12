/*
 * Shows the current slot's stars, coins, horseshoes and saved score. Start sets the score title
 * and posts that score to the leaderboard through Unity's Social API. The texts change only when
 * UpdateValues is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStarCoin : MonoBehaviour 
{
	// stars
	public Text textStar;

	// coins
	public Text textCoin;

	// horse shoes
	public Text textHorseShoe;

	// score title
	public Text textScoreTitle;
	// score
	public Text textScore;

	public void Start()
	{
		this.textScoreTitle.text = Localisation.GetText("Score2") + ":";
		this.PostScore();
	}

	// update values 
	public void UpdateValues()
	{
		// The maximum is three stars per level, so 20 levels show as "x/60".
		this.textStar.text = GameData.Slot.StarsCount.ToString() + "/" + (GameData.levels.Length * 3).ToString();
		this.textCoin.text = GameData.Slot.items[ItemType.coin].ToString();
		this.textHorseShoe.text = GameData.Slot.items[ItemType.horseShoe].ToString();
		if (GameData.Slot.eventData.ContainsKey(GameEventType.score))
		{
			this.textScore.text = GameData.Slot.eventData[GameEventType.score].ToString();
		}
	}

	// for post scores
	public void PostScore()
	{
		// Reports only for a signed-in user with a positive saved score, and the result of the
		// report is ignored.
		if (Social.localUser.authenticated == true 
			&& GameData.Slot.eventData.ContainsKey(GameEventType.score) 
			&& GameData.Slot.eventData[GameEventType.score] > 0)
		{
			// send scores in the leader board
			Social.ReportScore(	GameData.Slot.eventData[GameEventType.score], 
								"YOUR_LEADERBOARD_ID", 
								success => { });
		}
	}
 }
