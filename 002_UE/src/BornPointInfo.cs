/*
 * Keeps one BornPointInfo per grid cell of the current level in a static cache. SelfInfo objects
 * produced at a point are queued, and only the head gets isStartMove. When a queued object shows,
 * or the head dies, the new head is released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BornPointInfo
{
	public static void Init()
	{
		BornPointInfo.allBPInfo.Clear();
	}

	public static BornPointInfo GetInfo(int x_, int y_, Vector3 pos_)
	{
		// The cache is cleared whenever CurLevelStr changes, so points from an earlier level are
		// never returned.
		if (BornPointInfo.lvl != GameManager.Instance.CurLevelStr)
		{
			BornPointInfo.lvl = GameManager.Instance.CurLevelStr;
			BornPointInfo.Init();
		}
		Vector2 key = new Vector2(x_, y_);
		// An existing entry keeps its first pos; pos_ is ignored on later calls.
		if (!BornPointInfo.allBPInfo.ContainsKey(key))
		{
			BornPointInfo.allBPInfo.Add(key, new BornPointInfo
			{
				x = x_,
				y = y_,
				pos = pos_
			});
		}
		return BornPointInfo.allBPInfo[key];
	}

	public void InstantiateSelfInfo(SelfInfo info)
	{
		this.lastSelf = info;
		info.SetProduceInfo();
		info.OnShowEvent.AddListener(new UnityAction<SelfInfo>(this.Show));
		if (this.dorpSelfs.Count == 0)
		{
			info.isStartMove = true;
		}
		this.dorpSelfs.Add(info);
	}

	public Vector3 GetLastPos()
	{
		return this.pos + Vector3.up * 0.8f;
	}

	private void Show(SelfInfo si)
	{
		this.dorpSelfs.Remove(si);
		if (this.dorpSelfs.Count > 0)
		{
			this.dorpSelfs[0].isStartMove = true;
		}
	}

	public void OnDied(SelfInfo si)
	{
		if (this.dorpSelfs.Contains(si))
		{
			// Only the head's removal releases the next object, because later ones were never
			// started.
			bool flag = this.dorpSelfs.IndexOf(si) == 0;
			this.dorpSelfs.Remove(si);
			if (flag && this.dorpSelfs.Count > 0)
			{
				this.dorpSelfs[0].isStartMove = true;
			}
		}
	}

	private static string lvl = "1";

	private static Dictionary<Vector2, BornPointInfo> allBPInfo = new Dictionary<Vector2, BornPointInfo>();

	public int x;

	public int y;

	private Vector3 pos;

	private SelfInfo lastSelf;

	private List<SelfInfo> dorpSelfs = new List<SelfInfo>();
}
