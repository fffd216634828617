/*
 * Holds one skill explanation row, with all seven columns kept as strings: role, skill names,
 * skill2, skill5 and skillExp.
 */
using UnityEngine;

public class ExplainSkills
{
	[CSVColumnAttributer("roleName")]
	public string roleName;
	[CSVColumnAttributer("skillName")]
	public string skillName;
	/// <summary>
	/// The tag spells the column chineseNmae, and the field uses the same spelling, so the CSV
	/// header must match it exactly.
	/// </summary>
	[CSVColumnAttributer("chineseNmae")]
	public string chineseNmae;
	[CSVColumnAttributer("skill2")]
	public string skill2;
	[CSVColumnAttributer("skill5")]
	public string skill5;
	[CSVColumnAttributer("skillExp")]
	public string skillExp;
	[CSVColumnAttributer("skillName2")]
	public string skillName2;
	
	public ExplainSkills()
	{
		
	}
}
