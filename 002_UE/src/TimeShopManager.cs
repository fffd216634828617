// TimeShopManager.cs
//
// Synopsis: 限时商店


using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Live2D;
using VelrotixGame.CSVRead;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Panel for a time-limited gift pack. Init checks the activity window, loads the pack row, and
/// builds the reward icons. Buy and Close are wired at that point, and payment results come back
/// through BuyCallBack, which grants the rewards via GetSuccess.
/// </summary>
public class TimeShopManager : MonoBehaviour
{
    public TimeShopItem Data;

    public Text TitleText;
    public Text TimeOverText;
    public Text Lastcost;
    public Text TsLastTime;
    public Text Buycost;
    public Text NowJewel;
    public Text TsText;

    public Button Buy;
    public Button Close;

    public GridLayoutGroup Grid;
    public GridLayoutGroup Grid1;

    public Transform ItemPrefab;
    public Transform ItemPrefab1;

    private RoleBase rolebase;

    /// <summary>
    /// Pack id persisted through DataEncryption; reads -1 until Init stores one.
    /// </summary>
    public static int ID
    {
        get { return DataEncryption.Get<int>("TimeShopGiftid", -1); }
        set { DataEncryption.Set<int>("TimeShopGiftid", value); }
    }

    public static int Count
    {
        get { return DataEncryption.Get<int>("TimeShopGiftcount", -1); }
        set { DataEncryption.Set<int>("TimeShopGiftcount", value); }
    }

    /// <summary>
    /// Last activity id seen by Init; -1 means no activity has been recorded yet.
    /// </summary>
    public static int GiftVersion
    {
        get { return DataEncryption.Get<int>("GiftVersion", -1); }
        set { DataEncryption.Set<int>("GiftVersion", value); }
    }

    public NetActiveInfo Msg;
    public List<TimeShopItem> Shopmsg;

    /// <summary>
    /// Set in Start only when empty, so the first instance to start keeps it.
    /// </summary>
    public static TimeShopManager Instance;
    public Image _backImage;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// The time window is checked before anything else, so an expired activity shows only the end
    /// tip and leaves the panel hidden.
    /// </summary>
    public void Init(NetActiveInfo data, UnityAction close = null)
    {
        if (data == null)
        {
            Debug.Log("数据错误");
            return;
        }
        Msg = data;
        if (!GetTheOpenShop(Msg.startTime, Msg.endTime))
        {
            CommonTools.ShowTheTipsForSureButtonAnd("活动结束", "活动已经结束了……下次记得要快一点哦！", "确认", string.Empty, null, null);
            return;
        }

        // Uses the cached table when it has rows, otherwise loads the CSV itself; Msg.configId
        // must parse as an integer or this throws.
        if (CSVDataInfo.TimeShopMsgInfos.Count > 0)
        {
            Data = CSVDataInfo.TimeShopMsgInfos.Find(d => d.ID == int.Parse(Msg.configId));
        }
        else
        {
            Shopmsg = CSVReader.LoadCSV<TimeShopItem>("mapInfo/TimeShopMsg");
            Data = Shopmsg.Find(d => d.ID == int.Parse(Msg.configId));
        }

        if (Data == null)
        {
            Debug.Log("活动礼包：“”“”“””“”“”“”：数据错误");
            return;
        }
        // A new activity id resets the stored remaining-purchase count to Buycount, so limits
        // restart per activity; on the first run (GiftVersion -1) and for config 4 the count is
        // left alone.
        if (GiftVersion != Msg.id)
        {
            if (GiftVersion != -1 && int.Parse(Msg.configId) != 4)
            {
                PlayerPrefs.SetInt("Gift" + Data.ID, Data.Buycount);
            }
            GiftVersion = (int)Msg.id;
        }


        // Item templates are created lazily, only when not assigned in the inspector.
        if (ItemPrefab == null)
        {
            ItemPrefab = ResourceManager.CreateAndSetTheUi(null, "TimesItem");
        }

        if (ItemPrefab1 == null)
        {
            ItemPrefab1 = ResourceManager.CreateAndSetTheUi(null, "TimeShopItem1");
        }

        // ID and Count are saved before the UI is filled so other code reading these statics sees
        // the current pack.
        ID = Data.ID;
        Count = Data.Buycount;
        SetData();
        SetItemMsg();

        // Paired with CanPlayNow in the Close callback; both must stay matched or play stays
        // blocked.
        CommonTools.CanNotPlayNow();

        // Listeners are cleared first because Init can run again on the same panel and would
        // otherwise stack duplicate handlers.
        Buy.onClick.RemoveAllListeners();
        Buy.onClick.AddListener(() =>
        {
            // Rechecked on click since the panel may stay open past endTime.
            if (!GetTheOpenShop(Msg.startTime, Msg.endTime))
            {
                CommonTools.ShowTheTipsForSureButtonAnd("活动结束", "活动已经结束了……下次记得要快一点哦！", "确认", string.Empty, null, null);
                return;
            }
            PayMoney();
            // Refreshes labels after the purchase attempt, although the reward itself arrives
            // later through BuyCallBack.
            SetData();
        });

        Close.onClick.RemoveAllListeners();
        Close.onClick.AddListener(() =>
        {
            // Removes the role model spawned by ShowRoleInfo for pack 4 before the close animation
            // runs.
            if (rolebase != null)
            {
                Destroy(rolebase.gameObject);
            }
            CloseTheUi(() =>
            {
                if (close != null) { close(); }
                CommonTools.CanPlayNow();
            });
        });

        ShowTheUi(null);
    }

    /// <summary>
    /// Splits on '/', e.g. "1/2/3" gives three entries; an empty string gives one empty entry.
    /// </summary>
    public static List<string> SplitString(string msg)
    {
        return msg.Split('/').ToList();
    }

    /// <summary>
    /// 充值回调
    /// </summary>
    public void BuyCallBack(int type, string typemsg)
    {
        // Any positive type counts as success and is passed on as the amount used in the pay
        // report.
        if (type > 0)
        {
            GetSuccess(type);
        }
        else
        {
            CommonTools.ShowTheTipsForSureButtonAnd("提示", "购买失败", "确认", string.Empty, null, null);
        }
    }

    /// <summary>
    /// 设置UI和物品数量信息
    /// </summary>
    public void SetData()
    {
        CommonTools.SetTheTextString(TitleText, Data.Gift, Color.white);
        CommonTools.SetTheTextString(Buycost, Data.Nowcost + ".00", Color.white);

        // Pack 4 uses the second panel with a fixed hero text; every other pack uses the first
        // panel with timer, old price and limit.
        if (Data.ID == 4)
        {
            CommonTools.SetTheTextString(TsText, "购限时礼包得倩妮迪公主，强大技能帮你轻松过关！");
            palel1.SetActive(false);
            panel2.SetActive(true);
        }
        else
        {
            palel1.SetActive(true);
            panel2.SetActive(false);
            string tiemstr = string.Empty;

            // When the activity has no details text, the end time is formatted and used instead.
            if (Msg.details == string.Empty)
            {
                tiemstr = PlayerDataUtil.GetUserUploadDate(Msg.endTime);

                tiemstr += "活动截止";
            }
            else
            {
                tiemstr = Msg.details;
            }

            CommonTools.SetTheTextString(TimeOverText, tiemstr, Color.red);
            CommonTools.SetTheTextString(Lastcost, "  " + Data.Lastcost + ".00", Color.white);
            CommonTools.SetTheTextString(TsLastTime, "每个账号限购买" + Data.Buycount + "次", Color.red);
        }
    }

    public void SetItemMsg()
    {
        // Lasttype, Type, Icon and Count are parallel '/'-separated lists read by the same index.
        var list = SplitString(Data.Lasttype);
        var list1 = SplitString(Data.Type);
        var list2 = SplitString(Data.Icon);
        var list3 = SplitString(Data.Count);

        GridLayoutGroup grid4 = null;
        Transform childtrans = null;


        if (Data.ID == 4)
        {
            // Finds the first reward whose Lasttype is "2" and shows that hero; a pack 4 row
            // without a "2" entry makes FindIndex return -1 and the index lookup fails.
            ShowRoleInfo(int.Parse(list1[list.FindIndex(d => d == "2")]));
            grid4 = Grid1;
            childtrans = ItemPrefab1;
        }
        else
        {
            grid4 = Grid;
            childtrans = ItemPrefab;

            // More than two rewards switch the grid to two per constraint row or column, e.g.
            // three rewards gives 2.
            if (list1.Count > 2)
            {
                Grid.constraintCount = 2;
            }
            else
            {
                Grid.constraintCount = 1;
            }

        }

        // One child per Type entry, so Icon and Count need at least that many entries.
        var items = CommonTools.AddChildrenInLayoutGroup(grid4.transform, childtrans, list1.Count);


        for (var index = 0; index < items.Count; index++)
        {
            TimesShopItem item = items[index].GetComponent<TimesShopItem>();
            if (item)
            {
                item.Init(list2[index], list3[index]);
                if (Data.ID == 4)
                {
                    item.Num.SetNativeSize();
                    // Pack 4 shows the count digit at native size shrunk to 60%.
                    item.Num.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
                }
            }
        }
    }

    private void ShowRoleInfo(int id)
    {
        RoleInfo ri = CommonTools.GetRoleInfoOfHad(id);

        // The prefab path is built from the role's roleName, so the role must exist in the
        // owned-role data.
        GameObject gb = ResourceManager.Instance.Load<GameObject>("Prefabs/Role/" + ri.roleName);
        GameObject rolego = Instantiate(gb);
        rolebase = rolego.GetComponent<RoleBase>();

        

        // Parented with worldPositionStays false so local position and scale below are relative to
        // rolepos.
        rolego.transform.SetParent(rolepos.transform,false);
        rolego.transform.localPosition = Vector3.zero;
        rolego.transform.localScale = new Vector3(65f, 65f, 0);
        rolebase.PlayShow01();
    }

    public GameObject palel1;
    public GameObject panel2;

    public GameObject rolepos;

    /// <summary>
    /// 扣钱计算
    /// </summary>
    private void PayMoney()
    {
        Debug.Log("剩余次数" + GetGiftLastTime(Data.ID, Data.Buycount));
        // Remaining count defaults to Buycount when nothing is stored, so a fresh pack with
        // Buycount 3 allows the first purchase.
        if (GetGiftLastTime(Data.ID, Data.Buycount) > 0)
        {
            PayDiammond();
        }
        else
        {
            CommonTools.ShowTheTipsForSureButtonAnd("不能再购买了", "已经达到了购买数量上限了……请在关卡中善加利用哦！", "确认", string.Empty, null, null);
        }
    }

    public void GetSuccess(int num)
    {
        // Data is null if Init failed, in which case nothing is granted.
        if (Data != null)
        {
            var list = SplitString(Data.Lasttype);
            var list1 = SplitString(Data.Type);
            var list2 = SplitString(Data.Count);
            var list3 = SplitString(Data.Name);

            DataEyeStatistics.buyTools("礼包", 1, Data.Nowcost, "活动礼包商店");

            // Each granted kind ORs its flag in, so only changed data types are committed at the
            // end.
            short commit = 0;

            for (int i = 0; i < list.Count; i++)
            {
                // Lasttype "1" adds Count to the owned amount of prop Type, "2" unlocks hero Type
                // only if its level is 0, and "3" adds Count jewels.
                if (list[i] == "1")
                {
                    CommonTools.SetTheToolsNumInformation((PropsType)int.Parse(list1[i]), CommonTools.GetTheToolsNumInformation((PropsType)int.Parse(list1[i])) + int.Parse(list2[i]));
                    DataEyeStatistics.getTools(list3[i], int.Parse(list2[i]), "礼包获得道具");
                    commit |= DatTypeNeed.DataTypeItem;
                }
                else if (list[i] == "2")
                {
                    RoleInfo ri = CommonTools.GetRoleInfoOfHad(int.Parse(list1[i]));
                    if (ri.lvl == 0)
                    {
                        CommonTools.SetAllRoleInformationHadGotten(
                            new RoleInfo
                            {
                                RoleId = ri.RoleId,
                                chName = ri.chName,
                                IconName = ri.IconName,
                                roleName = ri.roleName,
                                lvl = 1
                            }
                            , 0);
                        commit |= DatTypeNeed.DataTypeHero;
                    }
                    else
                    {
                        Debug.Log("已经拥有此英雄");
                    }
                }
                else if (list[i] == "3")
                {
                    commit |= DatTypeNeed.DataTypeDiamon;
                    CommonTools.Jewel += int.Parse(list2[i]);
                    
                    DataEyeStatistics.Pay("充值", Data.Nowcost, long.Parse(list2[i]), CommonTools.Jewel);
                }
            }

            // Decrements the stored remaining count once per successful payment.
            SetGiftLastTime(Data.ID, Data.Buycount);

            CommonTools.ShowTheTipsForGetObject("获得物品", "获得" + Data.Gift, "确认", "ac_icon_item00",
                () =>
                {
                    CommonTools.CanNotPlayNow();
                });
            commit |= DatTypeNeed.DataTypeItemOther;
            PlayerDataUtil.SetCommitDataType(commit);

            long Ntime = PlayerDataUtil.GetNowTime();
            // Reports the payment as '!'-separated fields; for num 60 this sends "0!60!6!now!now".
            ConnectServer.StartUpdatePay("0!" + num + "!" + num / 10 + "!" + Ntime + "!" + Ntime);
        }
        else
        {
            Debug.Log("数据错误~~");
        }
    }

    /// <summary>
    /// 设置剩余次数
    /// </summary>
    public static void SetNumImage(int num, Image img)
    {
        // Only 0–9 and 60 have sprites; any other value leaves the image unchanged.
        switch (num)
        {
            case 0:
                img.sprite = ResourceManager.SpriteOfHero("num0");
                break;
            case 1:
                img.sprite = ResourceManager.SpriteOfHero("num1");
                break;
            case 2:
                img.sprite = ResourceManager.SpriteOfHero("num2");
                break;
            case 3:
                img.sprite = ResourceManager.SpriteOfHero("num3");
                break;
            case 4:
                img.sprite = ResourceManager.SpriteOfHero("num4");
                break;
            case 5:
                img.sprite = ResourceManager.SpriteOfHero("num5");
                break;
            case 6:
                img.sprite = ResourceManager.SpriteOfHero("num6");
                break;
            case 7:
                img.sprite = ResourceManager.SpriteOfHero("num7");
                break;
            case 8:
                img.sprite = ResourceManager.SpriteOfHero("num8");
                break;
            case 9:
                img.sprite = ResourceManager.SpriteOfHero("num9");
                break;
            case 60:
                img.sprite = ResourceManager.SpriteOfHero("num60");
                break;
        }
    }

    #region UI

    /// <summary>
    /// 显示UI
    /// </summary>
    public void ShowTheUi([CanBeNull] UnityAction action)
    {
        // The backdrop is first hidden instantly (time 0), then after activation raycasts are
        // enabled and it fades to 0.5 over half a second.
        HideAndShowTheUiBack(false, 0f, null);
        CommonTools.SetTheObjsActive(gameObject, true, () =>
        {
            if (action != null) action();
            CommonTools.SetTheCanvasRaycastEnable(true);
            HideAndShowTheUiBack(true, 0.5f, null);
        });
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void CloseTheUi([CanBeNull] UnityAction action)
    {
        // Reverse of ShowTheUi: the content deactivates, the backdrop fades out over 0.25 s, then
        // the object is disabled and the caller's action runs last.
        CommonTools.SetTheObjsActive(gameObject, false, () =>
        {
            HideAndShowTheUiBack(false, 0.25f, () =>
            {
                gameObject.SetActive(false);
                if (action != null) action();
            });
        });
    }

    /// <summary>
    /// 设置背景图片
    /// </summary>
    public void HideAndShowTheUiBack(bool isShow, float time, UnityAction action)
    {
        if (_backImage == null)
        {
            // Looked up lazily the first time, from a child named "PanelBack".
            _backImage = transform.FindChild("PanelBack").GetComponent<Image>();
        }
        // Fade target is 0.5 when showing and 0 when hiding.
        float targ = isShow ? 0.5f : 0f;
        DoTweenAnimationCtrl.HideInFade(_backImage.transform, targ, time, action);

        if (isShow)
        {
            CommonTools.PlayTheParticl(Camera.main.transform, "eff_yumao");
        }
    }

    #endregion

    #region 购买礼包次数设置

    /// <summary>
    /// 设置剩余次数
    /// </summary>
    public void SetGiftLastTime(int id, int count)
    {
        // With no stored value it starts from count, so Buycount 3 stores 2 after the first
        // purchase.
        int re = PlayerPrefs.GetInt("Gift" + id, count);
        PlayerPrefs.SetInt("Gift" + id, re - 1);
    }

    /// <summary>
    /// Writes count only when the stored value is -1; with no key it reads count, so count -1 would
    /// also write.
    /// </summary>
    public void Set(int id, int count)
    {
        int a = PlayerPrefs.GetInt("Gift" + id, count);
        if (a == -1)
        {
            PlayerPrefs.SetInt("Gift" + id, count);
        }
    }

    /// <summary>
    /// 获取剩余次数
    /// </summary>
    public static int GetGiftLastTime(int id, int count)
    {
        // PlayerPrefs key "Gift"+id holds remaining purchases; count is returned when the key is
        // absent.
        return PlayerPrefs.GetInt("Gift" + id, count);
    }

    /// <summary>
    /// 是否打开商店
    /// </summary>
    /// <param name="Opentime"></param>
    /// <param name="CloseTime"></param>
    public bool GetTheOpenShop(long Opentime, long CloseTime)
    {
        long Ntime = PlayerDataUtil.GetNowTime();
        // Both bounds are inclusive: the shop is open when Opentime ≤ now ≤ CloseTime.
        if (Ntime < Opentime || Ntime > CloseTime)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 钻石付款

    private void PayDiammond()
    {
        // Logs in first; LoginSuccess calls back here to continue the payment.
        if (!CheckIsLogin())
        {
            CommonTools.ShowTheLoadingAnimationOnly(true);
            LoginUser();
            return;
        }

        if (PlayerDataUtil.isPay)
        {
            // Passes Nowcost times ten, e.g. cost 6 sends 60, with the product tag "package" +
            // pack id.
            MSDKMessage.instance.Pay(Data.Nowcost*10, "package" + Data.ID);
        }
        else
        {
            CommonTools.ShowTheTipsForThisActionIsNoOpenNow();
        }
    }

    private bool CheckIsLogin()
    {
        // A user id of -1 means not logged in.
        if (PlayerDataUtil.GetUserId() == -1)
        {
            return false;
        }
        return true;
    }

    private void LoginUser()
    {
        // User type 0 logs in by device id here; other types clear the open id and return to level
        // "0" instead of paying.
        if (PlayerDataUtil.UserType == 0)
        {
            GameLoginUtil.UserLogin(PlayerDataUtil.GetDeviceID(), 0, LoginSuccess, LoginFail);
        }
        else
        {
            PlayerDataUtil.SetOpenId(string.Empty);
            PlayerDataUtil.ShowToastType = 2;
            LoadingManager.LoadLevel("0", true);
        }
    }

    private void LoginSuccess()
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        PayDiammond();
    }

    private void LoginFail()
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        CommonTools.ShowTheTipsForThisAction(363, null);
    }

    #endregion
}
