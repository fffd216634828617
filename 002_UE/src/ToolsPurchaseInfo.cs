/*
 * Holds one purchasable tool's row: its id, integer text indexes for the name and description, the
 * current price, a float discount, three image names, a usable flag, a description index and a box
 * index.
 */
using UnityEngine;

public class ToolsPurchaseInfo
{
	[CSVColumnAttributer("ToolsId")]
	public int ToolsId;
	[CSVColumnAttributer("ToolsNameLanguageIndex")]
	public int ToolsNameLanguageIndex;
	[CSVColumnAttributer("ToolsDescriptionIndex")]
	public int ToolsDescriptionIndex;
	[CSVColumnAttributer("ToolsPriceNow")]
	public int ToolsPriceNow;
	/// <summary>
	/// ToolsDiscount is the only float, and the price is an int, so any arithmetic combining them
	/// mixes the two types.
	/// </summary>
	[CSVColumnAttributer("ToolsDiscount")]
	public float ToolsDiscount;
	[CSVColumnAttributer("ToolsIcon")]
	public string ToolsIcon;
	[CSVColumnAttributer("ToolsCheckIcon")]
	public string ToolsCheckIcon;
	[CSVColumnAttributer("ToolsNameImage")]
	public string ToolsNameImage;
	/// <summary>
	/// ToolsCanUse and BoxIndexId are plain ints with no range checks here.
	/// </summary>
	[CSVColumnAttributer("ToolsCanUse")]
	public int ToolsCanUse;
	[CSVColumnAttributer("ToolsNeedShowDescriptionIndex")]
	public int ToolsNeedShowDescriptionIndex;
	[CSVColumnAttributer("BoxIndexId")]
	public int BoxIndexId;
	public ToolsPurchaseInfo()
	{
		
	}
}
