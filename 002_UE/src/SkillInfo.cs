/*
 * Accumulates skill energy toward maxEnergy and reports progress, clamped to 0..1, through
 * skillPEvent, which Init connects to the skill button. AddEnergy sends a pooled effect flying to
 * the button and adds the energy only when the effect arrives.
 */
using DG.Tweening;
using UnityEngine;

public class SkillInfo
{
	/// <summary>
	/// 当前累积到条的值
	/// </summary>
	public float currentEnergy = 0;
	/// <summary>
	/// 累积满值
	/// </summary>
	public float maxEnergy = 300;
	/// <summary>
	/// 是否能够添加
	/// </summary>
	public bool isCanAdd = true;
	/// <summary>
	/// 是否能够使用
	/// </summary>
	public bool IsCanUseSkill
	{
		get { return currentEnergy >= maxEnergy; }
	}
	/// <summary>
	/// 技能信息更新通知
	/// </summary>
	public UE.UnityEvent<float> skillPEvent = new UE.UnityEvent<float>();

	int countA = 0;
	/// <summary>
	/// 初始化技能信息
	/// </summary>
	public void Init()
	{
		skillPEvent.AddListener(p =>
		{
			GameUiManager.Instance.SetTheSkillButton(p, Vector3.zero, null, false);
		});
	}
	/// <summary>
	/// 添加能量
	/// </summary>
	/// <param name="ey"></param>
	/// <param name="pos"></param>
	public void AddEnergy(float ey, Vector3 pos)
	{
		if (!isCanAdd) return;
		countA++;
		var tran = ResourceManager.Instance.GetEffect("eff-fentuowei").gameObject.AddComponent<SelfDestroy>().SetDestoryTime(0.5f).transform;

		tran.position = pos;
		var ren = tran.GetComponent<TrailRenderer>();
		if (ren != null)
		{
			ren.sortingOrder = 11;
		}
		tran.gameObject.SetActive(false);
		// Across calls the delay cycles through 0.08, 0.16 and 0 s. On arrival the add is skipped
		// if adding is disabled or the bar is already full. A single add can still pass the max,
		// for example 290 + 20 stores 310 and reports progress 1.
		tran.DOMove(GameUiManager.Instance.skillButtonPos + Vector3.back, 0.45f).OnComplete(() =>
		{
			if (!isCanAdd || currentEnergy >= maxEnergy) return;
			currentEnergy += ey;
			var p = currentEnergy / maxEnergy;
			skillPEvent.Invoke(Mathf.Clamp01(p));
			if (currentEnergy >= maxEnergy)
			{
				SoundControl.Instance.PlaySound("SM01_080_SE", 0.7f);
			}
		}).OnStart(() =>
		{
			tran.gameObject.SetActive(true);
		}).SetDelay(countA % 3 * 0.08f);
	}
	/// <summary>
	/// 清空能量
	/// </summary>
	public void ClearEnergy()
	{
		currentEnergy = 0;
		var p = currentEnergy / maxEnergy;
		skillPEvent.Invoke(Mathf.Clamp01(p));
	}
	/// <summary>
	/// 设置指定能量
	/// </summary>
	public void SetEnergyValue(float v)
	{
		currentEnergy = v;
		var p = currentEnergy / maxEnergy;
		skillPEvent.Invoke(Mathf.Clamp01(p));
	}
}
