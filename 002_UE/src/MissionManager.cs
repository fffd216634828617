/*
 * Runs the Mission scene. Start wires the back and tab buttons, loads the two CSV tables when they
 * are empty, builds the mission list split by progress and the exchange list, and then lets input
 * through. ShowThePurchseTools asks for confirmation of an exchange, and ChangeSomeThing adds the
 * exchanged items. SetDataMsg rewrites the cup label after each rebuild and exchange.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 任务场景("Mission")：任务列表（未完成 NoOverItem / 已完成 IsOverItem，表 mapInfo/MissionMsg）
/// 和奖杯兑换（ChangeThingItem，表 mapInfo/ChangeThingMsg，type 为兑换的道具序号，no 为数量）
/// </summary>
public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance and cleared in OnDestroy only by that same instance.
    /// </summary>
    public static MissionManager Instance;

    [SerializeField] private Text _cupText;
    [SerializeField] private Button _backButton;
    [SerializeField] private Button _missionTabButton;
    [SerializeField] private Button _changeTabButton;
    [SerializeField] private GameObject _missionGameObject;
    [SerializeField] private GameObject _changeGameObject;
    [SerializeField] private GridLayoutGroup _noOverGrid;
    [SerializeField] private GridLayoutGroup _isOverGrid;
    [SerializeField] private GridLayoutGroup _changeGrid;

    private Transform _noOverPrefab;
    private Transform _isOverPrefab;
    private Transform _changePrefab;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        //任务列表在任务页里，兑换列表在兑换页里
        _noOverGrid.transform.SetParent(_missionGameObject.transform);
        _isOverGrid.transform.SetParent(_missionGameObject.transform);
        _changeGrid.transform.SetParent(_changeGameObject.transform);
    }

    [UsedImplicitly]
    private void Start()
    {
        //场景加载完成，关闭加载遮罩
        StartCoroutine(LoadingObjsManager.Instance.DinishTheLoadinForGame());
        CommonTools.SetTheButtonListener(_backButton, () => { LoadingManager.LoadLevel(SceneManager.SceneMap); });
        CommonTools.SetTheButtonListener(_missionTabButton, () => { ShowTheTab(true); });
        CommonTools.SetTheButtonListener(_changeTabButton, () => { ShowTheTab(false); });

        // Each table is loaded only when it is null or empty, so data already in CSVDataInfo is
        // reused.
        if (CSVDataInfo.AllMissionInfo == null || CSVDataInfo.AllMissionInfo.Count == 0)
        {
            CSVDataInfo.AllMissionInfo = CSVReader.LoadCSV<MissionInfo>("mapInfo/MissionMsg");
        }
        if (CSVDataInfo.AllChangeInfo == null || CSVDataInfo.AllChangeInfo.Count == 0)
        {
            CSVDataInfo.AllChangeInfo = CSVReader.LoadCSV<ChangeThingInfo>("mapInfo/ChangeThingMsg");
        }

        ShowTheTab(true);
        SetDataMsg();
        CreateNoOverPreFab();
        CreateChangeThingPreFab();
        //第一次进入任务界面之后不再统计任务开始
        CommonTools.FirstCome = 1;
        // The scene is ready, so input and canvas raycasts are both switched back on.
        CommonTools.CanPlayNow();
        CommonTools.SetTheCanvasRaycastEnable(true);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private void ShowTheTab(bool isMission)
    {
        _missionGameObject.SetActive(isMission);
        _changeGameObject.SetActive(!isMission);
        // Switching to the exchange tab rebuilds its rows, while switching to the mission tab only
        // swaps the pages.
        if (!isMission)
        {
            //奖杯可能在任务页领取过，兑换按钮按现在的奖杯刷新
            CreateChangeThingPreFab();
        }
    }

    /// <summary>
    /// 刷新奖杯数量（领取任务奖励之后）
    /// </summary>
    public void SetDataMsg()
    {
        CommonTools.SetTheTextString(_cupText, CommonTools.Cup);
    }

    /// <summary>
    /// 任务列表：还有阶段没有完成的是 NoOverItem，全部完成的是 IsOverItem
    /// </summary>
    public void CreateNoOverPreFab()
    {
        // Each template is created once with no parent and then reused for every rebuild.
        if (_noOverPrefab == null) _noOverPrefab = ResourceManager.CreateAndSetTheUi(null, "NoOverItem");
        if (_isOverPrefab == null) _isOverPrefab = ResourceManager.CreateAndSetTheUi(null, "IsOverItem");

        List<MissionInfoChange> missions = CommonTools.GetAllMissionInfo().Select(m => new MissionInfoChange(m)).ToList();
        // A mission is unfinished while its progress from GetMissionMsg is below its stage count:
        // with 3 stages, progress 2 puts it here and progress 3 in isOver; the two tests are
        // complements, so each mission lands in exactly one list.
        List<MissionInfoChange> noOver = missions.Where(m => CommonTools.GetMissionMsg(m.ID) < m.Count.Count).ToList();
        List<MissionInfoChange> isOver = missions.Where(m => CommonTools.GetMissionMsg(m.ID) >= m.Count.Count).ToList();

        List<Transform> noOverItems = CommonTools.AddChildrenInLayoutGroup(_noOverGrid.transform, _noOverPrefab, noOver.Count);
        for (int i = 0; i < noOverItems.Count; i++)
        {
            noOverItems[i].GetComponent<NoOverItem>().Init(noOver[i]);
            // Rows are named with the mission ID, e.g. "NoOverItem5".
            noOverItems[i].name = "NoOverItem" + noOver[i].ID;
        }

        List<Transform> isOverItems = CommonTools.AddChildrenInLayoutGroup(_isOverGrid.transform, _isOverPrefab, isOver.Count);
        for (int i = 0; i < isOverItems.Count; i++)
        {
            // A finished mission is shown at its last stage index, Count.Count - 1, so 3 stages
            // give index 2.
            isOverItems[i].GetComponent<IsOverItem>().Init(isOver[i], isOver[i].Count.Count - 1);
            isOverItems[i].name = "IsOverItem" + isOver[i].ID;
        }
        SetDataMsg();
    }

    /// <summary>
    /// 奖杯兑换列表
    /// </summary>
    public void CreateChangeThingPreFab()
    {
        if (_changePrefab == null) _changePrefab = ResourceManager.CreateAndSetTheUi(null, "ChangeThingItem");
        List<ChangeThingInfo> changes = CommonTools.GetAllChangeInfo();
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_changeGrid.transform, _changePrefab, changes.Count);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].GetComponent<ChangeThingItem>().Init(changes[i]);
            items[i].name = "ChangeThingItem" + changes[i].ID;
        }
        SetDataMsg();
    }

    /// <summary>
    /// 兑换得到的道具（奖杯已经在 ChangeThingItem 里扣除）
    /// </summary>
    public void ChangeSomeThing(ChangeThingInfo info)
    {
        // Type indexes ToolsNum; a value out of range only logs a warning and gives nothing.
        if (info.Type < 0 || info.Type >= CommonTools.ToolsNum.Count)
        {
            Debug.LogWarning("MissionManager: unknown change type " + info.Type);
            return;
        }
        // Adds No to the current count, e.g. holding 2 and exchanging 3 gives 5.
        CommonTools.SetTheToolsNumInformation(info.Type, CommonTools.GetTheToolsNumInformation(info.Type) + info.No);
        // Marks item data for the next commit to the server.
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItem);
        SetDataMsg();
    }

    /// <summary>
    /// 兑换物品的详细信息，确定之后执行 action（兑换）；次数用完或者奖杯不足时只提示
    /// </summary>
    public void ShowThePurchseTools(ChangeThingInfo info, [CanBeNull] UnityAction action)
    {
        // Remaining exchanges are Usecount minus the times already used, e.g. 5 - 5 = 0 leaves
        // none.
        int lastTime = info.Usecount - CommonTools.GetMissionLastTime(info.ID);
        string description = CSVDataInfo.Language(info.Description);
        // The action is attached only when at least one exchange remains and the cups cover Price;
        // the cups are only checked here, not taken.
        if (lastTime > 0 && CommonTools.Cup >= info.Price)
        {
            CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(info.Name),
                description + "\n" + info.Price,
                CSVDataInfo.Language(35), CSVDataInfo.Language(36), action, null);
        }
        else
        {
            // Remaining exchanges are tested first, so when both tests fail the used-up reason is
            // shown; the empty second label and null action leave only the first button.
            string reason = lastTime > 0 ? "奖杯不足，需要" + info.Price + "个奖杯" : "兑换次数已经用完了";
            CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(info.Name), description + "\n" + reason,
                CSVDataInfo.Language(35), string.Empty, null, null);
        }
    }
}
