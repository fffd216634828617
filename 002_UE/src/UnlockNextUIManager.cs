/*
 * Shows the chapter unlock panel with three ways to open the lock: a key, gems, or enough helping
 * friends. ShowUnlockNextUI stores the map id and unlock callback, fills the texts, binds the four
 * buttons, opens the panel and starts RefreshTheHelper, which asks the server who has helped and
 * keeps the count in _helperCount. Each unlock path ends in Unlock, which clears the callback and
 * runs it after CloseTheUi hides the panel and turns touch input back on. The friend path opens
 * UnlockChapterUIManager with RefreshTheHelper as its close callback, so the count is read again
 * when that dialog closes.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 章节（蝴蝶锁）解锁界面：用钥匙、用宝石或请好友帮忙解锁
/// </summary>
public class UnlockNextUIManager : MonoBehaviour
{
    /// <summary>
    /// The first instance wins, and OnDestroy clears it only on that same object.
    /// </summary>
    public static UnlockNextUIManager instance;

    /// <summary>
    /// 用宝石解锁的价格
    /// </summary>
    public const int DiamondPriceForUnlock = 30;

    /// <summary>
    /// 需要几个好友帮忙才能解锁
    /// </summary>
    public const int FriendCountForUnlock = 3;

    /// <summary>
    /// 要解锁的章节（蝴蝶锁对应的开放关卡）
    /// </summary>
    [HideInInspector] public string mapId;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Text _keyNumText;
    [SerializeField] private Text _diamondPriceText;
    [SerializeField] private Text _friendNumText;

    public Button BackButton;
    public Button KeyUnlock;
    public Button DiamondUnlock;
    public Button FriendUnlock;

    /// <summary>
    /// Consumed by Unlock; the back button closes without running it.
    /// </summary>
    private UnityAction _unlockAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        //界面上的东西都在 _myGameObject 下面，随它显示和隐藏
        foreach (Transform part in new List<Transform>(transform.Cast<Transform>()))
        {
            // The children are copied into a list first, so moving them does not change the set
            // being walked; every sibling of _myGameObject moves under it.
            if (part.gameObject != _myGameObject) part.SetParent(_myGameObject.transform);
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

    /// <summary>
    /// 钥匙的数量（收集表第4项）
    /// </summary>
    private static string KeyForButterflyKey
    {
        // Returns the save key of the fourth collection row, not a count; GetTheCollectionNumber
        // turns it into the number of keys.
        get { return CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo; }
    }

    public void ShowUnlockNextUI(string id, UnityAction action)
    {
        mapId = id;
        _unlockAction = action;

        CommonTools.SetTheTextString(_titleText, CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex));
        CommonTools.SetTheTextString(_descriptionText,
            CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].CollectionDescriptionInformationIndex));
        // Shown as owned/needed; for example, 2 keys gives "2/1", because one key is enough.
        CommonTools.SetTheTextString(_keyNumText, CommonTools.GetTheCollectionNumber(KeyForButterflyKey) + "/1");
        CommonTools.SetTheTextString(_diamondPriceText, DiamondPriceForUnlock);
        // Shows 0/3 until a RefreshTheHelper reply updates it.
        CommonTools.SetTheTextString(_friendNumText, "0/" + FriendCountForUnlock);

        // Back closes without running the unlock callback.
        CommonTools.SetTheButtonListener(BackButton, () => { CloseTheUi(null); });
        CommonTools.SetTheButtonListener(KeyUnlock, UnlockByKey);
        CommonTools.SetTheButtonListener(DiamondUnlock, UnlockByDiamond);
        CommonTools.SetTheButtonListener(FriendUnlock, UnlockByFriend);

        CommonTools.SetTheObjsActive(_myGameObject, true, () =>
        {
            // Raycasts are re-enabled once the open completes, before the first-lock guide may
            // start on LevelManager.
            CommonTools.SetTheCanvasRaycastEnable(true);
            //第一次遇到蝴蝶锁的指引（第30关的锁）
            if (LevelManager.Instance != null && LevelManager.Instance.IsCanOpnTheLeadForButtfly)
            {
                LevelManager.Instance.StartCoroutine(LevelManager.Instance.ShowTheUiForUnlockTheMap());
            }
        });
        // Called without waiting for the open callback, so the helper request starts along with
        // the opening.
        RefreshTheHelper();
    }

    public void CloseTheUi([CanBeNull] UnityAction action)
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            //LevelLockManager.ShowUnlock 关闭了触摸
            CommonTools.SetEasyTouchEnable(true);
            if (action != null) action();
        });
    }

    /// <summary>
    /// 钥匙解锁（解锁后 LevelLockManager.OpenNow 会清空钥匙）
    /// </summary>
    private void UnlockByKey()
    {
        // Zero keys shows a tip and stops; this method does not deduct the key.
        if (CommonTools.GetTheCollectionNumber(KeyForButterflyKey) <= 0)
        {
            CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), "钥匙不足，通关关卡可以获得钥匙", CSVDataInfo.Language(35), string.Empty, null, null);
            return;
        }
        // Logs one key as used before unlocking.
        DataEyeStatistics.UseTools(CSVDataInfo.Language(CSVDataInfo.CollectionForOthersInformation[3].DescriptionIndex), 1, "解锁章节");
        Unlock();
    }

    /// <summary>
    /// 宝石解锁
    /// </summary>
    private void UnlockByDiamond()
    {
        // Too few gems opens the gem purchase instead of the confirm dialog; for example, 25 gems
        // against the price of 30.
        if (CommonTools.Jewel < DiamondPriceForUnlock)
        {
            CommonTools.PurchseTheJewel();
            return;
        }
        CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(83), "使用" + DiamondPriceForUnlock + "宝石解锁？",
            CSVDataInfo.Language(35), CSVDataInfo.Language(36), () =>
            {
                // The balance is checked again on confirm, because it may have changed while the
                // dialog was open.
                if (CommonTools.Jewel < DiamondPriceForUnlock) return;
                // Example: 45 gems become 15; exactly 30 is enough and leaves 0.
                CommonTools.Jewel -= DiamondPriceForUnlock;
                DataEyeStatistics.UseTools("宝石", DiamondPriceForUnlock, "解锁章节");
                // Marks only gems for upload.
                PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeDiamon);
                Unlock();
            }, null);
    }

    /// <summary>
    /// 好友帮忙：帮忙的好友够了就解锁，否则打开求助的好友列表
    /// </summary>
    private void UnlockByFriend()
    {
        // A user id of -1 leads to the login tip instead of any friend action.
        if (PlayerDataUtil.GetUserId() == -1)
        {
            CommonTools.ShowTheTipsForThisActionIsLoginOpen();
            return;
        }
        // _helperCount comes from the last server reply; it is 0 until a reply arrives, or when
        // the request was skipped.
        if (_helperCount >= FriendCountForUnlock)
        {
            Unlock();
            return;
        }
        if (UnlockChapterUIManager.instance == null)
        {
            // No help dialog exists yet, so it is created under the canvas first.
            var chapter = ResourceManager.CreateAndSetTheUi<UnlockChapterUIManager>(CommonTools.GetTheCanvas().transform, "UnlockChapterUIManager");
            // RefreshTheHelper runs again when the dialog closes, so help given in the meantime is
            // counted.
            chapter.ShowDialog(RefreshTheHelper);
        }
        else
        {
            UnlockChapterUIManager.instance.ShowDialog(RefreshTheHelper);
        }
    }

    private int _helperCount;

    /// <summary>
    /// 向服务器查询帮忙解锁这个章节的好友
    /// </summary>
    private void RefreshTheHelper()
    {
        // Reset before the request, so a missing login, a missing map id or a reply that never
        // comes leaves the count at 0.
        _helperCount = 0;
        if (PlayerDataUtil.GetUserId() == -1 || string.IsNullOrEmpty(mapId))
        {
            return;
        }
        // The id is captured, so a reply for a different map, after a newer ShowUnlockNextUI
        // changed mapId, is ignored.
        string id = mapId;
        ConnectServer.CheckMapInfo(data =>
        {
            NetHelperList helper = data as NetHelperList;
            if (helper == null || helper.mapId != id) return;
            _helperCount = GetTheHelperCount(helper.unlockInfo);
            // The display is capped at the needed count: 5 helpers show "3/3" while _helperCount
            // stays 5.
            CommonTools.SetTheTextString(_friendNumText, Mathf.Min(_helperCount, FriendCountForUnlock) + "/" + FriendCountForUnlock);
        }, null, MessageSend.setHelperList(PlayerDataUtil.GetUserId(), id));
    }

    /// <summary>
    /// unlockInfo 是帮忙的好友列表，用 ',' 分隔
    /// </summary>
    public static int GetTheHelperCount([CanBeNull] string unlockInfo)
    {
        // Null or empty means no helpers.
        if (string.IsNullOrEmpty(unlockInfo)) return 0;
        // Blank entries are not counted. Example: "a,,b, " splits into four parts, two of them
        // nonblank, giving 2.
        return unlockInfo.Split(',').Count(s => !string.IsNullOrEmpty(s.Trim()));
    }

    private void Unlock()
    {
        // Cleared first, so a repeated unlock cannot run the callback twice.
        UnityAction action = _unlockAction;
        _unlockAction = null;
        CloseTheUi(() =>
        {
            if (action != null) action();
        });
    }
}
