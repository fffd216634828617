/*
 * Holds one row mapping an element type to eight string columns, one per variant: Normal, H, V,
 * Popping, Paint, Add5 and rainbow.
 */
using UnityEngine;

public class ElementRelationInfo
{
	/// <summary>
	/// The Type column fills the lowercase field type, and every value stays a raw string with no
	/// parsing.
	/// </summary>
	[CSVColumnAttributer("Type")]
	public string type;
	[CSVColumnAttributer("Normal")]
	public string Normal;
	[CSVColumnAttributer("H")]
	public string H;
	[CSVColumnAttributer("V")]
	public string V;
	[CSVColumnAttributer("Popping")]
	public string Popping;
	[CSVColumnAttributer("Paint")]
	public string Paint;
	[CSVColumnAttributer("Add5")]
	public string Add5;
	[CSVColumnAttributer("rainbow")]
	public string rainbow;
	public ElementRelationInfo()
	{
		
	}
}
