/*
 * Shows one day of the sign-in list: reward icon, day, count and name. State 1 marks the day as
 * signed, showing the tick and greying the icon; any other state shows a white icon with no tick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到界面的一天：奖励图标、数量、第几天，已签到的显示勾
/// </summary>
public class ClockItem : MonoBehaviour
{
    public Image Icon;
    public Text DayText;
    public Text CountText;
    public Text NameText;
    /// <summary>
    /// 已经签到的标记
    /// </summary>
    public GameObject HadClockIn;

    public void Init(ClockInInfo data, int state)
    {
        CommonTools.SetTheSpriteOfImage(Icon, ResourceManager.SpriteOfHero(data.Icon));
        CommonTools.SetTheTextString(DayText, "第" + data.Day + "天");
        CommonTools.SetTheTextString(CountText, "×" + data.Count);
        CommonTools.SetTheTextString(NameText, data.RewardName);
        HadClockIn.SetActive(state == 1);
        Icon.color = state == 1 ? Color.grey : Color.white;
    }
}
