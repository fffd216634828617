/*
 * Manages masks on SelfInfo objects. While active, each move adds a step to every mask in state 1.
 * ToAction decides whether to run the mask action. That action raises OnMaskAction, then returns
 * each state-1 mask that has counted backSteps steps to state 0 and plays Yun_Back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using Venus;

public class BlackMaskInfo
{
	public virtual void AddMask(SelfInfo info)
	{
		this.allMasks.Add(info);
	}

	public virtual void RemoveMask(SelfInfo info)
	{
		this.allMasks.Remove(info);
	}

	public virtual void OnMoveOneStep(TaskInfo info)
	{
		if (!this.IsActive())
		{
			return;
		}
		this.moveCount++;
		for (int i = 0; i < this.allMasks.Count; i++)
		{
			if (this.allMasks[i].maskState == 1)
			{
				this.allMasks[i].maskYunStep++;
			}
		}
	}

	public virtual void ToAction(UnityAction callBack)
	{
		this.actionCallBack = callBack;
		if (!this.IsActive())
		{
			this.actionCallBack();
			return;
		}
		// The action runs after at least one move, unless leading is on and CurLVL_V2.x is not 7.
		// Otherwise, a mask flagged isZBMiss forces it with moveCount zeroed, which skips the
		// restore loop.
		if (this.moveCount >= 1 && (!LeaderPlayer.instance.isLeading || GameManager.Instance.CurLVL_V2.x == 7f))
		{
			this.OnAction();
		}
		else if (this.allMasks.Any((SelfInfo item) => item.isZBMiss))
		{
			this.moveCount = 0;
			this.OnAction();
		}
		else
		{
			this.actionCallBack();
		}
	}

	protected virtual void OnAction()
	{
		this.OnMaskAction.Invoke(this);
		// The event is raised before restoring, so listeners see masks still in state 1.
		if (this.moveCount != 0)
		{
			for (int i = 0; i < this.allMasks.Count; i++)
			{
				if (this.allMasks[i].maskState == 1 && this.allMasks[i].maskYunStep >= this.backSteps)
				{
					this.allMasks[i].maskYunStep = 0;
					this.allMasks[i].maskState = 0;
					this.allMasks[i].Play(HeroState.Yun_Back);
				}
			}
		}
		this.moveCount = 0;
	}

	protected virtual bool IsActive()
	{
		return this.isActive && this.allMasks.Count != 0;
	}

	/// <summary>
	/// Reports true if any mask is in state 0. It returns false when inactive or when no masks
	/// exist.
	/// </summary>
	public virtual bool IsMaskMove()
	{
		if (!this.IsActive())
		{
			return false;
		}
		for (int i = 0; i < this.allMasks.Count; i++)
		{
			if (this.allMasks[i].maskState == 0)
			{
				return true;
			}
		}
		return false;
	}

	public bool isActive;

	public int moveCount;

	public UnityAction actionCallBack;

	protected int backSteps = 4;

	public UE.UnityEvent<BlackMaskInfo> OnMaskAction = new UE.UnityEvent<BlackMaskInfo>();

	public List<SelfInfo> allMasks = new List<SelfInfo>();
}
