using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System;

public partial class MainControl : MonoBehaviour
{
    public static bool isDebug = true;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(Init());

        Time.timeScale = 1;
    }

#if FOREIGN_TEMPLATE // leans on names this project never had; Init (MainControl.Init.cs) builds the level
    IEnumerator LoadData()
    {
        #region set data
        // Polls every frame until CSV data and all singleton managers exist, because their Awake
        // order across scenes is not fixed.
        while (!CSVLoaderBase.HasInited
            || TaskManager.Instance == null
            || GameManager.Instance == null
            || PopupManager.Instance == null
            || MessageManager.Instance == null
            || PropsManager.instance == null
            || ResourceManager.Instance == null
            || SoundControl.Instance == null
            || PlayerManager.Instance == null
            || _FoodDictionaryInfo.instance == null)
        {
            yield return null;
        }
        canvasG.SetActive(true);
        // The grid has to be allocated before level data and map building use mapInfo.
        mapInfo = new MapInfo[M, N];

        // Running the scene directly, outside the game flow, loads a fixed level and barrier codes
        // so the board can be tested on its own.
        if (!GameManager.Instance.IsInGameScene)
        {
            // i am debug。。。
            GameManager.Instance.curLvl = 1;
            GameManager.Instance.barrCodes = new List<string>();
            GameManager.Instance.barrCodes.Add("14");
            GameManager.Instance.barrCodes.Add("12");
            GameManager.Instance.barrCodes.Add("11");
            GameManager.Instance.barrCodes.Add("13");
        }
        lvl_forward = GameManager.Instance.curLvl;
        lvlInfo = new LvlInfo();
        lvlInfo.InitPropertyFromCSV(
            GameManager.Instance.curLvl,
            GameManager.Instance.EditorTime,
            GameManager.Instance.EditorStep,
            GameManager.Instance.leaveStep);
        #endregion

        #region set other
        // curLvl is 1-based while the task table is 0-based. The standalone run always uses row 2.
        int idx =
           GameManager.Instance.IsInGameScene ?
            GameManager.Instance.curLvl - 1 :
             2;
        taskInfo = new TaskInfo();
        taskInfo.InitPropertyFromCSV(CSVDataInfo.Task[idx]);
        SetFormelEle();
        taskInfo.SetPlayerTask(GameManager.Instance.IsInGameScene);

        SetPriorData();
        #endregion

        if (GameManager.Instance.getPlayerLives() == 0)
            PopupManager.Instance.Popup(PopupType.Lives);

        MainCanvasController.Instance.InitFirstStep(true);
        if (GameManager.Instance.currUpTime > 0)
        {
            CheckSkillPLoadInGame();
        }

        if (isLvlEditor)
            Editor();
        else
        {
            // A level with a fixed starting layout builds it. Otherwise the board is filled at
            // random without starting matches.
            if (lvlInfo.initMapInfo.Count > 0)
            {
                StartInitMap();
            }
            else
            {
                StartRandomMap();
            }
        }
    }
#endif


    public Camera camera;

    public MapInfo[,] mapInfo;
    [HideInInspector]
    public int M = 9, N = 9;
    float interval_x = 0.7f;
    float interval_y = 0.7f;

    LvlInfo lvlInfo;
    TaskInfo taskInfo;

    float exchangeTime = 0.15f;
    float moveSpeed = 0.3f;
    float waitFillOnRemoveSpe = 0.3f;
    List<MapIndex> fillEleList = new List<MapIndex>();
    Ease ease = Ease.Linear;

    #region prompt timer
    Timer promptTimer;
    #endregion

    public bool isLvlEditor;

    #region randomFill
    Queue<string> fillQueue = new Queue<string>();
    Queue<int> removeQueueV = new Queue<int>();
    #endregion

    Vector3 centerPos = new Vector3(-0, -1.9f, 0);

    #region jiaohuan effect
    GameObject[] jiaohuanEff = new GameObject[2];
    #endregion

    float time_checkAll = 0.25f;
    RoleControl roleC;
    bool isStartTime;
    ScoreText comboText;
    float rainbowWaitTime = 0.2f;
    float rainbowTailTime = 0.4f;
    float rainbowPaintForSpeTime = 0.5f;
    bool isLeftDrop;
    float xiaoGuaiY = 0.15f;
    public static MainControl Instance;
    public Transform refreshTran;
    float tailTime = 0.03f;

    void SetLine(Vector3 eulr, Vector3 pos)
    {
        var go = ResourceManager.Instance.GetSmallBg("line");
        go.transform.eulerAngles = eulr;
        go.transform.position = pos + Vector3.forward * 5.5f;
    }

    /// <summary>
    /// Marks a cell as a hole: inactive, but holding a placeholder piece whose code is "-1".
    /// </summary>
    bool JudgeIsNone(int i, int j)
    {
        if (!mapInfo[i, j].isActive
            && mapInfo[i, j].ele != null
            && mapInfo[i, j].ele.eleInfo.code == "-1")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks whether the piece at (i,j) would join a match of five or more with a neighbour on the
    /// same axis. The cell is switched off during the scan so it is not counted twice, then
    /// restored.
    /// </summary>
    bool IsCanFormSpec(int i, int j)
    {
        if (!mapInfo[i, j].isActive
            || mapInfo[i, j].isObstacle
            || mapInfo[i, j].ele == null)
        {
            return false;
        }

        int _i, _j;
        List<SelfInfo> checkList = new List<SelfInfo>();
        for (int m = -1; m < 2; m++)
        {
            for (int n = -1; n < 2; n++)
            {
                _i = i + m;
                _j = j + n;
                // Only the four orthogonal neighbours are checked. This skips the centre and the
                // diagonals, where |m| equals |n|.
                if (Mathf.Abs(m) == Mathf.Abs(n) || !JudgeIsWithInRange(_i, _j)) continue;

                if (mapInfo[_i, _j].isActive
                    && !mapInfo[_i, _j].isObstacle
                    && mapInfo[_i, _j].ele != null)
                {
                    mapInfo[i, j].isActive = false;
                    IsCanCombination(_i, _j, mapInfo[i, j].ele.eleInfo.tag, out checkList);
                    mapInfo[i, j].isActive = true;

                    if (checkList.Count >= 5)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Picks again until the piece would not form a match where it lands, so a new board starts
    /// with no ready matches. This recursion has no depth limit.
    /// </summary>
    ElementInfo RandomEleInfoStart(int m, int n)
    {
        var eleInfo = GetRandomEleInfo();

        List<SelfInfo> checkList;
        IsCanCombination(m, n, eleInfo.tag, out checkList);
        return checkList.Count > 0 ? RandomEleInfoStart(m, n) : eleInfo;
    }

    List<List<string>> leaderCodes = new List<List<string>>()
    {
        new List<string>()
        {
             "5", "2", "1", "4", "2", "4"
        },
        new List<string>()
        {
            "5", "4", "3", "2", "3", "2","1","4","5","6","1","2","4","5",
        },
        new List<string>()
        {
            "4","4","5","2"
        },
         new List<string>()
        {
            "2","2","4","3","1","6","4","3","4","2","4","2","1","2","3"
        }
    };
    List<int> leaderLvl = new List<int>()
    {
        1,2,3,5
    };
    int indexLeaderCode = 0;

    bool isStartGaming;
    int lvl_forward;
    /// <summary>
    /// During tutorial levels, once play has started, pieces come from the scripted list for that
    /// level in order. The list wraps to the start when it runs out.
    /// </summary>
    ElementInfo GetRandomEleInfo()
    {
        string code = "1";
        if (LeaderPlayer.instance.isLeading)
        {
            if (this.isStartGaming && leaderLvl.Contains(lvl_forward))
            {
                var idxB = leaderLvl.IndexOf(lvl_forward);
                // leaderLvl and leaderCodes are matched by position, so both lists must stay in
                // the same order.
                code = leaderCodes[idxB][indexLeaderCode];
                if (indexLeaderCode + 1 < leaderCodes[idxB].Count)
                {
                    indexLeaderCode++;
                }
                else
                {
                    indexLeaderCode = 0;
                }
            }
            else
            {
                code = taskInfo.lvlInfoRandom.GetRandomCode(true);
            }
        }
        else
        {
            code = taskInfo.lvlInfoRandom.GetRandomCode(isStartGaming);
        }


        // Returns null if the code is not in the element table.
        return CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == code);
    }

    SelfInfo SetElementInfo(ElementInfo info, int m, int n, Vector3 pos, float maxHight = 2)
    {
        GameObject go = ResourceManager.Instance.GetDorpGobj(info.resName);

        SelfInfo si = go.AddComponent<SelfInfo>();

        si.Init(m, n, pos, info, maxHight);
        si.dragEvent = IsCanDrag;
        si.onDiedEvent.AddListener(OnDied);
        si.onCompleteMove.AddListener(OnCompleteMoving);
        si.onTapEvent.AddListener(OnTap);
        si.onLongTap.AddListener(OnLongTap);
        switch (info.code)
        {
            case "51":
            case "52":
            case "53":
                si.SetDropInfo();
                break;
            default:
                break;
        }
        return si;
    }

    void SetDropPoint(Vector3 pos)
    {
        GameObject go = ResourceManager.Instance.GetDorpGobj("dropPoint");
        go.transform.position = pos;
        go.transform.localScale = new Vector3(0.64f, 0.45f, 1f) * 1.08f;
        go.GetComponent<BoxCollider>().enabled = false;
    }

    ObstacleType SetObstacleType(ElementInfo info, int m, int n, Vector3 pos, int lvl, bool isSetPre = false, bool isActive = true, bool isObstacle = false)
    {
        GameObject go = ResourceManager.Instance.GetDorpGobj(info.resName);
        go.transform.position = pos;
        var obsType = go.gameObject.AddComponent<ObstacleType>().Init(lvl, info);

        if (GameManager.Instance.isShowObsName)
        {
            go.name = info.explain;
        }

        if (info.code == "62")
        {
            go.transform.localScale = new Vector3(0.7f, 0.7f, 0.1f);
        }

        if (isSetPre)
        {
            SetMapObstacleInfo(m, n, isActive, isObstacle);
        }
        return obsType;
    }

    void SetMapObstacleInfo(int m, int n, bool isActive, bool isObstacle)
    {
        mapInfo[m, n].isActive = isActive;
        mapInfo[m, n].isObstacle = isObstacle;
    }

    public bool JudgeIsWithInRange(int m, int n)
    {
        return m < M && n < N && m >= 0 && n >= 0;
    }


    /// <summary>
    /// Flood-fills same-tag runs of two or more along rows and columns from (m,n), following
    /// crossing runs recursively. tarList includes the start piece only when a run exists, so it is
    /// empty when there is no match.
    /// </summary>
    void IsCanCombination(int m, int n, string tag_, out List<SelfInfo> tarList, int times = 0)
    {
        tarList = new List<SelfInfo>();

        if (string.IsNullOrEmpty(tag_))
        {
            return;
        }

        // Color-changed pieces never start a match.
        if (mapInfo[m,n].ele != null && mapInfo[m, n].ele.isChangedColor)
        {
            return;
        }

        List<SelfInfo> hlist = new List<SelfInfo>();
        List<SelfInfo> vlist = new List<SelfInfo>();

        bool isCheckLeft = true;
        bool isCheckRight = true;
        bool isCheckUp = true;
        bool isCheckDown = true;

        int distH = 1;
        int distV = 1;

        while (true)
        {
            if (isCheckRight)
            {
                if (JudgeIsWithInRange(m + distH, n) && mapInfo[m + distH, n].isActive
                    && mapInfo[m + distH, n].ele != null
                    && mapInfo[m + distH, n].ele.eleInfo.tag == tag_
                    && mapInfo[m + distH, n].ele.traDir == TraverseDir.NONE
                    && mapInfo[m + distH, n].ele.IsCanCombe
                    && !mapInfo[m + distH, n].ele.isChangedColor
                     )
                {
                    hlist.Add(mapInfo[m + distH, n].ele);
                }
                else
                {
                    isCheckRight = false;
                }
            }
            if (isCheckLeft)
            {
                if (JudgeIsWithInRange(m - distH, n)
                    && mapInfo[m - distH, n].isActive
                    && mapInfo[m - distH, n].ele != null
                    && mapInfo[m - distH, n].ele.eleInfo.tag == tag_
                    && mapInfo[m - distH, n].ele.traDir == TraverseDir.NONE
                    && mapInfo[m - distH, n].ele.IsCanCombe
                    && !mapInfo[m - distH, n].ele.isChangedColor
                    )
                {
                    hlist.Add(mapInfo[m - distH, n].ele);
                }
                else
                {
                    isCheckLeft = false;
                }
            }
            distH++;

            if (isCheckUp)
            {
                if (JudgeIsWithInRange(m, n + distV) && mapInfo[m, n + distV].isActive
                    && mapInfo[m, n + distV].ele != null
                    && mapInfo[m, n + distV].ele.eleInfo.tag == tag_
                    && mapInfo[m, n + distV].ele.traDir == TraverseDir.NONE
                    && mapInfo[m, n + distV].ele.IsCanCombe
                    && !mapInfo[m, n + distV].ele.isChangedColor
                    )
                {
                    vlist.Add(mapInfo[m, n + distV].ele);
                }
                else
                {
                    isCheckUp = false;
                }
            }
            if (isCheckDown)
            {
                if (JudgeIsWithInRange(m, n - distV)
                    && mapInfo[m, n - distV].isActive
                    && mapInfo[m, n - distV].ele != null
                    && mapInfo[m, n - distV].ele.eleInfo.tag == tag_
                    && mapInfo[m, n - distV].ele.traDir == TraverseDir.NONE
                    && mapInfo[m, n - distV].ele.IsCanCombe
                    && !mapInfo[m, n - distV].ele.isChangedColor
                    )
                {
                    vlist.Add(mapInfo[m, n - distV].ele);
                }
                else
                {
                    isCheckDown = false;
                }
            }
            distV++;

            if (!isCheckLeft && !isCheckRight && !isCheckUp && !isCheckDown) break;

        }


        // Two or more same-tag pieces on one axis, plus the start piece, make the three-match
        // minimum.
        if (hlist.Count >= 2 || vlist.Count >= 2)
        {
            tarList.Add(mapInfo[m, n].ele);
        }

        // Setting traDir before the recursion marks run members as visited, so the recursive scans
        // skip them and cannot loop.
        if (hlist.Count >= 2)
        {
            foreach (var item in hlist)
            {
                item.traDir = TraverseDir.H;
            }
        }
        if (vlist.Count >= 2)
        {
            foreach (var item in vlist)
            {
                item.traDir = TraverseDir.V;
            }
        }

        if (hlist.Count >= 2)
        {
            // Works as a queue: each member is taken off the front, and its crossing matches are
            // added to the back until nothing new is found.
            for (int i = 0; i < hlist.Count; i++)
            {
                SelfInfo item = hlist[i];
                hlist.RemoveAt(i);
                i--;
                if (!tarList.Contains(item))
                {
                    tarList.Add(item);
                }
                List<SelfInfo> checkLi;
                IsCanCombination(item.x, item.y, item.eleInfo.tag, out checkLi, 1);
                if (checkLi.Count > 0)
                {
                    hlist.AddRange(checkLi);
                }
            }
        }
        if (vlist.Count >= 2)
        {
            for (int j = 0; j < vlist.Count; j++)
            {
                SelfInfo item = vlist[j];
                vlist.RemoveAt(j);
                j--;
                if (!tarList.Contains(item))
                {
                    tarList.Add(item);
                }
                List<SelfInfo> checkLi;
                IsCanCombination(item.x, item.y, item.eleInfo.tag, out checkLi, 1);
                if (checkLi.Count > 0)
                {
                    vlist.AddRange(checkLi);
                }
            }
        }

        // Only the outermost call clears the visited marks, once the whole group is collected.
        if (times == 0)
        {
            foreach (var item in tarList.Where(item => item != null))
            {
                item.traDir = TraverseDir.NONE;
            }
        }
    }

    /// <summary>
    /// Called when a piece is dragged. It starts the swap only when both cells are active, not
    /// obstacles, and hold pieces that have finished moving.
    /// </summary>
    bool IsCanDrag(SelfInfo si, DragDir dir)
    {
        if (!IsCanInput() || PropsManager.instance.propsType != PropsType.NONE) return false;

        int _m = si.x;
        int _n = si.y;
        if (!mapInfo[_m, _n].isActive
            || mapInfo[_m, _n].isObstacle
            || !mapInfo[_m, _n].ele.IsEndMoving) return false;

        switch (dir)
        {
            case DragDir.LEFT:
                _m -= 1;
                break;
            case DragDir.RIGHT:
                _m += 1;
                break;
            case DragDir.UP:
                _n += 1;
                break;
            case DragDir.DOWN:
                _n -= 1;
                break;
            default:
                break;
        }

        bool isCanDragOtherDir = JudgeIsWithInRange(_m, _n) && mapInfo[_m, _n].isActive
            && !mapInfo[_m, _n].isObstacle
            && mapInfo[_m, _n].ele != null
            && mapInfo[_m, _n].ele.IsEndMoving;

        if (isCanDragOtherDir)
        {
            ToExchange(si, mapInfo[_m, _n].ele);
        }

        return isCanDragOtherDir;
    }

    Queue<int> exchageQueue = new Queue<int>();

    int FillQCount = 0;

    bool isTapingSkillP;
    SelfInfo skillPSelf;
    List<GameObject> skillPromGObj = new List<GameObject>();
    float obsWaitFillTime = 0.2f;
    public float timeCanRemoveAgain = 1f;
    List<MapIndex> obsMIsRemove = new List<MapIndex>();
    int obsSoundCount;
    bool isFilling;
    List<int> breakList = new List<int>();
    MapIndex emptyIndexFill;
    List<string> eTypeList = new List<string>()
    {
        "h", "v", "popping", "paint", "rainbow"
    };
    List<SelfInfo> promptSelfs = new List<SelfInfo>();
    bool isRefreshingAll;
    Queue<Transform> pipei = new Queue<Transform>();
    Timer yaohuangTimer;
    float flyToChangeToolTime = 0.4f;
    float energy = 10f;
    List<SelfInfo> exchangePos = new List<SelfInfo>();
    bool isPlayTools;
    List<GameObject> collGobjs = new List<GameObject>();
    List<GameObject> blackList = new List<GameObject>();
    bool isChangingSkillP;
    float skillWaitFillTime = 0.2f;
    float p_change;
    int startNum;
    bool isShuiYeYaMei;
    Queue<int> checkAllEndQueue = new Queue<int>();
    int JLMFcount;
    bool isSettlementing;
    int lunaBonusCount;
    int settlementTimes;
    bool isClearUp;
    bool isShowLunaTap;
    bool isShowZB;

    /// <summary>
    /// Starts a player swap. The first swap of a level starts the task timer, and exchageQueue
    /// records one pending swap.
    /// </summary>
    void ToExchange(SelfInfo sia, SelfInfo sib)
    {
        if (!IsCanInput() || PropsManager.instance.propsType != PropsType.NONE) return;

        if (LeaderPlayer.instance.isLeading && !LeaderPlayer.instance.IsCanExchange(sia, sib)) return;

        #region start sec
        if (!isStartTime)
        {
            isStartTime = true;
            taskInfo.StartTimer();
        }
        #endregion

        StopPromptTimer();

        CancelTapSkillP();

        exchageQueue.Enqueue(1);

        int x_a = sia.x;
        int y_a = sia.y;
        int x_b = sib.x;
        int y_b = sib.y;
        jiaohuanEff[0].transform.position = mapInfo[x_a, y_a].pos + Vector3.back;
        jiaohuanEff[1].transform.position = mapInfo[x_b, y_b].pos + Vector3.back;
        for (int i = 0; i < jiaohuanEff.Length; i++)
        {
            jiaohuanEff[i].SetActive(true);
        }
        ExchangeEle(x_a, y_a, x_b, y_b);
        mapInfo[x_a, y_a].ele.tran.DOMove(mapInfo[x_a, y_a].pos, exchangeTime);
        mapInfo[x_b, y_b].ele.tran.DOMove(mapInfo[x_b, y_b].pos, exchangeTime);

        StartCoroutine(ExchangeEnum(x_a, y_a, x_b, y_b, exchangeTime));

        SoundControl.Instance.PlaySound(SoundInfo.exchangeNomarl, 0.7f);
    }

#if FOREIGN_TEMPLATE // leans on names this project never had; ExchangeEnum (MainControl.SwapAndShuffle.cs) resolves swaps
    IEnumerator DelayExchangeJudgeCombine(int x_a, int y_a, int x_b, int y_b, float time)
    {
        // Checks slightly before the tween ends.
        yield return new WaitForSeconds(time - 0.05f);

        // After the swap animation, classifies what the swap produced and picks a combo effect and
        // sound. It then swaps the pieces back in the grid, so the later combine logic runs with
        // the original placement.
        List<SelfInfo> lista = new List<SelfInfo>();
        List<SelfInfo> listb = new List<SelfInfo>();

        bool isGreater5A = false, isGreater5B = false;
        int soundIdx = -1;
        bool isMergeSound = false, isGetSpecSound = false, isMergeCross = false;
        GameObject EffectSkillR = null;
        GameObject EffectSkillL = null;
        float scaleBl = 0;

        // This loop always runs once. Each branch ends with a break, so the loop only gives the
        // chain of checks below a single exit point.
        while (true)
        {
            float time_ = time + 0.5f;
            // Waits for both pieces to stop moving, for at most the swap time plus 0.5 seconds.
            // After that it forces the move to end and snaps both pieces to their cells, so a
            // stuck tween cannot block the coroutine forever.
            while (mapInfo[x_a, y_a].ele.isMoving || mapInfo[x_b, y_b].ele.isMoving)
            {
                time_ -= Time.deltaTime;

                yield return null;
                if (time_ < 0)
                {
                    if (mapInfo[x_a, y_a].ele.isMoving)
                        mapInfo[x_a, y_a].ele.EndMove();
                    if (mapInfo[x_b, y_b].ele.isMoving)
                        mapInfo[x_b, y_b].ele.EndMove();
                    mapInfo[x_a, y_a].ele.tran.localPosition = Vector3.zero;
                    mapInfo[x_b, y_b].ele.tran.localPosition = Vector3.zero;
                    break;
                }
            }


            IsCanCombination(x_a, y_a, mapInfo[x_a, y_a].ele.eleInfo.tag, out lista);
            IsCanCombination(x_b, y_b, mapInfo[x_b, y_b].ele.eleInfo.tag, out listb);

            // A line of five or more on either side marks both pieces as isGreater5, whatever
            // their types.
            if (lista.Count >= 5 || listb.Count >= 5)
            {
                isGreater5A = true;
                isGreater5B = true;
                break;
            }
            else
            {
                if (lista.Count >= 4 || listb.Count >= 4)
                {
                    // A line of four counts as greater-than-five here only when the moved piece is
                    // an h or v special and the other side made no match. The other side then
                    // holds just itself, so its list has a count of 1.
                    isGreater5A = (mapInfo[x_a, y_a].ele.eleInfo.eleType == "h" || mapInfo[x_a, y_a].ele.eleInfo.eleType == "v") && lista.Count == 4 && listb.Count == 1;
                    isGreater5B = (mapInfo[x_b, y_b].ele.eleInfo.eleType == "v" || mapInfo[x_b, y_b].ele.eleInfo.eleType == "h") && listb.Count == 4 && lista.Count == 1;

                    if (isGreater5A)
                    {
                        Debug.Log("h v -1 1 4 ec == 8");
                        soundIdx = 8;
                    }
                    else if (isGreater5B)
                    {
                        Debug.Log("h v -1 1 4 ec == 8");
                        soundIdx = 8;
                    }
                    break;
                }
                else
                {
                    int removeType = GetRemoveType(mapInfo[x_a, y_a].ele);
                    int removeType_ = GetRemoveType(mapInfo[x_b, y_b].ele);

                    // Remove types below 3 on both sides mean no special-plus-special pairing. A
                    // plain three-match, or a single h/v special, goes to the normal combine path.
                    // Otherwise it is a plain swap with no match, which plays only the swap sound;
                    // soundIdx -2 then stops any second sound below.
                    if (removeType < 3 && removeType_ < 3)
                    {
                        if (lista.Count >= 3 || listb.Count >= 3 || removeType > 0 || removeType_ > 0) break;
                        else
                        {
                            Debug.Log("v-1 1 exchangeNormal");
                            SoundControl.Instance.PlaySound(SoundInfo.exchangeNomarl, 0.7f);
                            soundIdx = -2;
                            break;
                        }
                    }

                    switch (removeType)
                    {
                        case 1: // v
                        case 2: // h
                            {
                                switch (removeType_)
                                {
                                    case 1: // v
                                    case 2: // h
                                        {
                                            isMergeCross = true;
                                            if (removeType == 1)
                                            {
                                                Debug.Log("add soundIDx 2 0");
                                                soundIdx = 2;
                                            }
                                            else
                                            {
                                                Debug.Log("add soundIDx 19 0");
                                                soundIdx = 19;
                                            }
                                        }
                                        break;
                                    case 3: // popping
                                        {
                                            Debug.Log("add soundIDx 9 2");
                                            soundIdx = 9;
                                            ResourceManager.Instance.GetEffectSkill(
                                                "HangLiePaoPao",
                                                2.5f,
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5)
                                                );
                                        }
                                        break;
                                    case 4: // rainbow
                                        {
                                            Debug.Log("add soundIDx 10 3");
                                            soundIdx = 10;
                                            ResourceManager.Instance.GetEffectSkill(
                                                "TiaoShiSeQiu",
                                                2.5f,
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5)
                                                );
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case 3: // popping
                            {
                                switch (removeType_)
                                {
                                    case 1: // v
                                    case 2: // h
                                        {
                                            Debug.Log("add soundIDx 9 2");
                                            soundIdx = 9;
                                            ResourceManager.Instance.GetEffectSkill(
                                                "Ditween",
                                                2.5f,
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5)
                                                );
                                        }
                                        break;
                                    case 3: // popping
                                        {
                                            Debug.Log("add soundIDx 11 4");
                                            soundIdx = 11;
                                            ResourceManager.Instance.GetEffectSkill(
                                           "BaoPao",
                                           2.5f,
                                           mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5)
                                           );
                                        }
                                        break;
                                    case 4: // rainbow
                                        {
                                            Debug.Log("add soundIDx 12 4");
                                            soundIdx = 12;
                                            ResourceManager.Instance.GetEffectSkill(
                                           "HaiDaoWan",
                                           2.5f,
                                           mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5)
                                           );
                                        }
                                        break;
                                    default:
                                        break;

                                }
                            }
                            break;
                        case 4:
                            {
                                switch (removeType_)
                                {
                                    case 1: // v
                                    case 2: // h
                                    case 3: // popping
                                        {
                                            EffectSkillR =
                                            ResourceManager.Instance.GetEffectSkill("ShenTianLan_YuPen", -1);
                                            EffectSkillR.transform.position =
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5);

                                            EffectSkillL =
                                            ResourceManager.Instance.GetEffectSkill("ShenTianLan_YuPen_H", -1);

                                            {
                                                // For rainbow plus popping, the left effect's
                                                // particles stop and the swapped piece is hidden.
                                                // The break leaves the switch early, so the rotation
                                                // and sound setup below are skipped and soundIdx
                                                // stays -1.
                                                if (removeType_ == 3) // popping+rainbow
                                                {
                                                    EffectSkillL.GetComponent<ParticleSystem>().Stop();

                                                    {
                                                        mapInfo[x_b, y_b].ele.renderObj.SetActive(false);
                                                        EffectSkillR.transform.GetChild(0).position = mapInfo[x_b, y_b].pos;
                                                    }
                                                    break;
                                                }
                                            }
                                            {
                                                if (removeType_ == 1) // v
                                                {
                                                    EffectSkillL.transform.eulerAngles = new Vector3(0, 45, 11.103f);
                                                }
                                                else if (removeType_ == 2) // h
                                                {
                                                    EffectSkillL.transform.eulerAngles = new Vector3(0, 45, -111.103f);
                                                }
                                            }
                                            EffectSkillL.transform.position = mapInfo[x_b, y_b].pos;
                                            if (removeType_ == 3)
                                            {
                                                Debug.Log("add soundIDx 29 4");
                                                soundIdx = 29;
                                            }
                                            else
                                            {
                                                Debug.Log("add soundIDx 26 3");
                                                soundIdx = 26;
                                            }
                                        }
                                        break;
                                    case 4: // rainbow
                                        {
                                            Debug.Log("add soundIDx 30 5");
                                            soundIdx = 30;
                                            EffectSkillR =
                                           ResourceManager.Instance.GetEffectSkill("XianQingGanTianLan", -1);
                                            EffectSkillR.transform.position =
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5);

                                            EffectSkillL =
                                           ResourceManager.Instance.GetEffectSkill("XianQingGanTianLan2", -1);
                                            EffectSkillL.transform.position =
                                                mapInfo[x_b, y_b].ele.tran.position + new Vector3(0, 0, 5);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case 5:
                            {
                                switch (removeType_)
                                {
                                    case 1: // v
                                    case 2: // h
                                    case 3: // popping
                                    case 4: // rainbow
                                        {
                                            Debug.Log("add soundIDx 31 5");
                                            soundIdx = 31;
                                            EffectSkillR =
                                           ResourceManager.Instance.GetEffectSkill("QuanQuanLianMengLV_YuPen", -1);
                                            EffectSkillR.transform.position =
                                                mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5);

                                            EffectSkillL =
                                           ResourceManager.Instance.GetEffectSkill("QuanQuanLianLV_Yupen_H", -1);
                                            EffectSkillL.transform.position =
                                                mapInfo[x_b, y_b].ele.tran.position + new Vector3(0, 0, 5);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case 6: // paint:
                            {
                                scaleBl = 0.6f;
                                Debug.Log("popall 27");
                                soundIdx = 27;
                                InstantiateDwUI(x_a, y_a);

                                EffectSkillR =
                                    ResourceManager.Instance.GetEffectSkill("JinSeYouYuPen", -1);
                                EffectSkillR.transform.position =
                                    mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5);

                                EffectSkillL =
                                    ResourceManager.Instance.GetEffectSkill("JinSeYouYuPen_Across", -1);
                                EffectSkillL.transform.position =
                                    mapInfo[x_b, y_b].ele.tran.position + new Vector3(0, 0, 5);
                            }
                            break;
                        case 7: // paint+paint
                            {
                                InstantiateDwUI(x_a, y_a);
                                scaleBl = 0.9f;
                                switch (removeType_)
                                {
                                    case -1:
                                    case 0:
                                    case 6:
                                        {
                                            Debug.Log("popall  27");
                                            soundIdx = 27;
                                        }
                                        break;
                                    default:
                                        {
                                            Debug.Log("add soundIDx 24 1");
                                            soundIdx = 24;
                                        }
                                        break;
                                }
                                // InstantiateDwUI is called twice in this branch, once before the
                                // inner switch and once after it.
                                InstantiateDwUI(x_a, y_a);
                                EffectSkillR =
                                       ResourceManager.Instance.GetEffectSkill("JinSeYouYu2", -1);
                                EffectSkillR.transform.position =
                                    mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5);

                                EffectSkillL =
                                       ResourceManager.Instance.GetEffectSkill("JinSeYouLU3", -1);
                                EffectSkillL.transform.position =
                                    mapInfo[x_b, y_b].ele.tran.position + new Vector3(0, 0, 5);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }
        }

        mapInfo[x_a, y_a].ele.EndMove();
        mapInfo[x_b, y_b].ele.EndMove();

        // Swaps the two grid entries back. The mapInfo[x_a, y_b] and mapInfo[x_b, y_a] cells below
        // mix the coordinates of the two pieces. They only equal the swapped cells when the swap
        // was along one axis in a certain way.
        ExchangeEle(x_a, y_a, x_b, y_b);

        mapInfo[x_a, y_b].ele.tran.localPosition = Vector3.zero;
        mapInfo[x_b, y_a].ele.tran.localPosition = Vector3.zero;

        bool _isGreater5A = isGreater5A;
        bool _isGreater5B = isGreater5B;

        // soundIdx is still -1 only when no branch above set it. The piece-type combination then
        // decides the sound and effect.
        if (soundIdx == -1)
        {
            Debug.Log("soundIDex -1 == 15");
            var combeType = GetCombineType(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele);
            switch (combeType)
            {
                case 1:
                    {
                        Debug.Log("add soundMerge 16");
                        isMergeSound = true;
                        soundIdx = 16;

                        GameObject go = ResourceManager.Instance.GetAMergeEffect(mapInfo[x_b, y_b].ele.eleInfo.eleType, mapInfo[x_b, y_b].ele.tran);
                        go.transform.position = mapInfo[x_b, y_b].ele.tran.position;

                    }
                    break;
                case 2:
                    {
                        Debug.Log("add soundIDx 17 6");
                        soundIdx = 17;
                        CreateCrossEffect(x_a, y_a, Vector3.zero, Vector3.zero);
                        CreateCrossEffect(x_b, y_b, new Vector3(0, 0, 20), new Vector3(0, 0, 20));
                        CreateCrossEffect(x_b, y_b, Vector3.zero, new Vector3(0, 0, 20));
                        CreateCrossEffect(x_a, y_a, new Vector3(0, 0, 20), Vector3.zero);
                    }
                    break;
                case 5:
                    {
                        Debug.LogError("IsCross");
                        isMergeCross = true;
                        soundIdx = 22;

                        ResourceManager.Instance.GetEffectSkill("Hengshuhe", 2.5f,
                            mapInfo[x_a, y_a].ele.tran.position + new Vector3(0, 0, 5));
                        ResourceManager.Instance.GetEffectSkill("Zongheyishuiheng", 2.5f,
                            mapInfo[x_b, y_b].ele.tran.position + new Vector3(0, 0, 5));
                    }
                    break;
                case 6:
                    {
                        Debug.Log("add sounIDx 27 1");
                        isGetSpecSound = true;
                        soundIdx = 27;
                        InstantiateDwUI(x_a, y_a); // popall

                        // For a rainbow paired with a plain piece, the target type is the other
                        // piece's type. This is normal or add5 by the rules of GetCombineType, so
                        // the h/v/popping/rainbow cases below never match those values.
                        string arg1 = mapInfo[x_a, y_a].ele.eleInfo.eleType == "rainbow" ? mapInfo[x_b, y_b].ele.eleInfo.eleType : mapInfo[x_a, y_a].ele.eleInfo.eleType;

                        RemoveByDir rbd = new RemoveByDir(200);

                        // RemoveByDir(200) is taken to fill xys with (-1,-1) sentinels. The first
                        // free slot gets the rainbow's own cell, and each affected piece then goes
                        // in the next slot. More than 199 marked pieces would run past the list.
                        int idx = rbd.xys.IndexOf(new MapIndex(-1, -1));

                        rbd.xys[idx] = mapInfo[x_a, y_a].ele.eleInfo.eleType == "rainbow" ? new MapIndex(x_a, y_a) : new MapIndex(x_b, y_b);

                        foreach (var item in mapInfo)
                        {
                            var si = item.ele;
                            if (si == null)
                            {
                                continue;
                            }
                            if (si.isWillCombe)
                            {
                                continue;
                            }

                            if (!IsCanCombe(si))
                                continue;

                            switch (arg1)
                            {
                                case "h":
                                case "v":
                                case "popping":
                                case "rainbow":
                                    {
                                        si.isWillCombe = true;
                                        si.eleInfo.removeType = 4;
                                        rbd.xys[idx + 1] = new MapIndex(si.x, si.y);
                                        idx++;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }

                        PopManager.Instance.popList.Add(rbd);

                        // After this combo, isGreater5 is set only on the rainbow side(s),
                        // replacing the earlier values.
                        _isGreater5A = mapInfo[x_a, y_a].ele.eleInfo.eleType == "rainbow";
                        _isGreater5B = mapInfo[x_b, y_b].ele.eleInfo.eleType == "rainbow";
                    }
                    break;
                default:
                    Debug.Log("add soundIDx 2 0");
                    soundIdx = 2;
                    break;
            }
        }



        if (isMergeSound || isGetSpecSound || isMergeCross)
        {
            // With two or more rainbows and no rainbow-all effect, the merge sound is muted. The
            // empty block is the silent branch.
            if (!isaddRainbowAll && rainbowCount >= 2) { }
            else
            {
                SoundControl.Instance.PlaySound(
                    CSVDataInfo.Sound[soundIdx].soundFilName,
                    CSVDataInfo.Sound[soundIdx].soundVol);
            }
        }
        else
        {
            if (soundIdx != -2)
            {
                // Outside the merge cases, a sound plays only when the rainbow count is below 2,
                // or when it is the pop-all sound (27) during rainbow-all.
                if ((isaddRainbowAll && soundIdx == 27) || rainbowCount < 2)
                {
                    SoundControl.Instance.PlaySound(
                     CSVDataInfo.Sound[soundIdx].soundFilName,
                     CSVDataInfo.Sound[soundIdx].soundVol);
                }
            }
        }

        if (scaleBl > 0)
        {
            ShakeControl.Instance.CameraShake_(0.5f, scaleBl, 7, 100);
        }
        mapInfo[x_a, y_a].ele.eleInfo.isGreater5 = _isGreater5A;
        mapInfo[x_b, y_b].ele.eleInfo.isGreater5 = _isGreater5B;

        for (int i = 0; i < jiaohuanEff.Length; i++)
        {
            jiaohuanEff[i].SetActive(false);
        }
    }
#endif

    /// <summary>
    /// Classifies a pair of special types: 1 is line+line, 2 is line+popping, 3 is rainbow with
    /// line or popping, 4 is popping+popping, 5 is rainbow+rainbow, 6 is rainbow with normal or
    /// add5, and 7 is anything with paint. It returns 0 for no special pairing, -1 for a null piece
    /// and -2 for a color-changed piece.
    /// </summary>
    int GetCombineType(SelfInfo sia, SelfInfo sib)
    {
        if (sia == null || sib == null) return -1;
        if (sia.isChangedColor || sib.isChangedColor) return -2;

        string type_a = sia.eleInfo.eleType;
        string type_b = sib.eleInfo.eleType;

        if (type_a == "h" || type_a == "v")
        {
            if (type_b == "h" || type_b == "v") return 1;
            if (type_b == "popping") return 2;
            if (type_b == "rainbow") return 3;
            if (type_b == "paint") return 7;
        }
        else if (type_a == "popping")
        {
            if (type_b == "h" || type_b == "v") return 2;
            if (type_b == "popping") return 4;
            if (type_b == "rainbow") return 3;
            if (type_b == "paint") return 7;
        }
        else if (type_a == "rainbow")
        {
            if (type_b == "h" || type_b == "v" || type_b == "popping") return 3;
            if (type_b == "rainbow") return 5;
            if (type_b == "normal" || type_b == "add5") return 6;
            if (type_b == "paint") return 7;
        }
        else if (type_a == "normal" || type_a == "add5")
        {
            if (type_b == "rainbow") return 6;
            if (type_b == "paint") return 7;
        }
        else if (type_a == "paint")
        {
            if(type_b == "normal" || 
                type_b == "add5" || 
                type_b == "h" || 
                type_b == "v" || 
                type_b == "popping" || 
                type_b == "paint" ||
                type_b == "rainbow")
                return 7;
        }

        return 0;
    }

    /// <summary>
    /// Swaps the grid entries only and updates each piece's stored x,y. Moving the pieces on screen
    /// is left to the caller.
    /// </summary>
    void ExchangeEle(int x_a, int y_a, int x_b, int y_b)
    {
        var temp = mapInfo[x_a, y_a].ele;
        mapInfo[x_a, y_a].ele = mapInfo[x_b, y_b].ele;
        mapInfo[x_b, y_b].ele = temp;

        if (mapInfo[x_a, y_a].ele != null)
        {
            mapInfo[x_a, y_a].ele.ResetXY(x_a, y_a);
        }
        if (mapInfo[x_b, y_b].ele != null)
        {
            mapInfo[x_b, y_b].ele.ResetXY(x_b, y_b);
        }
    }

    void OnCompleteMoving(SelfInfo si)
    {
        StartCoroutine(DelayAutoCombine(si));
    }

    /// <summary>
    /// Runs after a piece lands. Drop pieces are removed. Untagged pieces and pieces tagged "g"
    /// never match, and h/v remove types pop after a delay. Anything else is checked for a match
    /// and combined, otherwise the board-settled check runs.
    /// </summary>
    IEnumerator DelayAutoCombine(SelfInfo si)
    {
        yield return new WaitForSeconds(0.15f);

        if (si.eleInfo.eleType == "drop")
        {
            RemoveDropEle(si);
            yield return null;
            ToWaitCheckIsAllEnd();
            yield break;
        }

        yield return null;

        if (si.eleInfo.tag == string.Empty
            || si.eleInfo.tag == "g")
        {
            ToWaitCheckIsAllEnd();
            yield break;
        }

        switch (si.removeType)
        {
            case 0:
                break;
            case 1:
            case 2:
                {
                    yield return new WaitForSeconds(0.5f);
                    StartCoroutine(RemovePopping(si));
                    yield break;
                }

        }

        yield return null;

        // The one-frame waits let other landing pieces claim this one first. A piece already
        // marked isWillCombe belongs to another combine and is skipped.
        if (si == null || si.isWillCombe)
        {
            yield break;
        }

        List<SelfInfo> tarList;
        IsCanCombination(si.x, si.y, si.eleInfo.tag, out tarList);

        if (tarList.Count > 0)
        {
            for (int i = 0; i < tarList.Count; i++)
            {
                if (tarList[i] != null)
                {
                    // Marking every member before the combine coroutine starts stops other landing
                    // pieces from counting them into a second match.
                    tarList[i].isWillCombe = true;
                }
            }

            yield return null;

            StartCoroutine(ToCombine(tarList, true));
            yield break;
        }
        else
        {
            ToWaitCheckIsAllEnd();
            yield break;
        }
    }

    /// <summary>
    /// 连击模式
    /// </summary>
    public LinkInfo linkInfo = new LinkInfo();

    /// <summary>
    /// Caps the score index at 5. For example, a count of 7 gives 5 and a count of 3 gives 3.
    /// </summary>
    int GetSocreIndex(int count)
    {
        return count < 5 ? count : 5;
    }

    /// <summary>
    /// The combo multiplier grows linearly from the second link. For example, linkCount 4 gives 3 ×
    /// comboGrowup, and linkCount 0 or 1 gives 0.
    /// </summary>
    float GetScoreP()
    {
        return CSVDataInfo.RemoveScores[0].comboGrowup * GetLinkCountLimit();
    }

    int GetLinkCountLimit()
    {
        return Mathf.Clamp(linkInfo.linkCount - 1, 0, int.MaxValue);
    }

}
