/*
 * Progress for one save slot. It keeps opened levels keyed by level name, per-knight data, item
 * counts, unlocked achievements and event counters. The constructor opens only the first regular
 * level and gives the horse health 1. EventOccur adds to a counter and then calls
 * CheckForAchivments, which unlocks each achievement of that type whose threshold has been
 * reached. Star and horseshoe totals are summed over the opened levels, so they count only levels
 * present in openLevelState.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class KnightData {
	public int health;
	public int coinSave;

	public KnightData(int health, int coinSave) {
		this.health = health;
		this.coinSave = coinSave;
	}
}

[System.Serializable]
public class Slot {
	//Уровни, к которым игрок уже получил доступ
	public Dictionary<string, LevelState> openLevelState;

	public Dictionary<KnightType, KnightData> knightData;

	public KnightType knightType;
	//Количество бонусов, получаемых в бонусных уровнях
	public Dictionary<ItemType, int> items;
	
	//Полнученные за игру
	public Dictionary<string, int> unlockedAchivments;	
	//События, которые происходят в игре и могут влиять на получение достижений
	public Dictionary<GameEventType, int> eventData;

	public DateTime gameLaunchDateTime;

	public Slot(){
		openLevelState = new Dictionary<string, LevelState> ();
		// открыт только первый уровень
		for (int i = 0; i < GameData.levels.Length; i++) {
			// Only index 0, the first level, gets a state; an empty levels array adds none.
			if (i == 1) {
				break;			
			} else {
				openLevelState.Add(GameData.levels[i].name, new LevelState());
			}
		}
		
		for (int i = 0; i < GameData.levelsBonus.Length; i++) {
			// This loop breaks on its first pass, so no bonus level is opened here.
			if (i == 0) {
				break;			
			} else {
				openLevelState.Add(GameData.levelsBonus[i].name, new LevelState());
			}
		}

		knightType = KnightType.horse;

		knightData = new Dictionary<KnightType, KnightData>();
		knightData.Add(KnightType.horse, new KnightData(1, 0));
		knightData.Add(KnightType.zebra, new KnightData(0, 0));
		knightData.Add(KnightType.unicorn, new KnightData(0, 0));

		//Обнуляем значение найденных бонусов - предметов
		items = new Dictionary<ItemType, int>();
		items.Add (ItemType.coin, 0);
		items.Add (ItemType.horseShoe, 0);
		items.Add (ItemType.queen, 0);
		items.Add (ItemType.wizard, 0);
		items.Add (ItemType.bottle, 0);
		knightType = KnightType.horse;

		unlockedAchivments = new Dictionary<string, int> ();
		eventData = new Dictionary<GameEventType, int> ();
		// The launch counter starts at 0 and is kept alongside the launch time.
		gameLaunchDateTime = DateTime.Now;
		eventData.Add (GameEventType.gameLaunch, 0);
	}

	/// <summary>
	/// Открытые звезды
	/// </summary>
	public int StarsCount {
		get {
			int starsCount = 0;
			foreach(var i in openLevelState.Values) {
				starsCount += i.starsCount;
			}
			return starsCount;
		}
	}

	/// <summary>
	/// Найденные подковы
	/// </summary>
	public int HorseShoeCount {
		get {
			int horseShoeCount = 0;
			foreach (var i in openLevelState.Values) {
				horseShoeCount += i.horseShoeCount;
			}
			return horseShoeCount;
		}
	}


	/// <summary>
	/// Checks each achievement of eventType that is not yet unlocked. For example, a starsCollect
	/// achievement with unlockValue 10 unlocks when the stars summed across levels reach 12. Each
	/// name is added only once, with the value 0.
	/// </summary>
	public void CheckForAchivments(GameEventType eventType) {
		for (int i = 0; i < GameData.avialableAchivments.Length; i++) {
			if (GameData.avialableAchivments[i].type == eventType) {
				if (!unlockedAchivments.ContainsKey(GameData.avialableAchivments[i].name)) {
					bool needUnlock = false;
					switch(eventType) {
					case GameEventType.starsCollect:
						needUnlock = StarsCount >= GameData.avialableAchivments[i].unlockValue;
						break;
					case GameEventType.shoeCollect:
						needUnlock = HorseShoeCount >= GameData.avialableAchivments[i].unlockValue;
						break;
					case GameEventType.bonusCollect:
						// Bonus achievements count queens, wizards and bottles together, but not
						// coins or horseshoes.
						needUnlock = items[ItemType.queen] + items[ItemType.wizard] + items[ItemType.bottle] >= GameData.avialableAchivments[i].unlockValue;
						break;
					default:
						// Other event types use their stored counter, and a missing counter never
						// unlocks.
						needUnlock = eventData.ContainsKey(eventType) && eventData[eventType] >= GameData.avialableAchivments[i].unlockValue;
						break;
					}
					if(needUnlock){
						unlockedAchivments.Add(GameData.avialableAchivments[i].name, 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts add up: starting from 2, EventOccur(type, 3) leaves 5, and an unseen type starts at
	/// count.
	/// </summary>
	public void EventOccur(GameEventType eventType, int count) {
		if (eventData.ContainsKey (eventType)) {
			eventData[eventType] += count;
		} else {
			eventData.Add(eventType, count);
		}
		CheckForAchivments (eventType);
	}
}
