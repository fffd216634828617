/*
 * Holds one row of a continue-before-losing offer, keyed by PurchaseTimes, with the step and time
 * amounts, the money cost, the purchase effect, and icon and tip data.
 */
using UnityEngine;

public class CotinueGameBeforeLose
{
	[CSVColumnAttributer("PurchaseTimes")]
	public int PurchaseTimes;
	[CSVColumnAttributer("TypeStep")]
	public int TypeStep;
	[CSVColumnAttributer("TypeTime")]
	public int TypeTime;
	[CSVColumnAttributer("MoneyNeed")]
	public int MoneyNeed;
	[CSVColumnAttributer("PurchaseEffect")]
	public int PurchaseEffect;
	[CSVColumnAttributer("ToolsIconName")]
	public string ToolsIconName;
	/// <summary>
	/// Both tip fields are ints, not strings, so they store text indexes, while the two icon fields
	/// hold plain names.
	/// </summary>
	[CSVColumnAttributer("ToolsTipsForSaying")]
	public int ToolsTipsForSaying;
	[CSVColumnAttributer("ToolsTipsForInformation")]
	public int ToolsTipsForInformation;
	[CSVColumnAttributer("ToolsIconNameInformation")]
	public string ToolsIconNameInformation;
	public CotinueGameBeforeLose()
	{
		
	}
}
