/*
 * Holds a role's id and level plus display names taken from CSVDataInfo.roleNames; ToString writes
 * "id,lvl" and the string constructor reads that back, refilling the names from the table by id.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

[Serializable]
public class RoleInfo
{
	/// <summary>
	/// 美少女战士id
	/// </summary>
	public int RoleId;
	/// <summary>
	/// 美少女战士名
	/// </summary>
    public string chName = "水兵月";
    public string roleName = RoleNames.r_1;
    public string IconName = RoleIconNames.r_1;
    /// <summary>
    /// 必杀级别
    /// </summary>
    public int lvl = 2;
	public ExplainSkills expSkill;

    public RoleInfo()
    {
		//默认第一个
		var ri = CSVDataInfo.roleNames[0];
		RoleId = ri.index;
		chName = ri.chName;
		roleName=ri.name;
		IconName=ri.iconName;
		lvl =1;
    }
	public RoleInfo(string str)
	{
		// Null or empty input keeps the field defaults: RoleId 0, lvl 2, and the initial names.
		if(string.IsNullOrEmpty(str)) return;
		//str:0@0//1@0//2@0//4@0//
		string [] tmp = str.Split(str.Contains(",")?',':'@');
		RoleId = int.Parse( tmp[0]);
		lvl = tmp.Length>1? int.Parse(tmp[tmp.Length-1]):CommonTools.GetRoleInfoOfHad(RoleId).lvl;

        var ri = CSVDataInfo.roleNames[RoleId];
        roleName = ri.name;
        chName = ri.chName;
        IconName = ri.iconName;
	}
    public override string ToString()
    {
		var sb = new StringBuilder();
		sb.Append(RoleId);
		sb.Append(',');
		sb.Append(lvl);
        return sb.ToString();
    }
}
