/*
 * Holds one level row of user progress: its maximum experience, maximum score and gold, plus drop
 * items and drop rates.
 */
using UnityEngine;

public class UserInfoItem {

	[CSVColumnAttributer("level")]
	public int level;
	[CSVColumnAttributer("maxExp")]
	public int maxExp;
	[CSVColumnAttributer("maxScore")]
	public int maxScore;
	[CSVColumnAttributer("gold")]
	public int gold;
	/// <summary>
	/// dropItems and dropRates stay raw strings, so pairing items with rates is left to whoever
	/// parses them.
	/// </summary>
	[CSVColumnAttributer("dropItems")]
	public string dropItems;
	[CSVColumnAttributer("dropRates")]
	public string dropRates;

}
