/*
 * A list row for an exchangeable item. Init shows the name, remaining uses and price, and enables
 * buying only when uses remain and CommonTools.Cup covers the price. The detail and buy buttons
 * both go through Buy, which deducts Cup, records one more use for the item's ID and calls Init
 * again so the row refreshes. The buy path also plays a sound and an effect before the reward tip
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeThingItem : MonoBehaviour
{
	public Text Title;
	public Text Msg;
	public Text Depletion;
	public Text Change;
	public Button Detailed;
	public Button BuyBtn;
	public SelfClose GetEffect;
	public ChangeThingInfo Data;
	public Image Icon;

	public void Init(ChangeThingInfo msg)
	{
		Data = msg;
		// A null item sends the row back to the pool, and nothing else is set.
		if (Data == null)
		{
			ResourceManager.MyPools.Despawn(transform);
			return;
		}
		var lasttime = CommonTools.GetMissionLastTime(Data.ID);
		SetMsg();
		// Remaining uses are Usecount minus the stored count for this ID; for example, Usecount 3
		// with 3 used disables the button. Both disabled cases share the same dimmed colours.
		if (Data.Usecount - lasttime > 0)
		{
			if (Data.Price <= CommonTools.Cup)
			{
				BuyBtn.interactable = true;
				Depletion.color = new Color(102 / 255.0f, 100 / 255.0f, 000, 255 / 255.0f);
				Change.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
			}
			else
			{
				BuyBtn.interactable = false;
				Change.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 127 / 255.0f);
				Depletion.color = new Color(113 / 255.0f, 000, 000, 255 / 255.0f);
			}
		}
		else
		{
			BuyBtn.interactable = false;
			Change.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 127 / 255.0f);
			Depletion.color = new Color(113 / 255.0f, 000, 000, 255 / 255.0f);
		}

		// Listeners are cleared first because Init runs again after every purchase, and otherwise
		// handlers would stack up.
		Detailed.onClick.RemoveAllListeners();
		Detailed.onClick.AddListener(() =>
		{
			MissionManager.Instance.ShowThePurchseTools(Data, () =>
			{
                // Shows the reward tip right after Buy, only when Buy traded.
                if (!Buy())
                    return;
                CommonTools.ShowTheTipsForGetObject("获得物品","获得" + CSVDataInfo.Language(Data.Name), "确认", Data.Icon);
                MissionManager.Instance.CreateChangeThingPreFab();
            });
		});

		BuyBtn.onClick.RemoveAllListeners();
		BuyBtn.onClick.AddListener(() =>
		{
			// Buy checks the price again, so a click that cannot be paid for does nothing.
			if (!Buy())
				return;
            CommonTools.HumanSound("s_moon_005");
            GetEffect.gameObject.SetActive(true);
			
            // The reward tip and refresh wait GetEffect.Time seconds, so the effect plays first.
            Timer.createTimer("wait").startTiming(GetEffect.Time, () =>
			{
                CommonTools.ShowTheTipsForGetObject("获得物品", "获得" + CSVDataInfo.Language(Data.Name), "确认", Data.Icon);
                MissionManager.Instance.CreateChangeThingPreFab();
            });
		});

		SetIcon();
	}

	private bool Buy()
	{
		if (CommonTools.Cup >= Data.Price)
		{
			CommonTools.Cup -= Data.Price;
			MissionManager.Instance.ChangeSomeThing(Data);
			DataEyeStatistics.UseTools("奖杯", Data.Price, "消耗奖杯");
			DataEyeStatistics.getTools(CSVDataInfo.Language(Data.Name), Data.No, "奖杯兑换");
			// Adding one to the stored count is what lowers the remaining uses the next time Init
			// computes them.
			CommonTools.SetMissionLastTime(Data.ID, CommonTools.GetMissionLastTime(Data.ID) + 1);
			Change.text = "兑换";
			// Running Init again rebinds both buttons and recomputes the colours and interactable
			// state using the new Cup value.
			Init(Data);

            PlayerDataUtil.SetCommitDataType((byte)PlayerData_EType.CommitData_ChangeCost);
            PlayerDataUtil.LogError("上传奖杯兑换物品");
            return true;
        }
		return false;
	}


	public void SetMsg()
	{
		CommonTools.SetTheTextString(Title, CSVDataInfo.Language(Data.Name));
		// The remaining count is clamped to 0 through Usecount, so an ID used more times than
		// allowed shows 0.
		CommonTools.SetTheTextString(Msg, "剩余" + Mathf.Clamp(Data.Usecount - CommonTools.GetMissionLastTime(Data.ID), 0, Data.Usecount) + "次", Color.red);
		CommonTools.SetTheTextString(Depletion, Data.Price);
	}

	public void SetIcon()
	{
		Icon.sprite = ResourceManager.SpriteOfHero(Data.Icon);
	}

}
