/*
 * Shows a level's score, target and remaining limit, and handles how the level ends. Start sets
 * the static instance and waits one frame. It then subscribes handlers to the events on
 * GameManager.Instance.taskInfo and fills the first texts, so nothing here reacts to those events
 * before that frame has passed. During play, OnRefreshLimit and MoveOneStep count how much of the
 * limit and how many moves were used. When 5 or fewer remain, the counter pulses in red. When the
 * game ends, OnEndGame either records the win (progress, next level, box rewards, statistics, then
 * the success UI) or moves to the continue UI or the leader flow. The instance also offers helpers
 * that play the cat or role animation and timed effect texts.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Venus;
using DG.Tweening;
using UnityEngine.UI;

public class SettlementInfo : MonoBehaviour 
{
    public Text limitNum;
    public Text score;
    public Text targetScore;
    public Text target;
    public Text reslut;
    [SerializeField]
    private Text _timeOfStepNameText;    //the name of the text，"time" or "step"
    /// <summary>
    /// Assigned at the start of Start, so it stays null until the first instance's Start runs.
    /// </summary>
    public static SettlementInfo instance;
    /// <summary>
    /// Counter colour read in Start; it is tweened back to this colour whenever the limit rises
    /// above 5.
    /// </summary>
    private Color _theTimeAndStepColor;
    /// <summary>
    /// Counts limit decreases after the first refresh, plus one more on a win, and is sent to
    /// statistics in OnEndGame.
    /// </summary>
    public int useNum = 0;
    /// <summary>
    /// Last limit value seen; 0 means no value has been recorded yet, so the next refresh only
    /// records it.
    /// </summary>
    private int limitNumTemp;
    private int moveSteps = 0;
    /// <summary>
    /// True while the counter is red and pulsing; ChangeTheTextState keeps looping only while this
    /// is set.
    /// </summary>
    private bool _isChange = false;

    private string _level;
    private RoleBase rbLuna;
    private AnimatorBase arB;

    IEnumerator Start()
    {
        instance = this;
        // The one-frame wait delays every subscription below, so events raised during the first
        // frame are not received.
        yield return null;
        GameManager.Instance.taskInfo.OnRefreshTask.AddListener(OnRefreshTask);
        GameManager.Instance.taskInfo.OnRefreshIntegeral.AddListener(OnRefreshIntegeral);
        GameManager.Instance.taskInfo.OnRefreshLimit.AddListener(OnRefreshLimit);
        GameManager.Instance.taskInfo.OnCompleteTask.AddListener(OnCompleteTask);
        GameManager.Instance.taskInfo.OnLimitState.AddListener(OnLimitState);
        GameManager.Instance.taskInfo.OnEndGame.AddListener(OnEndGame);
        CommonTools.SetTheTextString(targetScore, GameManager.Instance.taskInfo.targetIntegrals[0]);
        // The label text depends on limitType: 1 picks one language entry and any other value
        // picks the other.
        CommonTools.SetTheTextString(_timeOfStepNameText, CSVDataInfo.Language(GameManager.Instance.taskInfo.limitType == 1 ? 46 : 45));
        CommonTools.SetTheTextString(limitNum, GameManager.Instance.taskInfo.limitNum);
        GameUiManager.Instance.ShowTheScore(0);
        CommonTools.SetTheTextString(target, "目标：");
        _theTimeAndStepColor = limitNum.color;
        GameManager.Instance.taskInfo.OnMoveOneStepEvent.AddListener(MoveOneStep);
    }

    private void OnRefreshLimit(int num)
    {
        limitNum.text = "" + num;
        // Example: the limit going from 6 to 5 turns the counter red and starts the pulse; 5 to 4
        // does nothing new because _isChange is already set; 0 matches neither branch and stays
        // red; any value above 5 restores the colour and scale.
        if (!_isChange && num <= 5 && num > 0)
        {
            _isChange = true;
            limitNum.ChangeColor(Color.red, 0.5f);
            ChangeTheTextState();
        }
        else if (num > 5)
        {
            _isChange = false;
            limitNum.ChangeColor(_theTimeAndStepColor, 0.5f);
            limitNum.transform.ChangeScale(Vector3.one, 0.5f);
        }
        // Example: a first refresh of 20 only stores 20; later refreshes of 19 and 18 bring useNum
        // to 2. A repeated value or a completed task does not count, and after a refresh to 0 the
        // next change is treated as a first value again.
        if(limitNumTemp != num && GameManager.Instance.taskInfo.Ts != TaskState.COMPLETE)
        {
            //if num is 0,the game is over,otherwise ,to add the num to useNum means the player use the limit
            //the first refresh is to init the limit
            if(limitNumTemp != 0)
            {
                useNum++;
            }
            limitNumTemp = num;
        }
    }

    private void MoveOneStep(TaskInfo ti)
    {
        // Counted per move event; reported in OnEndGame unless limitType is 0.
        moveSteps++;
    }


    /// <summary>
    /// change the text state between the large and the origin
    /// </summary>
    private void ChangeTheTextState()
    {
        if (!_isChange)
        {
            return;
        }
        // Flips the scale between 1 and 1.3 with a 0.3 s tween, and the completion callback calls
        // this method again, so the pulse runs until _isChange becomes false.
        float scale = limitNum.transform.localScale.x == 1 ? 1.3f : 1f;
        limitNum.transform.ChangeScale(Vector3.one * scale, 0.3f, () => ChangeTheTextState());
    }

    private void OnRefreshTask(TaskKeyValuePair tkvp)
    {
    }

    private void OnRefreshIntegeral(int integeral)
    {
        // The coroutine spreads the score text, the score display and the star refresh over three
        // separate frames.
        StartCoroutine(ShowInteInfo(integeral));
    }

    private IEnumerator ShowInteInfo(int integeral)
    {
        yield return null;
        CommonTools.SetTheTextString(score, integeral, 30);
        yield return null;
        GameUiManager.Instance.ShowTheScore(integeral);
        yield return null;
        GameUiManager.Instance.ShowTheStars();
    }

    private void OnCompleteTask(TaskInfo info)
    {
        // Touch input is turned off as soon as the task reports completion.
        CommonTools.SetEasyTouchEnable(false);
    }

    private void OnLimitState(int state)
    {
    }

    /// <summary>
    /// show result in the screen,wait the information from success or lose manager
    /// </summary>
    private void OnEndGame(TaskInfo info)
    {
        // Both win and loss first add the data, set the commit type and disable touch.
        GameManager.Instance.AddData();
        PlayerDataUtil.SetTempCommitType(DatTypeNeed.DataTypeItemOther);//地图等级信息
        CommonTools.SetEasyTouchEnable(false);
        if (info.Ts == TaskState.COMPLETE)
        {
            _level = GameManager.Instance.CurLevelStr;
            // Stores the finished level's x, stars and score before the next level is computed
            // from _level.
            CommonTools.AddLevelInfoToList(info.LevelInfo.x,info.StarCount,info.Integeral,1,false);
            // An event level's next level is opened on its event map (RoleIconInMapManagerForTheActive).
            if (!ActiveLevelTools.IsTheLevelActive(_level)) StartCoroutine(InitTheNextLevel());
            StartCoroutine(GetNewRoleNow());
            BoxInformation infor = GameManager.Instance.taskInfo.BoxInfors;
            // The star box is shown only if the level has one, it was not already taken, and
            // StarCount is greater than IndexOfBoxStar; for example, an index of 1 needs 2 or 3
            // stars.
            GameUiManager.Instance.isShowBoxStar = infor.IsBoxStar && !infor.IsBoxStarHadGotten && info.StarCount > infor.IndexOfBoxStar;
            // Only the first drop box is checked; the Count test keeps an empty list from being
            // indexed.
            GameUiManager.Instance.isShowBoxDrop = GameUiManager.Instance._boxDrop.Count > 0 &&
                GameUiManager.Instance._boxDrop[0].IsBoxDrop &&!GameUiManager.Instance._boxDrop[0].IsBoxDropHadGotten ;
            // Must come after both flags are set, because ShowTheItemInTheBox reads them.
            StartCoroutine(ShowTheItemInTheBox(infor));
            DataEyeStatistics.FinishLevel(_level);
            CommonTools.AddTheCollectionInNum("EnegryInformationKey_", 1);
            // A three-star win on a level whose x is above 20 goes through the share UI first, and
            // the success UI opens from its callback.
            if (info.StarCount == 3 && CommonTools.GetTheLevel(_level).x > 20)
            {
                ShowShareUiManager.Instance.Init(info, () =>
                {
                    ShowTheSuccessUi(info);
                });
            }
            else
            {
                ShowTheSuccessUi(info);
            }
            // After this increment, limitType 0 reports only useNum, limitType 1 reports only
            // moveSteps, and any other type reports both, along with the score.
            useNum++;
            //to show the use number that the player had use for the limit 
            DataEyeStatistics.FinishLevelUserData(_level,
                GameManager.Instance.taskInfo.limitType == 0 ? "" : moveSteps + "",
                GameManager.Instance.taskInfo.limitType == 1 ? "" : useNum + "",
                GameManager.Instance.taskInfo.Integeral + "");
        }
        else
        {
            // Loss path: the continue UI is built into an action so that only the non-leader
            // branch runs it.
            UnityAction nextStateAciton = () =>
            {
                StartCoroutine(ShowTheCOntinueUi(info));
            };
            // When the leader purchase check is true, control goes to LeaderPlayer and the
            // continue UI is not opened here.
            if (LeaderPlayer.instance.IsLeaderBuy())
            {
                LeaderPlayer.instance.Lead(false);
            }
            else
            {
                nextStateAciton();
                SoundControl.Instance.SetLVLMusicState(true);
            }
        }
    }

    private static IEnumerator ShowTheCOntinueUi(TaskInfo info)
    {
        // The continue UI appears half a second after the loss.
        yield return new WaitForSeconds(0.5f);
        // Reuses the existing singleton, or else creates it from the named prefab under the
        // canvas; either way Init receives the same info.
        if (ContinueGameUiManager.Instance == null)
        {
            ContinueGameUiManager menuManager = ResourceManager.CreateAndSetTheUi<ContinueGameUiManager>(CommonTools.GetTheCanvas().transform, "BeforeLoseUIManagerGameObject", 18);
            menuManager.Init(info);
        }
        else
        {
            ContinueGameUiManager.Instance.Init(info);
        }
    }

    private static void ShowTheSuccessUi(TaskInfo info)
    {
        // Same reuse-or-create pattern as the continue UI, using the success prefab.
        if (SuccessOrLoseManager.Instance == null)
        {
            SuccessOrLoseManager menuManager = ResourceManager.CreateAndSetTheUi<SuccessOrLoseManager>(CommonTools.GetTheCanvas().transform, "SuccessUIManagerGameObject", 20);
            menuManager.Init(info);
        }
        else
        {
            SuccessOrLoseManager.Instance.Init(info);
        }
    }

    /// <summary>
    /// init the next level
    /// </summary>
    /// <returns></returns>
    public IEnumerator InitTheNextLevel()
    {
        string nextLevel = string.Empty;
        Vector3 myLevel = CommonTools.GetTheLevel(_level);
        string curLevel = myLevel.x + "_" + (myLevel.y + 1); 
        // Example: if GetTheLevel gives x 3 and y 0, the candidate is "3_1"; it is used only if
        // LvlInfo has an entry with that x, and otherwise the next level is "4".
        nextLevel = CSVDataInfo.LvlInfo.Any(l => l.x == curLevel) ? curLevel : (myLevel.x + 1) + "";
        // Whenever the chosen name parses with a y above 0, it is replaced by the next main level,
        // x + 1.
        if(CommonTools.GetTheLevel(nextLevel).y > 0)
        {
            nextLevel = (myLevel.x + 1) + "";
        }
        //if the next level over and the next can play
        if (CommonTools.GetTheInfoOfLevel(_level, 0) > 0 && CommonTools.GetTheInfoOfLevel(nextLevel, 0) == 0)
        {
            //set the next level index
            CommonTools.SetThePrepareLastLevel(nextLevel);
            // Only runs when the current level's entry 0 is above zero and the next level's entry
            // 0 is zero; otherwise nothing is opened.
            CommonTools.AddLevelInfoToList(nextLevel, 0, 0, 1, false);
        }
        yield return null;
    }

    private IEnumerator GetNewRoleNow()
    {
        //判断是否可以获得角色
        RoleNamesInfo canuse = CommonTools.CanUseOtherRole(_level);
        // Stops when no role is tied to this level, or when that role's level is already above 0.
        if (canuse == null)
        {
            yield break;
        }
        string key = CommonTools.GetKeyForFirstGetRole(canuse.name);
        //是否已获得
        if (CommonTools.GetRoleInfoOfHad(canuse.index).lvl > 0)
        {
            yield break;
        }
        //更新当前角色可见性
        CommonTools.SetAllRoleInformationHadGotten(GameManager.Instance.roleInfo, 0);
        //是否提示过
        if (DataEncryption.Get(key, 0) == 2)
        {
            yield break;
        }
        // The key becomes 1 unless it already holds 2.
        DataEncryption.Set(key, 1);
    }

    private IEnumerator ShowTheItemInTheBox(BoxInformation boxInfor)
    {
        if (GameUiManager.Instance.isShowBoxStar)
        {
            CommonTools.SetTheInformationOfThingsInBox(boxInfor, 0);
        }
        if(GameUiManager.Instance.isShowBoxDrop)
        {
            // When both boxes apply, the star box is processed first with slot 0, then boxInfor is
            // replaced by the first drop box for slot 1.
            boxInfor = GameUiManager.Instance._boxDrop[0];
            CommonTools.SetTheInformationOfThingsInBox(boxInfor, 1);
        }
        if (GameUiManager.Instance.isShowBoxStar || GameUiManager.Instance.isShowBoxDrop)
        {
            PlayerDataUtil.SetTempCommitType(DatTypeNeed.DataTypeItem);
        }
        // The commit always runs: with the item type if either box was shown, otherwise with the
        // type set in OnEndGame.
        PlayerDataUtil.TempToDataCommitType();
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// 总monster剩余0时月亮出现
    /// </summary>
    /// <param name="type"></param>
    public void ShowLunaAnim(int type)
    {

        // Type 0 spawns the cat once and reuses it. DOKill stops any running tween, so each call
        // restarts a linear 2-second move from x -5 to x 5, after which the cat is hidden.
        if (type == 0)
        {
            if (arB == null)
            {
                arB = ResourceManager.Instance.pool.Spawn(ResourceManager.Instance.Load<Transform>("Prefabs/Boss/Mao")).GetComponent<AnimatorBase>();
            }
            arB.ar.Reset();
            arB.Play(HeroState.Tiao);
            arB.gameObject.SetActive(true);
            arB.transform.DOKill();
            arB.transform.position = new Vector3(-5, -7.5f, -2f);
            arB.transform.DOMove(new Vector3(5, -7.5f, -2f), 2f).OnComplete(() =>
            {
                arB.gameObject.SetActive(false);
            }).SetEase(Ease.Linear);
        }
        else
        {
            // Any other type spawns the role once at (0, -3, 0) and plays it after 0.5 s through
            // ToShow; later calls replay it at once and re-enable it.
            if (rbLuna == null)
            {
                rbLuna = ResourceManager.Instance.pool.Spawn(ResourceManager.Instance.Load<Transform>("Prefabs/Role/03_SailorMercury")).GetComponent<RoleBase>();
                rbLuna.transform.DOKill();
                rbLuna.transform.position = new Vector3(0f, -3f, 0f);
                Invoke("ToShow", 0.5f);
            }
            else
            {
                rbLuna.PlayAnimtion(0, false);
                rbLuna.enabled = true;
            }
        }
    }

    void ToShow()
    {
        rbLuna.PlayAnimtion(0, false);
        // Added only on the first spawn, because ToShow is invoked only then; it disables the role
        // when its motion completes.
        rbLuna.OnCompleteMotionEvent.AddListener((roleName) =>
        {
            rbLuna.enabled = false;
        });
    }

    /// <summary>
    /// 播放几个文字效果
    /// </summary>
    /// <param name="type"></param>
    /// <param name="action"></param>
    public void ShowTsText(int type, UnityAction action,float delayTime = 0)
    {
        // Types 1 to 6 each pick an effect, and all but 1 also play a voice. Types 2 and 5 add 2
        // and 3 seconds to the wait before the effect is destroyed.
        UnityAction ac = () =>
        {
            Transform tr = null;
            float timeTemp = 0;
            switch (type)
            {
                case 1:
                    tr = ResourceManager.Instance.GetEffect("jiesuan1");
                    break;
                case 2:
                    tr = ResourceManager.Instance.GetEffect("jiesuan2");
                    timeTemp = 2;
                    CommonTools.HumanSound("s_moon_021");
                    break;
                case 3:
                    tr = ResourceManager.Instance.GetEffect("eff_good");
                    CommonTools.HumanSound("s_moon_012");
                    break;
                case 4:
                    tr = ResourceManager.Instance.GetEffect("eff_fantastic");
                    CommonTools.HumanSound("s_moon_013");
                    break;
                case 5:
                    timeTemp = 3;
                    tr = ResourceManager.Instance.GetEffect("eff_amazing");
                    CommonTools.HumanSound("s_moon_014");
                    break;
                case 6:
                    tr = ResourceManager.Instance.GetEffect("eff_miracle");
                    CommonTools.HumanSound("s_moon_015");
                    break;
            }
            // The effect is placed at the world origin before the timed removal starts.
            tr.position = Vector3.zero;
            StartCoroutine(Play(tr.gameObject, action, timeTemp));
        };
        // A delay of exactly 0 runs the effect at once; any other value schedules it on a timer
        // named "DelayToShowText".
        if(delayTime == 0)
        {
            ac();
        }
        else
        {
            Timer.createTimer("DelayToShowText").startTiming(delayTime, ac);
        }
    }

    private IEnumerator Play(GameObject game,UnityAction action,float time = 0)
    {
        var ani = game.GetComponentInChildren<Animator>();
        // The wait is the length of the first child Animator's current state plus the extra time;
        // for example, a 1.5 s clip with type 5 waits 4.5 s. The effect is then destroyed before
        // the callback runs.
        yield return new WaitForSeconds(ani.GetCurrentAnimatorStateInfo(0).length + time);
        Destroy(game);
        if (action != null)
        {
            action();
        }
    }

    private void HideLunaCat()
    {
        arB.gameObject.SetActive(false);
    }
}
