/*
 * Runs the end-of-level result panel. Init fills in the score, title and labels, wires up the
 * buttons and opens the panel. When the open animation finishes, raycasts are switched off and a
 * chain of coroutines plays the stars, then starts the box reveal and the map ranking together;
 * the box step switches raycasts back on. Each button closes the panel through CloseUi, which
 * shuts the ranking before its follow-up action runs. InitTheNextLevel works out separately which
 * level follows _level and registers it when the current one has progress.
 */
using Assets.Script;
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;

// 成功或者失败界面的逻辑

public class SuccessOrLoseManager : MonoBehaviour {

    /// <summary>
    /// Only the first instance to wake is stored here; a later instance does not replace it.
    /// </summary>
    public static SuccessOrLoseManager Instance;

    [SerializeField]
    private UiToolsForTabList _uiTools;

    /// <summary>
    /// Set only in Init, so the ranking, retry and InitTheNextLevel all rely on Init having run
    /// first.
    /// </summary>
    private string _level;

    public MapRankingManager RankingManager;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Both objects start hidden, so the first Init call passes its activeSelf check.
        _uiTools.MyGameObject.SetActive(false);
        _uiTools.transform.gameObject.SetActive(false);
    }

    public void Init(TaskInfo task)
    {
        // While the panel is visible, a second Init returns at once, so listeners and animations
        // are not set up twice.
        if (_uiTools.transform.gameObject.activeSelf)
        {
            return;
        }

        _level = GameManager.Instance.CurLevelStr;

        SetTheScoreNum(task);

        CommonTools.SetTheTextString(_uiTools.TipsNameText, CommonTools.GetTheTipsNameCurrentLevel(_level), 25);

        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(35), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(81), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CSVDataInfo.Language(82), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[3], CSVDataInfo.Language(87));

        // Play and Back lead to the same place, the map.
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, GoToMapMenu);
        CommonTools.SetTheButtonListener(_uiTools.RetryButton, RetryGameNow);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, GoToMapMenu);
        CommonTools.SetTheButtonListener(_uiTools.BackButton1, ReBackGameSuggestion);      

        // When either box row will be shown, the score number sits 40 units higher (-160 instead
        // of -200) to leave room below it.
        _uiTools.ImageForTextNums.transform.localPosition = (GameUiManager.Instance.isShowBoxStar || GameUiManager.Instance.isShowBoxDrop) ? new Vector3(0, -160, 0) : new Vector3(0, -200, 0);

        // Raycasts are off from the end of the open animation until ShowTheItemInTheBox finishes,
        // so the buttons cannot be pressed while the stars play.
        _uiTools.ShowTheUi(() =>
        {
            CommonTools.SetTheCanvasRaycastEnable(false);

            StartCoroutine(AfterShowTheUi(task));
        });
    }

    private void SetTheScoreNum(TaskInfo task)
    {
        _uiTools.ImageForTextNums.ShowText(task.Integeral.ToString());
        // The in-game score display is updated only when a GameUiManager exists.
        if (GameUiManager.Instance!=null)
        {
            GameUiManager.Instance.scoreTextInImages.ShowText(task.Integeral.ToString(), true);
        }
    
    }

    private IEnumerator AfterShowTheUi(TaskInfo task)
    {
        yield return new WaitForEndOfFrame();

        // The box reveal and the ranking start only in the callback that runs after the star
        // animation ends.
        StartCoroutine(RefreshStars(task.StarCount, () =>
        {
            StartCoroutine(ShowTheItemInTheBox());

            StartCoroutine(ShowRankList());

        }));

        yield return new WaitForEndOfFrame();
        
    }

    private IEnumerator ShowRankList()
    {
        yield return new WaitForEndOfFrame();

        // The ranking is optional; without a manager assigned, this coroutine just yields.
        if (RankingManager!=null)
        {
       
            StartCoroutine(RankingManager.ShowMapRanking(_level));
        }

        yield return null;
    }

    private void CloseTheRank()
    {
        if (RankingManager!=null)
        {
            RankingManager.CloseTheRankingLevel();
        }
    }

    private IEnumerator ShowTheItemInTheBox()
    {

        // The task's box info (the star box); the drop branch below reads the first drop box entry.
        var info = GameManager.Instance.taskInfo.BoxInfors;

        // Yields once before the box objects are shown.
        yield return new WaitForSeconds(0f);
        //set box and turent it to full score picpure
        _uiTools.OtherGameObject.SetActive((GameUiManager.Instance.isShowBoxStar || GameUiManager.Instance.isShowBoxDrop));
        //set the twinkle img parent gameobject disabled
        _uiTools.TaskImages[0].transform.parent.gameObject.SetActive(GameUiManager.Instance.isShowBoxStar);
        // Slot 0 belongs to the star box and slot 1 to the drop box, and each slot's parent is
        // shown only for its own flag.
        _uiTools.TaskImages[1].transform.parent.gameObject.SetActive(GameUiManager.Instance.isShowBoxDrop);

        if (GameUiManager.Instance.isShowBoxStar)
        {
            CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], CommonTools.GetImageForBox(info.BoxStars[0]));

            // The pickup particle plays for any other box id; the shake and the sprite swap run in
            // both cases.
            if (info.BoxStars[0] != "78")//- - b_no_box
            {
                StartCoroutine(CommonTools.PlayTheParticl(_uiTools.TaskImages[0].transform, "eff_baoxianghuoqu", 5));
            }

            // The 0.5 s shake ignores the time scale through SetUpdate(true). When it completes,
            // the box sprite is replaced by its content image, the grid cell size follows that
            // image, and the scale is tweened back to one.
            _uiTools.TaskImages[0].transform.DOShakeRotation(0.5f, new Vector3(35, 35, 35), 15, 25).SetUpdate(true).OnComplete(()=> 
            {
                CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], CommonTools.GetImageInBox(info, 0));

                CommonTools.SetTheGridCellSize(_uiTools.OtherGameObject.GetComponent<GridLayoutGroup>(), CommonTools.GetImageInBox(info, 0));
                DoTweenAnimationCtrl.ChangeScaleAndDoAction(_uiTools.TaskImages[0].transform, Vector3.one, 0.5f, null);

            });
        }
        if (GameUiManager.Instance.isShowBoxDrop)
        {
            // Only the first drop entry is shown.
            var drop = GameUiManager.Instance._boxDrop[0];
            
            CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[1], CommonTools.GetImageForBox(drop.BoxDrops[0]));

            if (drop.BoxDrops[0] != "78")//- - b_no_box
            {
                StartCoroutine(CommonTools.PlayTheParticl(_uiTools.TaskImages[1].transform, "eff_baoxianghuoqu", 5));
            }

            _uiTools.TaskImages[1].transform.DOShakeRotation(0.5f, new Vector3(35, 35, 35), 15, 25).SetUpdate(true).OnComplete(()=> 
            {
                CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[1], CommonTools.GetImageInBox(drop, 1));
                CommonTools.SetTheGridCellSize(_uiTools.OtherGameObject.GetComponent<GridLayoutGroup>(), CommonTools.GetImageInBox(drop, 1));
                DoTweenAnimationCtrl.ChangeScaleAndDoAction(_uiTools.TaskImages[1].transform, Vector3.one, 0.5f, null);

            });
      
        }
        // Raycasts come back after 0.1 s, which is before the 0.5 s shakes have finished.
        yield return new WaitForSeconds(100 * 0.001f);
        CommonTools.SetTheCanvasRaycastEnable(true);

    }

    /// <summary>
    /// 返回地图界面的按钮操作
    /// </summary>
    public void GoToMapMenu()
    {
        CommonTools.HumanSound("s_moon_025");
        CloseUi(CommonTools.BackTheMap);

    }

    public void RetryGameNow()
    {
        CommonTools.HumanSound("s_moon_024");
        CloseUi(() => CommonTools.ShowTheReadyUi(_level, null) );

    }

    /// <summary>
    /// The given action runs only after the panel's close animation and the ranking close; passing
    /// null just closes the panel.
    /// </summary>
    private void CloseUi(UnityEngine.Events.UnityAction action)
    {
        _uiTools.CloseTheUi(() => 
        {
            CloseTheRank();
            if (action!=null)
            {
                action();
            }
        });
    }

    public void ReBackGameSuggestion()
    {
        // For now this only writes a log line.
        Debug.Log("_________________反馈 ");
    }

    IEnumerator RefreshStars(int starNum, UnityEngine.Events.UnityAction action)
    {
        yield return null;
        // An effect already under the score image's parent is reused; otherwise one is created
        // from the prefab.
        Transform trans = _uiTools.ImageForTextNums.transform.parent;

        SuccessStarsAnimationManager effectStar = trans.GetComponentInChildren<SuccessStarsAnimationManager>();
        if (effectStar==null)
        {
            Transform pref = ResourceManager.CreateAndSetTheUi(null, "EffAnimation_StarForSuccessUi");
            effectStar = Instantiate(pref).GetComponentInChildren<SuccessStarsAnimationManager>();
        }

        // The effect is moved under the second star image each time, at that image's position and
        // unit scale.
        effectStar.transform.SetParent(_uiTools.StarImages[1].transform);

        effectStar.transform.position = _uiTools.StarImages[1].transform.position;
        effectStar.transform.localScale = Vector3.one;
        effectStar.gameObject.SetActive(true);
        StartCoroutine(effectStar.PlayGetStars(starNum, () =>
        {
            if (action != null)
            {
                action();
            }

        }));

    }

    /// <summary>
    /// Works on the parsed x and y of _level. For example, with (3,2) the candidate is "3_3" if
    /// LvlInfo has that x, otherwise "4".
    /// </summary>
    public IEnumerator InitTheNextLevel()
    {
        string nextLevel = string.Empty;
        Vector3 myLevel = CommonTools.GetTheLevel(_level);
        string curLevel = myLevel.x + "_" + (myLevel.y + 1);
        nextLevel = CSVDataInfo.LvlInfo.Any(l => l.x == curLevel) ? curLevel : (myLevel.x + 1) + "";
        // Any candidate whose parsed y is above zero is replaced by x+1.
        if (CommonTools.GetTheLevel(nextLevel).y > 0)
        {
            nextLevel = (myLevel.x + 1) + "";
        }
        // The new level is added only when the current level has info and the next has none, so
        // calling this again adds nothing.
        if (CommonTools.GetTheInfoOfLevel(_level) > 0 && CommonTools.GetTheInfoOfLevel(nextLevel) == 0)
        {
            CommonTools.SetThePrepareLastLevel(nextLevel);
            CommonTools.AddLevelInfoToList(nextLevel, 0, 0, 1);
        }
        yield return null;
    }
}
