/*
 * Holds one mission row. Level, Count and Award stay strings here, and MissionInfoChange later
 * turns them into integer lists.
 */
using UnityEngine;

public class MissionInfo {

	[CSVColumnAttributer("id")]
	public int ID;
	[CSVColumnAttributer("missiondescription")]
	public string Missiondescription;
	[CSVColumnAttributer("requirement")]
	public string Requirement;
	[CSVColumnAttributer("level")]
	public string Level;
	[CSVColumnAttributer("count")]
	public string Count;
	[CSVColumnAttributer("award")]
	public string Award;
	[CSVColumnAttributer("type")]
	public int Type;

}
