/*
 * Holds one row pairing an integer index with a filter string.
 */
using UnityEngine;

public class WordFilterInfo
{
	[CSVColumnAttributer("index")]
	public int index;
	[CSVColumnAttributer("filterStr")]
	public string filterStr;
	
	public WordFilterInfo()
	{
		
	}
}
