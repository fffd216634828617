/*
 * Holds one row for an addition item, with its id, name, count, float price, float Addmore,
 * description, icon and total count.
 */
using UnityEngine;

public class AdditionInfo {

	[CSVColumnAttributer("id")]
	public int ID;
	[CSVColumnAttributer("name")]
	public string Name;
	[CSVColumnAttributer("count")]
	public int Count;
	[CSVColumnAttributer("price")]
	public float Price;
	[CSVColumnAttributer("addmore")]
	public float Addmore;
	[CSVColumnAttributer("description")]
	public string Description;
    /// <summary>
    /// The field icon is lowercase, unlike its neighbours, and any code that reads it must use that
    /// spelling.
    /// </summary>
    [CSVColumnAttributer("icon")]
    public string icon;
    [CSVColumnAttributer("allcount")]
    public int AllCount;
}
