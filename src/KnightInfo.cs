/*
 * Prices and limits for one knight: coin and horseshoe prices, maximum health and coin save, and
 * two price tables.
 */
using UnityEngine;
public struct KnightInfo {
	public int priceCoin;
	public int priceHorseShoe;
	public int maxHealth;
	public int maxCoinSave;
	public int[,] heartPrice;
	public int[,] saveCoinPrice;

	public KnightInfo(int priceCoin, int priceHorseShoe, int maxHealth, int maxCoinSave, int[,] heartPrice, int[,] saveCoinPrice) {

		this.priceCoin = priceCoin;
		this.priceHorseShoe = priceHorseShoe;
		this.maxHealth = maxHealth;
		this.maxCoinSave = maxCoinSave;
		this.heartPrice = heartPrice;
		this.saveCoinPrice = saveCoinPrice;
	}
}
