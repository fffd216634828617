/*
 * An empty class with only a parameterless constructor, and no fields or column tags.
 */
using UnityEngine;

public class CSVItem
{
	public CSVItem()
	{

	}
}
