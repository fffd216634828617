/*
 * Keeps a cached friend list and reloads it from the server on Init only when lastLoadTime is zero
 * or more than ReloadSeconds old. It redraws the grid from that cache in power mode or remove
 * mode. Bulk give and take check the local daily counters first. On success they lower the
 * counters, call SetCommitDataType with DataTypeExtendData1, zero lastLoadTime and reload the
 * list. Other pages zero lastLoadTime to force the next reload, and RemoveFriendListItem only
 * edits the cache.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友列表页：送体力/领体力的列表（类型 FriendListPower）或解除好友的列表（类型 FriendListRemove），
/// 好友数量和今天还能送/领的体力次数，一键赠送、一键领取。
/// </summary>
public class FriendListUIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake and cleared when it is destroyed; other pages check it for
    /// null before use.
    /// </summary>
    public static FriendListUIManager instance;

    /// <summary>
    /// 列表的缓存时间（秒），过了之后重新向服务器取
    /// </summary>
    public const long ReloadSeconds = 60;

    /// <summary>
    /// 上一次取好友列表的时间（秒）；0 表示下一次必须重新取
    /// </summary>
    [HideInInspector] public long lastLoadTime;

    [SerializeField] private Text _friendNumText;
    [SerializeField] private Text _givePowerNumText;
    [SerializeField] private Text _takePowerNumText;
    [SerializeField] private Button _powerModeButton;
    [SerializeField] private Button _removeModeButton;
    [SerializeField] private Button _giveAllButton;
    [SerializeField] private Button _takeAllButton;
    [SerializeField] private GridLayoutGroup _gridLayoutGroup;

    /// <summary>
    /// The cache the grid is rebuilt from; its order is the row order.
    /// </summary>
    private readonly List<NetFriendInfo> _friendList = new List<NetFriendInfo>();
    private Transform _itemPrefab;
    /// <summary>
    /// 0 体力列表，1 解除好友列表
    /// </summary>
    private int _mode;

    [UsedImplicitly]
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private static long NowSeconds
    {
        // Unix seconds in UTC, the same scale that lastLoadTime is stored in.
        get { return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    public void Init()
    {
        CommonTools.SetTheButtonListener(_powerModeButton, () => { RefreshFriendListUI(0); });
        CommonTools.SetTheButtonListener(_removeModeButton, () => { RefreshFriendListUI(1); });
        CommonTools.SetTheButtonListener(_giveAllButton, RequestGiveAll);
        CommonTools.SetTheButtonListener(_takeAllButton, RequestTakeAll);
        RefreshPowerNum();
        // For example, after a load at 1000, Init at 1060 reuses the cache (60 is not over 60),
        // while Init at 1061 reloads.
        if (lastLoadTime == 0 || NowSeconds - lastLoadTime > ReloadSeconds)
        {
            LoadTheFriendList();
        }
        else
        {
            // The cached path keeps the last chosen mode; only the power counters are refreshed
            // here, not the friend count.
            RefreshFriendListUI(_mode);
        }
    }

    private void LoadTheFriendList()
    {
        ConnectServer.BrowseFriendList(data =>
        {
            NetFriendList list = data as NetFriendList;
            _friendList.Clear();
            if (list != null && list.friendList != null)
            {
                // Reads at most num entries and never past the array end.
                for (int i = 0; i < list.num && i < list.friendList.Length; i++)
                {
                    _friendList.Add(list.friendList[i]);
                }
            }
            // Stamped only on success; a failed load keeps the old cache and time.
            lastLoadTime = NowSeconds;
            RefreshFriendNum();
            RefreshFriendListUI(_mode);
        }, code =>
        {
            if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("获取好友失败！");
        }, MessageSend.SetFriendList(PlayerDataUtil.GetUserId(), 0, PlayerDataUtil.MaxFriendNum));
    }

    /// <summary>
    /// 重新填充列表
    /// </summary>
    /// <param name="mode">0 体力列表，1 解除好友列表</param>
    public void RefreshFriendListUI(int mode)
    {
        _mode = mode;
        if (_itemPrefab == null)
        {
            _itemPrefab = ResourceManager.CreateAndSetTheUi(null, "FriendListItem");
        }
        int type = _mode == 0 ? FriendListItemManager.FriendListPower : FriendListItemManager.FriendListRemove;
        // Rows map to _friendList by index, which relies on no more rows being returned than there
        // are friends.
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_gridLayoutGroup.transform, _itemPrefab, _friendList.Count);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].GetComponent<FriendListItemManager>().FillItemUI(_friendList[i], type);
        }
        // The bulk buttons exist only in power mode.
        _giveAllButton.gameObject.SetActive(_mode == 0);
        _takeAllButton.gameObject.SetActive(_mode == 0);
    }

    public void RefreshFriendNum()
    {
        CommonTools.SetTheTextString(_friendNumText, _friendList.Count + "/" + PlayerDataUtil.MaxFriendNum);
    }

    /// <summary>
    /// 今天还能送和领的体力次数
    /// </summary>
    public void RefreshPowerNum()
    {
        CommonTools.SetTheTextString(_givePowerNumText, PlayerDataUtil.GetGivePowerNum());
        CommonTools.SetTheTextString(_takePowerNumText, PlayerDataUtil.GetTakePowerNum());
    }

    public void RemoveFriendListItem(NetFriendInfo info)
    {
        // Matches by reference or id. It does not redraw or update the count, so
        // RefreshFriendListUI and RefreshFriendNum must follow for the page to match.
        _friendList.RemoveAll(f => f == info || f.id == info.id);
    }

    /// <summary>
    /// 一键领取体力：和单个领取一样，今天的次数用完或体力满了(5)就不领
    /// </summary>
    private void RequestTakeAll()
    {
        // Friends with takePowerNum above 0 have power waiting. This count, not the server's
        // addPower, is what comes off today's take counter below.
        int waiting = _friendList.FindAll(f => f.takePowerNum > 0).Count;
        if (PlayerDataUtil.GetTakePowerNum() <= 0 || waiting == 0)
        {
            if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("今日已经不能再领取体力了!");
            return;
        }
        // Full energy stops the request silently, with no toast.
        if (CommonTools.Enegry >= CommonTools.MaxEnegryNumber)
        {
            return;
        }
        ConnectServer.TakeEnergyBatch(data =>
        {
            NetTakeAllFriendPower result = data as NetTakeAllFriendPower;
            if (result == null || result.addPower <= 0)
            {
                if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("领取失败！");
                return;
            }
            // For example, 3 takes left and 2 waiting leaves 1; Mathf.Max keeps the counter from
            // going below 0 when more were waiting than were left.
            PlayerDataUtil.SetTakePowerNum(Mathf.Max(0, PlayerDataUtil.GetTakePowerNum() - waiting));
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1);
            CommonTools.AddTheCollectionInNum(CommonTools.EnegryInformationKey, result.addPower);
            // Zeroed so reopening the page also reloads, and the list is fetched now to refresh
            // the per-friend counts.
            lastLoadTime = 0;
            RefreshPowerNum();
            LoadTheFriendList();
        }, code =>
        {
            if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("领取失败！");
        }, MessageSend.SetTakeAllFriendPower(PlayerDataUtil.GetUserId()));
    }

    /// <summary>
    /// 一键赠送体力
    /// </summary>
    private void RequestGiveAll()
    {
        if (PlayerDataUtil.GetGivePowerNum() <= 0)
        {
            if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("今日已经没有送体力可赠送了!");
            return;
        }
        ConnectServer.GiveEnergyBatch(data =>
        {
            NetSendAllFriendPower result = data as NetSendAllFriendPower;
            if (result == null || result.sendNum <= 0)
            {
                if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("发送失败！");
                return;
            }
            // The give counter drops by the server's sendNum, clamped at 0.
            PlayerDataUtil.SetGivePowerNum(Mathf.Max(0, PlayerDataUtil.GetGivePowerNum() - result.sendNum));
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1);
            lastLoadTime = 0;
            RefreshPowerNum();
            LoadTheFriendList();
        }, code =>
        {
            if (FriendUIManager.instance != null) FriendUIManager.instance.ShowToast("发送失败！");
        }, MessageSend.SetSendAllFriendPower(PlayerDataUtil.GetUserId()));
    }
}
