/*
 * Holds one scoring row. All sixteen columns are ints, covering a remove count, the single and
 * combo scores, per-obstacle values, and three Luna bonus figures.
 */
using UnityEngine;

public class ScoreRule {

	[CSVColumnAttributer("removecount")]
	public int removecount;
	/// <summary>
	/// The column singleScore fills the lowercase field singlescore.
	/// </summary>
	[CSVColumnAttributer("singleScore")]
	public int singlescore;
	[CSVColumnAttributer("comboGrowup")]
	public int comboGrowup;
	[CSVColumnAttributer("candy")]
	public int candy;
	[CSVColumnAttributer("baffle")]
	public int baffle;
	[CSVColumnAttributer("crystal")]
	public int crystal;
	[CSVColumnAttributer("fence")]
	public int fence;
	[CSVColumnAttributer("snow")]
	public int snow;
	[CSVColumnAttributer("bowknot")]
	public int bowknot;
	[CSVColumnAttributer("hairhoop")]
	public int hairhoop;
	[CSVColumnAttributer("brooch")]
	public int brooch;
	[CSVColumnAttributer("blackFog")]
	public int blackFog;
	[CSVColumnAttributer("mask")]
	public int mask;
	/// <summary>
	/// LunaBonusBase, LunaBonusGrowup and Luna are three separate columns, and nothing here
	/// combines them.
	/// </summary>
	[CSVColumnAttributer("LunaBonusBase")]
	public int LunaBonusBase;
	[CSVColumnAttributer("LunaBonusGrowup")]
	public int LunaBonusGrowup;
	[CSVColumnAttributer("Luna")]
	public int Luna;




}
