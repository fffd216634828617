using UnityEngine;

/// <summary>
/// Gift row for the small map; GiftLevel and GiftType hold slash-separated lists.
/// </summary>
public class ActiveGiftAfterThrowTheSmallMap
{
	/// <summary>
	/// The index.
	/// </summary>
	[CSVColumnAttributer("Id")]
	public int Id;
	/// <summary>
	/// 设置第几关后有礼物，可以填入多个  eg 4/8/9那么将在填写关卡数的情况下开启对应的道具
	/// </summary>
	[CSVColumnAttributer("GiftLevel")]
	public string GiftLevel;
	/// <summary>
	/// 礼物类型及其数量，可以填入多个  eg 1/5/1那么将在对应关卡数下随机打开一个有6种可选择的道具
	/// </summary>
	[CSVColumnAttributer("GiftType")]
	public string GiftType;
	/// <summary>
	/// 是否接受过该礼物，如果true则删档更换数据，无法再使用该方式获得
	/// </summary>
	[CSVColumnAttributer("GiftHadGetkey")]
	public string GiftHadGetkey;
}
