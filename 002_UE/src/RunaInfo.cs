/*
 * Records, for each code, the grid cells added under it and marks cells dead as they are removed.
 * Once every cell of a code is dead, the code is dropped and OnRunaRemoved fires with its first
 * cell. ToMoveComplete flies an object to the task position with DOTween and counts the flights in
 * progress for IsFlyRuna.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using UnityEngine.Events;

public class RunaInfo
{
	public int flyRunaCount = 0;

	public UE.UnityEvent<MapIndex> OnRunaRemoved = new UE.UnityEvent<MapIndex>();
	public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RunaStateInfo>> runaDic;

	public RunaInfo()
	{
		runaDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<RunaStateInfo>>();
	}

	public void AddRunaCode(string code, int m, int n)
	{
		RunaStateInfo t= new RunaStateInfo() { mi =new MapIndex(m, n) };
		if (runaDic.ContainsKey(code))
		{
			runaDic[code].Add(t);
		}
		else
		{
			runaDic.Add(code, new System.Collections.Generic.List<RunaStateInfo> { t });
		}
	}

	/// <summary>
	/// Skips codes with a single cell; for the rest, sc counts the cells that share the first
	/// cell's x. isV stays true only for two cells on one x, or six cells with three on that x. For
	/// example, cells (0,0) and (1,0) give sc 1, so the first entry gets isV false.
	/// </summary>
	public void Init()
	{
		foreach (var item in runaDic)
		{
			var c = item.Value.Count;
			if (c == 1) continue;
			var fc = item.Value[0].mi.x;
			int sc = 1;
			for (int j = 1; j < item.Value.Count; j++)
			{
				if (item.Value[j].mi.x == fc)
				{
					sc++;
				}
			}
			if (c == 2)
			{
				if (sc == 2) 
					continue;
			}
			else if (c == 6)
			{
				if (sc == 3)
					continue;
			}
			item.Value[0].isV = false;
		}
	}

	/// <summary>
	/// Marks the cell dead under every code, then removes the finished codes after the loop,
	/// because the dictionary cannot change while it is being enumerated.
	/// </summary>
	public void RemoveRuna(int m, int n)
	{
		MapIndex mapIndex = new MapIndex(m, n);
		var keys = new System.Collections.Generic.List<string>();
		foreach (var item in runaDic)
		{
			for (int i = 0; i < item.Value.Count; i++)
			{
				if (item.Value[i].mi.x == mapIndex.x && item.Value[i].mi.y == mapIndex.y)
				{
					item.Value[i].isDied = true;
				}
			}
			if (item.Value.All(it => it.isDied))
			{
				keys.Add(item.Key);
			}
		}
		for (int i = 0; i < keys.Count; i++)
		{
			var t = runaDic[keys[i]][0].mi;
			runaDic.Remove(keys[i]);
			OnRunaRemoved.Invoke(t);
		}
	}

	public bool IsFlyRuna
	{
		get { return flyRunaCount > 0; }
	}

	/// <summary>
	/// Raises flyRunaCount now and lowers it when the path ends. The object first moves 4 units
	/// along -z, offset by (-0.3, 0.3), in 0.1 s. After a 0.25 s delay it follows a 1 s curve
	/// through a point 1 left and 2 up, ending at the task position at that same z.
	/// </summary>
	public void ToMoveComplete(Transform tran, UnityAction uac)
	{
		flyRunaCount++;
		var notRotate = tran.eulerAngles != Vector3.zero;
		var t = 0.1f;
		if (notRotate)
		{
			tran.DORotate(Vector3.zero, t).OnComplete(() =>
			{
				SoundControl.Instance.PlaySound("SM01_073_SE", 0.7f);
			});
		}
		var ep = tran.position + Vector3.back * 4 + new Vector3(-0.3f, 0.3f);
		var ta = GameUiManager.Instance.TaskPos;
		ta.z = ep.z;
		var vp = new[] { ep, new Vector3(ep.x - 1, ep.y + 2, ep.z), ta };
		var ren = tran.GetComponentInChildren<Renderer>();
		if (ren != null)
		{
			ren.sortingOrder = 11;
		}
		tran.DOMove(ep, t);
		tran.DOPath(vp, 1f, PathType.CatmullRom).OnComplete(() =>
		{
			uac.Invoke();
			flyRunaCount--;
			tran.gameObject.SetActive(false);
		}).SetDelay(0.25f).SetEase(Ease.InQuart);
		SoundControl.Instance.PlaySound("SM01_130_SE", 0.7f);
	}
}

public class RunaStateInfo
{
	public MapIndex mi;
	public bool isDied = false;
	public bool isV = true;
}
