/*
 * Tracks a step-driven quota for producing warps: after every stepTar moves, production reopens
 * until warpTar warps are produced in that window or the live count curWarp reaches warpMax.
 * AddWarp and RemoveWarp adjust the live count only, while ProduceWarp also counts toward the
 * window quota.
 */
using System;

public class AddFiveInfo
{
	public bool IsCanProduceWarp
	{
		get
		{
			return this.isWarp && this.isCanProForStep;
		}
	}

	public void Init(string warp)
	{
		if (string.IsNullOrEmpty(warp))
		{
			this.isWarp = false;
			return;
		}
		this.isWarp = true;
		// The expected format is "step|target)max". For example, "3|2)5" gives stepTar 3, warpTar
		// 2 and warpMax 5. A string without ')' fails when array[1] is read.
		string[] array = warp.Split(new char[]
		{
			')'
		});
		string[] array2 = array[0].Split(new char[]
		{
			'|'
		});
		this.stepTar = int.Parse(array2[0]);
		this.warpTar = int.Parse(array2[1]);
		this.warpMax = int.Parse(array[1]);
	}

	public void AddWarp()
	{
		this.curWarp++;
	}

	public void RemoveWarp()
	{
		this.curWarp--;
	}

	public void ProduceWarp()
	{
		this.curWarp++;
		this.proWarp++;
		if (this.proWarp >= this.warpTar || this.curWarp >= this.warpMax)
		{
			this.isCanProForStep = false;
		}
	}

	public void OnMoveOneStep(TaskInfo info)
	{
		this.moveSteps++;
		// Hitting the cap closes production even if a step window would have reopened it.
		if (this.curWarp >= this.warpMax)
		{
			this.isCanProForStep = false;
			return;
		}
		if (this.moveSteps >= this.stepTar)
		{
			this.moveSteps = 0;
			this.proWarp = 0;
			this.isCanProForStep = true;
		}
	}

	private bool isWarp;

	private int stepTar;

	private int warpTar;

	private int warpMax;

	private int curWarp;

	private int proWarp;

	private bool isCanProForStep;

	private int moveSteps;
}
