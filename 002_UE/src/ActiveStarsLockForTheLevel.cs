/*
 * Holds one row read through CSVColumnAttributer tags: an integer Index and two string columns,
 * Level and LockName.
 */
using UnityEngine;

public class ActiveStarsLockForTheLevel {
	[CSVColumnAttributer("Index")]/*ID*/
	public int Index;
	[CSVColumnAttributer("Level")]/*关卡*/
	public string Level;
	/// <summary>
	/// The column named LockName fills the field KeyLockName, so the tag and the field name differ.
	/// </summary>
	[CSVColumnAttributer("LockName")]/*上锁关卡名字*/
	public string KeyLockName;
}
