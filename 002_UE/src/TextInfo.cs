/*
 * Holds one row pairing a type string with its Chinese text.
 */
using UnityEngine;

public class TextInfo
{
	[CSVColumnAttributer("type")]
	public string type;
	[CSVColumnAttributer("Chinese")]
	public string Chinese;
	public TextInfo()
	{
		
	}
}
