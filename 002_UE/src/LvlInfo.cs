/*
 * Holds one level's configuration row. Only six columns are parsed as numbers: SW, SH, the three
 * RequireIntegral values and bossOrange. Every other column stays a raw string, which other code
 * must split or parse before use.
 */
using UnityEngine;

public class LvlInfo
{

	[CSVColumnAttributer("x")]
	public string x;
	[CSVColumnAttributer("SW")]
	public int SW;
	[CSVColumnAttributer("SH")]
	public int SH;
	[CSVColumnAttributer("randomEleCode")]
	public string randomEleCode;
	[CSVColumnAttributer("randomP")]
	public string randomP;
	[CSVColumnAttributer("limitType")]
	public string limitType;
	[CSVColumnAttributer("limitNum")]
	public string limitNum;
	[CSVColumnAttributer("taskType")]
	public string taskType;
	[CSVColumnAttributer("taskNum")]
	public string taskNum;
	/// <summary>
	/// Three separate integer thresholds, RequireIntegral, RequireIntegral2 and RequireIntegral3,
	/// read from three columns; this class does not check their order.
	/// </summary>
	[CSVColumnAttributer("RequireIntegral")]
	public int RequireIntegral;
	[CSVColumnAttributer("RequireIntegral2")]
	public int RequireIntegral2;
	[CSVColumnAttributer("RequireIntegral3")]
	public int RequireIntegral3;
	/// <summary>
	/// The lowercase column names levelinfo and taskIcon fill the fields LevelInfo and TaskIcon.
	/// </summary>
	[CSVColumnAttributer("levelinfo")]
	public string LevelInfo;
	[CSVColumnAttributer("removeBossCode")]
	public string removeBossCode;
	[CSVColumnAttributer("bossObs")]
	public string bossObs;
	[CSVColumnAttributer("taskIcon")]
	public string TaskIcon;
	[CSVColumnAttributer("prism")]
	public string prism;
	[CSVColumnAttributer("warp")]
	public string warp;
	[CSVColumnAttributer("warp2")]
	public string warp2;
	[CSVColumnAttributer("add5")]
	public string add5;
	[CSVColumnAttributer("BoxStar")]
	public string BoxStar;
	[CSVColumnAttributer("BoxDrop")]
	public string BoxDrop;
	[CSVColumnAttributer("bossOrange")]
	public int bossOrange;
	
}
