/*
 * Converts a MissionInfo into integer lists by splitting its Level, Count and Award strings on the
 * separator and parsing each piece.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInfoChange {
	public int ID;
	public string Missiondescription;
	public string Requirement;
	public List<int> Level;
	public List<int> Count;
	public List<int> Award;
	public int Type;

	/// <summary>
	/// The field initializer runs before the constructor body, so the splitting always uses '/',
	/// whatever this field is set to later.
	/// </summary>
	public char separator='/';
	public MissionInfoChange(MissionInfo info)
	{
		Level = new List<int>();
		Count = new List<int>();
		Award = new List<int>();

		ID = info.ID;
		Missiondescription = info.Missiondescription;
		Requirement = info.Requirement;
		// For example, "1/3/5" gives Level [1,3,5]. A null string throws on Split, and an empty
		// string splits to one empty piece, which int.Parse rejects.
		string[] ss = info.Level.Split (separator);
		for(int i=0;i<ss.Length;i++)
		{
			Level.Add (int.Parse (ss[i]));
		}
		ss = info.Count.Split (separator);
		// The three lists are parsed independently, so their lengths are never checked against
		// each other.
		for(int i=0;i<ss.Length;i++)
		{
			Count.Add (int.Parse (ss[i]));
		}
		ss = info.Award.Split (separator);
		for(int i=0;i<ss.Length;i++)
		{
			Award.Add (int.Parse (ss[i]));
		}
		Type = info.Type;
	}
}
