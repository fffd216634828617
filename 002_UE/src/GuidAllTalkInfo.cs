/*
 * Holds one guide talk row, and Msg turns a slash-separated id string into a queue of ints, stored
 * in the untagged msg field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuidAllTalkInfo {
	[CSVColumnAttributer("id")]
	public int Id;
	[CSVColumnAttributer("talkmsg")]
	public string talkmsg;
	[CSVColumnAttributer("interval")]
	public string Interval;
	[CSVColumnAttributer("tsmsg")]
	public string Tsmsg;
	[CSVColumnAttributer("titleactive")]
	public int Titleactive;
	[CSVColumnAttributer("tstitle")]
	public string Tstitle;
	public Queue<int> msg;

	/// <summary>
	/// For example, "3/7/12" gives a queue that dequeues 3, then 7, then 12. int.Parse throws on
	/// any piece that is not a number, such as the empty piece in "3//7".
	/// </summary>
	public Queue<int> Msg(string data)
	{
		// On null or empty input the queue is not rebuilt, so the call returns the previous msg,
		// or null if no earlier call built one.
		if(data != null && data != string.Empty)
		{
			msg = new Queue<int>();
			
			string[] msgid = data.Split('/');
			foreach(string str in msgid)
			{
				msg.Enqueue(int.Parse(str));
			}
		}
		return msg;
	}
}
