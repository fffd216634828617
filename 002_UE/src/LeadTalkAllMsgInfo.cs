/*
 * Holds one lead talk row, and Msg parses a slash-separated string of ints into the untagged msg
 * queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeadTalkAllMsgInfo {
	[CSVColumnAttributer("id")]
	public int Id;

	[CSVColumnAttributer("position")]
	public int Position;

	[CSVColumnAttributer("interval")]
	public string Interval;

	[CSVColumnAttributer("overclose")]
	public int Overclose;

	public Queue<int> msg;

	/// <summary>
	/// Defaults to string.Empty; Msg does not read this field itself, so the caller has to pass the
	/// string in.
	/// </summary>
	[CSVColumnAttributer("talklist")]
	public string Talklist = string.Empty;


	/// <summary>
	/// For example, "2/5" enqueues 2 and then 5, and any non-numeric piece makes int.Parse throw.
	/// </summary>
	public Queue<int> Msg(string data)
	{
		// Null or empty input keeps the earlier msg, which is null if no earlier call built one.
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
