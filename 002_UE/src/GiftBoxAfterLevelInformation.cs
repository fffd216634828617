/*
 * Holds one gift box row, gated by level, with its type and three string keys for the gotten,
 * opened and reserved-lock states.
 */
using UnityEngine;

public class GiftBoxAfterLevelInformation {
	/// <summary>
	/// The column and field are spelled Giftld, and both must match that spelling.
	/// </summary>
	[CSVColumnAttributer("Giftld")]
	public int Giftld;
	/// <summary>
	/// GiftLockLevel and GiftType stay raw strings, so callers have to parse them themselves.
	/// </summary>
	[CSVColumnAttributer("GiftLockLevel")]
	public string GiftLockLevel;
	[CSVColumnAttributer("GiftType")]
	public string GiftType;
	[CSVColumnAttributer("KeyForGiftHadGotten")] /*检测可以打开和送礼的凭证*/
	public string KeyForGiftHadGotten;
	[CSVColumnAttributer("KeyForGiftHadOpened")] /*是否打开了*/
	public string KeyForGiftHadOpened;
	[CSVColumnAttributer("LockInactive")]/*预留锁*/
	public string LockInactive;
}
