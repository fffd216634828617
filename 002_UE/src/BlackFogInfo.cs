/*
 * Holds a set of fog cells and ties the fog action to movement. While active, each move after the
 * first fires the pending action. ToAction finishes at once when inactive, or fires when exactly
 * one move is banked. After any removal, the next action calls the stored callback instead of
 * raising OnFogAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class BlackFogInfo
{
	public void AddFog(int x, int y)
	{
		MapIndex item = new MapIndex(x, y);
		// The Contains check keeps duplicate cells out of allFogs.
		if (!this.allFogs.Contains(item))
		{
			this.allFogs.Add(item);
		}
	}

	public void RemoveFog(int x, int y)
	{
		this.isRemove = true;
		MapIndex item = new MapIndex(x, y);
		this.allFogs.Remove(item);
	}

	public void OnMoveOneStep(TaskInfo info)
	{
		if (!this.IsActive())
		{
			return;
		}
		this.moveCount++;
		if (this.moveCount > 1)
		{
			this.OnAction();
		}
	}

	public void ToAction(UnityAction callBack)
	{
		this.actionCallBack = callBack;
		if (!this.IsActive())
		{
			this.actionCallBack();
			return;
		}
		if (this.moveCount == 1)
		{
			this.OnAction();
		}
	}

	private void OnAction()
	{
		this.moveCount--;
		if (this.isRemove)
		{
			this.isRemove = false;
			this.actionCallBack();
			return;
		}
		this.OnFogAction.Invoke(this);
	}

	private bool IsActive()
	{
		return this.isActive && this.allFogs.Count != 0;
	}

	public bool isActive;

	private bool isRemove;

	private int moveCount;

	public UnityAction actionCallBack;

	public UE.UnityEvent<BlackFogInfo> OnFogAction = new UE.UnityEvent<BlackFogInfo>();

	public List<MapIndex> allFogs = new List<MapIndex>();
}
