/*
 * Runs the activity map selection screen. Awake loads two CSV tables into shared static fields if
 * they are still null. After a scene load, Init is subscribed to the loading manager's end event.
 * Init then does one of three things: sends the player back to level "1" when there is no
 * activity, goes straight into the game when a fight is flagged, or shows the panel with one grid
 * item per activity. AskTheSeverforActive blocks input, stores the chosen map info in a static
 * field and requests map data. On success, returned star records are saved and StartActiveGame
 * hides the panel and passes the map info to the activity level UI.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScelectTheMapUiManager : MonoBehaviour {
    /// <summary>
    /// Only the first instance to wake claims this reference; later instances leave it unchanged.
    /// </summary>
    public static ScelectTheMapUiManager Instance;
    [SerializeField]
    private GameObject _myGameObject;
    [SerializeField]
    private Button backButton;
    [SerializeField]
    private Text _tipsNameText, _timeText, _tipBackText;
    [SerializeField]
    private Transform _gridTransform, _itemTransform;
    [SerializeField]
    private List<GameObject> _mapTypeList;
    /// <summary>
    /// Static, so the value stored by AskTheSeverforActive outlives this component and is still
    /// read when Init goes straight into StartActiveGame.
    /// </summary>
    private static ActivityMapInformation _myActivityMapInformation;

    [UsedImplicitly]
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }

        // Each table is loaded only while its shared field is null, so later Awakes reuse the
        // first load.
        if (CSVDataInfo.ActivityMapInfor == null) {
            CSVDataInfo.ActivityMapInfor = CSVReader.LoadCSV<ActivityMapInformation>("mapInfo/ActivityMapInformation");
        }

        if (CSVDataInfo.ActiveStarsLockForLevel == null) {
            CSVDataInfo.ActiveStarsLockForLevel = CSVReader.LoadCSV<ActiveStarsLockForTheLevel>("mapInfo/ActiveStarsLockForTheLevel");
        }
    }

    /// <summary>
    /// Init is subscribed before the loading coroutine starts, so the listener is already in place
    /// whenever the end event fires.
    /// </summary>
    public void OnLevelWasLoaded(int level) {
        LoadingObjsManager.Instance.LoadingEndEvent.AddListener(Init);
        StartCoroutine(LoadingObjsManager.Instance.DinishTheLoading(0));
    }

    public void Init() {
        // With no active activity, nothing on this screen is set up and the player returns to
        // level "1".
        if (PlayerDataUtil.LevelActiveNum <= 0) {
            LoadingManager.LoadLevel("1", false);
            return;
        }

        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(5));
        // The time range comes from the first activity only, shaped as "label:start--end", with
        // both ends formatted by GetUserUploadDate.
        CommonTools.SetTheTextString(_timeText, CSVDataInfo.Language(17) + ":" + PlayerDataUtil.GetUserUploadDate(ActiveLevelTools.ActiveInfo.actives[0].startTime) + "--" + PlayerDataUtil.GetUserUploadDate(ActiveLevelTools.ActiveInfo.actives[0].endTime));
        CommonTools.SetTheTextString(_tipBackText, CSVDataInfo.Language(109));
        CommonTools.SetTheButtonListener(backButton, BackToScelectMap);

        // When a fight is flagged, the selection panel is skipped and the stored static map info
        // is used directly.
        if (ActiveLevelTools.IsHadFight) {
            StartActiveGame();
        } else {
            SetTheState(true);
        }
    }

    private void BackToScelectMap() {
        LoadingManager.LoadLevel("1", false);
    }

    private void SetTheGridList() {
        int recomCount = CSVDataInfo.ActivityMapInfor.Count;
        List<NetActiveInfo> activeInfos = new List<NetActiveInfo>();
        // The server's activeNum may not exceed the number of configured rows; for example, 3
        // activities against 2 CSV rows logs a message and returns to level "1".
        if (ActiveLevelTools.ActiveInfo.activeNum <= recomCount) {
            activeInfos = ActiveLevelTools.ActiveInfo.actives;
        }
        else {
            Debug.Log("活动配置表 不足");
            LoadingManager.LoadLevel("1", false);
            return;
        }

        // The number of grid items follows the actives list itself, not activeNum.
        recomCount = activeInfos.Count;
        // The returned transforms are indexed in step with activeInfos, so item i gets activity i.
        List<Transform> itemsList = CommonTools.AddChildrenInLayoutGroup(_gridTransform, _itemTransform, recomCount);


        for (int i = 0; i < recomCount; i++) {
            ItemForScelectTheActivityLevelManager itemManager = itemsList[i].GetComponent<ItemForScelectTheActivityLevelManager>();
            itemManager.Init(activeInfos[i]);
        }
    }

    /// <summary>
    /// Input stays blocked until a callback runs: the failure tip's confirm button calls
    /// CanPlayNow, and both callbacks turn off the loading animation.
    /// </summary>
    public void AskTheSeverforActive(NetActiveInfo net, ActivityMapInformation ampInformation) {
        CommonTools.CanNotPlayNow();
        ConnectServer.RequestActiveMap(ShowTheActiveLevel, FailShowTheActiveLevel, net.id);
        CommonTools.ShowTheLoadingAnimationOnly(true);
        _myActivityMapInformation = ampInformation;
    }

    public void ShowTheActiveLevel(ConnectEventData data) {
        NetAllActiveMapInfo netInfo = (NetAllActiveMapInfo) data;
        List<NetActiveMapInfo> mapInfos = netInfo.maps;
        if (mapInfos != null) {
            // Here i holds the count and m is the index; only entries with a map id and start
            // above 0 are recorded.
            for (int i = mapInfos.Count, m = 0; m < i; m++) {
                string mapId = mapInfos[m].mapId;
                int score = mapInfos[m].score;
                short start = mapInfos[m].start;
                if (!string.IsNullOrEmpty(mapId) && start > 0) {
                    CommonTools.AddLevelInfoToList(mapId, start, score, 1);
                }
            }
        }

        CommonTools.ShowTheLoadingAnimationOnly(false);
        StartActiveGame();
    }

    private void StartActiveGame() {
        // MapIdForActive is one less than the last level's y, or 0 when y is below 1; for example,
        // y = 3 gives 2 and y = 0.5 gives 0.
        ActiveLevelTools.RoleIdForActive = _myActivityMapInformation.IdType;
        string lastLevel = CommonTools.GetLastLevel();
        ActiveLevelTools.MapIdForActive = CommonTools.GetTheLevel(lastLevel).y >= 1 ? (int) CommonTools.GetTheLevel(lastLevel).y - 1 : 0;
        // The map's IdType is used both as the role id and as the index of the map-type object to
        // show.
        ShowTheMapType(_myActivityMapInformation.IdType);
        SetTheState(false);
        UiForActivityLevelManage.Instance.ShowTheMap(_myActivityMapInformation);
    }
    
    private void FailShowTheActiveLevel(short data) {
        Debug.Log("_________通信失败");
        CommonTools.ShowTheLoadingAnimationOnly(false);
        CommonTools.ShowTheTipsForSureButtonAnd("连接失败", "连接失败", string.Empty, string.Empty, CommonTools.CanPlayNow);
    }

    /// <summary>
    /// Panel visibility and touch input are switched together, and each show rebuilds the grid.
    /// </summary>
    public void SetTheState(bool isActive) {
        _myGameObject.SetActive(isActive);
        CommonTools.SetEasyTouchEnable(isActive);
        if (isActive) {
            SetTheGridList();
        }
    }

    public void ShowTheMapType(int index) {
        // An index out of range is ignored and the current map type stays; otherwise the shared
        // move-manager instance is cleared and only the object at that index stays active.
        if (index < _mapTypeList.Count) {
            ActiveMapsModeMoveManager.Instance = null;
            for (int i = 0; i < _mapTypeList.Count; i++) {
                _mapTypeList[i].SetActive(i == index);
            }
        }
    }
}
