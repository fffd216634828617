/*
 * Holds one role's display row: its names, icon names, a string GetLevel, and three integer
 * indexes into language text.
 */
using UnityEngine;

public class RoleNamesInfo
{

	[CSVColumnAttributer("index")]
	public int index;
	[CSVColumnAttributer("name")]
	public string name;
	[CSVColumnAttributer("chName")]
	public string chName;
	[CSVColumnAttributer("iconName")]
	public string iconName;
	/// <summary>
	/// GetLevel stays a string, unlike the integer index fields below, so whoever reads it must
	/// parse it.
	/// </summary>
	[CSVColumnAttributer("GetLevel")]
	public string GetLevel;
	[CSVColumnAttributer("NameIndexInLanguage")]
	public int NameIndexInLanguage;
	/// <summary>
	/// These three fields are integer text indexes, not strings, so the actual wording is looked up
	/// elsewhere by that number.
	/// </summary>
	[CSVColumnAttributer("DescriptionForLv2SkillLanguageIndex")]
	public int DescriptionForLv2SkillLanguageIndex;
	[CSVColumnAttributer("UplevelDescriptionIndex")]
	public int UplevelDescriptionIndex;
	[CSVColumnAttributer("RoleBackIconName")]
	public string RoleBackIconName;
	public RoleNamesInfo()
	{
		
	}
}
