/*
 * Holds one role animation row: an index, an internal name, a Chinese name, and the role level
 * needed for it.
 */
using UnityEngine;

public class RoleAnims
{
	[CSVColumnAttributer("index")]
	public int index;
	[CSVColumnAttributer("name")]
	public string name;
	[CSVColumnAttributer("chName")]
	public string chName;
	/// <summary>
	/// needRoleLvl is an int, so the unlock level can be compared directly without parsing.
	/// </summary>
	[CSVColumnAttributer("needRoleLvl")]
	public int needRoleLvl;

	public RoleAnims()
	{
		
	}
}
