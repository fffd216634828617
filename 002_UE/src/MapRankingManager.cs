/*
 * Shows one level's friend ranking. ShowMapRanking is a coroutine that takes the ranking from the
 * PlayerDataUtil.MapRankingDic cache. If the cache has none, it asks the server and polls for the
 * reply for up to WaitTime seconds. It then caches the reply, refreshes the player's own row and
 * fills one row per item. _levelNow lets a reply that arrives after the panel was closed or
 * switched to another level be dropped without touching the panel.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡的好友排行：向服务器要这一关的好友分数(550/551)，缓存在 PlayerDataUtil.MapRankingDic，
/// 用 MapRankingItemManager 一行一行显示。准备界面和成功界面上各有一个。
/// </summary>
public class MapRankingManager : MonoBehaviour
{
    [SerializeField] private GameObject _rankingGameObject; //排行榜面板
    [SerializeField] private Transform _gridTransform;       //放排行的格子
    [SerializeField] private Text _tipsText;                 //没有排行时的提示

    /// <summary>
    /// 等服务器回复的最长时间(秒)
    /// </summary>
    private const float WaitTime = 5f;

    /// <summary>
    /// 正在显示的关卡，关闭后为null
    /// </summary>
    private string _levelNow;

    [UsedImplicitly]
    private void Awake()
    {
        _rankingGameObject.SetActive(false);
    }

    /// <summary>
    /// 显示 level 的好友排行，没有缓存时先问服务器
    /// </summary>
    public IEnumerator ShowMapRanking(string level)
    {
        _levelNow = level;
        // 没有账号就没有好友排行
        if (PlayerDataUtil.GetUserId() == -1)
        {
            yield break;
        }
        NetMapRankingInfo info;
        if (!PlayerDataUtil.MapRankingDic.TryGetValue(level, out info))
        {
            bool isBack = false;
            // Both callbacks end the wait, but only success sets info; the "as" cast gives null
            // for a reply of another type.
            ConnectServer.GetFriendScore(data =>
            {
                isBack = true;
                info = data as NetMapRankingInfo;
            }, code =>
            {
                isBack = true;
            }, MessageSend.SetMapBillboard(level));
            // Real time is used, so the timeout still counts down when Time.timeScale is 0.
            float startTime = Time.realtimeSinceStartup;
            while (!isBack && Time.realtimeSinceStartup - startTime < WaitTime)
            {
                yield return null;
            }
            // Null after an error or a timeout; nothing is cached then, so the next call asks the
            // server again.
            if (info == null)
            {
                yield break;
            }
            if (info.items == null)
            {
                info.items = new List<NetMapRankingItem>();
            }
            // An empty ranking is cached too, so a level with no friend scores is not requested
            // again.
            PlayerDataUtil.MapRankingDic[level] = info;
        }
        // 等回复的时候界面可能已经关了或者换了关卡
        if (_levelNow != level)
        {
            yield break;
        }
        // 自己这一行用本地的最新分数，再排序
        PlayerDataUtil.RefreshMapRankingList(level);
        FillTheRanking(info);
    }

    private void FillTheRanking(NetMapRankingInfo info)
    {
        _rankingGameObject.SetActive(true);
        int count = info.items.Count;
        CommonTools.SetTheTextString(_tipsText, count == 0 ? "还没有好友的成绩" : string.Empty);
        List<Transform> rows = CommonTools.AddChildrenInLayoutGroup(_gridTransform, ResourceManager.CreateAndSetTheUi(null, "MapRankingItem"), count);
        for (int i = 0; i < count; i++)
        {
            // Ranks are 1-based: item 0 is shown as rank 1.
            rows[i].GetComponent<MapRankingItemManager>().FillItemUI(info.items[i], i + 1);
        }
    }

    /// <summary>
    /// 关闭排行榜
    /// </summary>
    public void CloseTheRankingLevel()
    {
        // Any ShowMapRanking still waiting for the server then fails its level check and leaves
        // the panel closed.
        _levelNow = null;
        _rankingGameObject.SetActive(false);
    }
}
