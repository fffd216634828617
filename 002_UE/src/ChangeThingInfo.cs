/*
 * Holds one row of an exchangeable thing, with seven integer columns and one string icon column.
 */
using UnityEngine;

public class ChangeThingInfo {
	[CSVColumnAttributer("id")]
	public int ID;
	/// <summary>
	/// Name and Description are ints, not strings, so they hold numbers rather than readable text.
	/// </summary>
	[CSVColumnAttributer("name")]
	public int Name;
	[CSVColumnAttributer("description")]
	public int Description;
	[CSVColumnAttributer("no")]
	public int No;
	[CSVColumnAttributer("usecount")]
	public int Usecount;
	[CSVColumnAttributer("price")]
	public int Price;
	[CSVColumnAttributer("icon")]
	public string Icon;
	[CSVColumnAttributer("type")]
	public int Type;
}
