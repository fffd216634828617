/*
 * Holds one shop entry: its id, name, count, value, explanation, type, icon, and an integer Off
 * column.
 */
using UnityEngine;

public class ShopMsgInfo {

	[CSVColumnAttributer("id")]
	public int Id;
	[CSVColumnAttributer("shopname")]
	public string Shopname;
	[CSVColumnAttributer("shopcount")]
	public int Shopcount;
	[CSVColumnAttributer("shopvalue")]
	public int Shopvalue;
	[CSVColumnAttributer("explain")]
	public string Explain;
	[CSVColumnAttributer("type")]
	public int Type;
	[CSVColumnAttributer("shopicon")]
	public string Shopicon;
	/// <summary>
	/// Off is an int read straight from the off column, with no range check in this class.
	/// </summary>
	[CSVColumnAttributer("off")]
	public int Off;
}
