/*
 * Holds one row of a daily check-in reward: the day number, reward name, count, icon, type and
 * child type.
 */
using UnityEngine;

public class ClockInInfo {
	[CSVColumnAttributer("day")]
	public int Day;
	[CSVColumnAttributer("rewardName")]
	public string RewardName;
	[CSVColumnAttributer("count")]
	public int Count;
	[CSVColumnAttributer("icon")]
	public string Icon;
	[CSVColumnAttributer("type")]
	public int Type;
	[CSVColumnAttributer("childtype")]
	public int ChildType;
}
