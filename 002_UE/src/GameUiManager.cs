/*
 * Drives the in-level HUD. Awake builds three star images and the digit slots for the score, hides
 * the overlays, and binds the pause and tips buttons. Start waits one frame, then subscribes to
 * GameManager.Instance.taskInfo's task and limit events and draws the starting limit, task items
 * and stars. After that, game code calls the public methods to update the score and stars, the
 * skill energy flight, dropped boxes, the opening task tips and pause. _boxDrop keeps each
 * distinct dropped box for the settlement screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 关卡里的界面(HUD)：步数/时间、分数、星星、任务目标的剩余数量、技能按钮、掉落的宝箱和暂停按钮。
/// 通过 GameManager.Instance.taskInfo 的事件刷新，分数和星星由 SettlementInfo 调用刷新。
/// </summary>
public class GameUiManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake and cleared only by that instance on destroy.
    /// </summary>
    public static GameUiManager Instance;

    #region 界面上的物体
    [SerializeField] private Button _stopButton;            //暂停
    [SerializeField] private Text _limitText;               //剩余的步数或时间
    [SerializeField] private Image _scoreBarImage;          //分数条
    [SerializeField] private Transform _starTransform;      //星星栏
    [SerializeField] private Transform _taskTransform;      //任务目标栏
    [SerializeField] private Image _skillButtonImage;       //技能按钮
    [SerializeField] private Image _skillFillImage;         //技能能量
    [SerializeField] private Image _skillFlyImage;          //技能满了飞到元素上的光
    [SerializeField] private Image _boxImage;               //掉落的宝箱
    [SerializeField] private GameObject _taskTipsGameObject; //开局的任务提示
    [SerializeField] private Text _taskTipsNameText;
    [SerializeField] private Text _taskTipsText;
    [SerializeField] private Button _taskTipsButton;

    /// <summary>
    /// 图片数字显示的分数
    /// </summary>
    public TextInImages scoreTextInImages;
    #endregion

    #region 结算用的宝箱信息
    /// <summary>
    /// 是否显示星星宝箱(结算时由 SettlementInfo 设置)
    /// </summary>
    public bool isShowBoxStar;

    /// <summary>
    /// 是否显示掉落宝箱(结算时由 SettlementInfo 设置)
    /// </summary>
    public bool isShowBoxDrop;

    /// <summary>
    /// 本关里收集到的掉落宝箱
    /// </summary>
    public List<BoxInformation> _boxDrop = new List<BoxInformation>();
    #endregion

    /// <summary>
    /// 技能按钮的位置，能量飞向这里
    /// </summary>
    public Vector3 skillButtonPos
    {
        get { return _skillButtonImage.transform.position; }
    }

    /// <summary>
    /// 任务目标栏的位置
    /// </summary>
    public Vector3 TaskPos
    {
        get { return _taskTransform.position; }
    }

    /// <summary>
    /// 星星栏的位置
    /// </summary>
    public Vector3 StarPos
    {
        get { return _starTransform.position; }
    }

    private const int StarCount = 3;
    private readonly Image[] _starImages = new Image[StarCount];
    /// <summary>
    /// Remembers which stars were lit on the previous ShowTheStars call, so only newly lit stars
    /// animate.
    /// </summary>
    private readonly bool[] _starShowed = new bool[StarCount];
    /// <summary>
    /// Keyed by the task key from taskInfo.taskDic, which lets OnRefreshTask and
    /// TasakVector3ForElement find an item.
    /// </summary>
    private readonly Dictionary<string, TargetImageItemMangers> _taskItems = new Dictionary<string, TargetImageItemMangers>();
    private TaskInfo _taskInfo;
    private UnityAction _taskTipsAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // 面板上的星星和分数数字
        for (int i = 0; i < StarCount; i++)
        {
            // Stars are plain Image objects parented with local values kept; this code sets no
            // sprite on them.
            var star = new GameObject("Star" + i);
            star.transform.SetParent(_starTransform, false);
            _starImages[i] = star.AddComponent<Image>();
            star.SetActive(false);
        }
        // Digit slots are built only when none are assigned. The count is the length of
        // int.MaxValue as text, which is 10 ("2147483647").
        if (scoreTextInImages.TranCh == null || scoreTextInImages.TranCh.Length == 0)
        {
            // 分数是 int，位数最多和 int.MaxValue 一样
            scoreTextInImages.MaxLongLength = int.MaxValue.ToString().Length;
            scoreTextInImages.TranCh = new Transform[scoreTextInImages.MaxLongLength];
            for (int i = 0; i < scoreTextInImages.MaxLongLength; i++)
            {
                var num = new GameObject("Num" + i);
                num.transform.SetParent(scoreTextInImages.transform, false);
                num.AddComponent<Image>();
                scoreTextInImages.TranCh[i] = num.transform;
            }
        }
        // The skill energy bar starts empty.
        _skillFillImage.fillAmount = 0;
        _skillFlyImage.gameObject.SetActive(false);
        _boxImage.gameObject.SetActive(false);
        _taskTipsGameObject.SetActive(false);
        CommonTools.SetTheButtonListener(_stopButton, ShowTheStopGameObject);
        CommonTools.SetTheButtonListener(_taskTipsButton, CloseTheTaskTips);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    [UsedImplicitly]
    private IEnumerator Start()
    {
        // 和 SettlementInfo 一样等一帧，关卡的任务信息准备好以后再监听
        yield return null;
        // Read only after the one-frame wait; every later refresh uses this cached reference.
        _taskInfo = GameManager.Instance.taskInfo;
        _taskInfo.OnRefreshTask.AddListener(OnRefreshTask);
        _taskInfo.OnRefreshLimit.AddListener(OnRefreshLimit);
        // The current limit is drawn at once rather than waiting for the first limit event.
        OnRefreshLimit(_taskInfo.limitNum);
        InitTheTaskItems();
        ShowTheStars();
    }

    #region 任务目标
    private void InitTheTaskItems()
    {
        // Items are keyed by task.key, so two tasks with the same key leave only the later item in
        // the map.
        _taskItems.Clear();
        foreach (var task in _taskInfo.taskDic.Values)
        {
            var item = ResourceManager.CreateAndSetTheUi<TargetImageItemMangers>(_taskTransform, "TargetImageItem");
            item.gameObject.SetActive(true);
            item.Init(task.eleInfo.resName, task.taskCount);
            _taskItems[task.key] = item;
        }
    }

    private void OnRefreshTask(TaskKeyValuePair task)
    {
        TargetImageItemMangers item;
        // A refresh for a key with no item is ignored.
        if (!_taskItems.TryGetValue(task.key, out item))
        {
            return;
        }
        item.Init(task.eleInfo.resName, task.taskCount);
        // A finished target is set up twice: first with its count, for example 0, then a second
        // time with its finished look.
        if (task.taskCount <= 0)
        {
            // 完成的目标亮起来
            item.Init(task.eleInfo.resName, true, false);
        }
    }

    /// <summary>
    /// 元素飞向的任务图标位置，没有这个目标时飞向任务栏
    /// </summary>
    public Vector3 TasakVector3ForElement(string resName)
    {
        // Linear search for the first task item whose element resName matches; if none matches,
        // the whole task bar position is returned.
        foreach (var pair in _taskItems)
        {
            TaskKeyValuePair task;
            if (_taskInfo.taskDic.TryGetValue(pair.Key, out task) && task.eleInfo.resName == resName)
            {
                return pair.Value.targetImage.transform.position;
            }
        }
        return TaskPos;
    }
    #endregion

    private void OnRefreshLimit(int num)
    {
        CommonTools.SetTheTextString(_limitText, num);
    }

    #region 分数和星星
    public void ShowTheScore(int score)
    {
        // Each call starts a new digit coroutine.
        StartCoroutine(scoreTextInImages.SetTheText(score));
        var targets = GameManager.Instance.taskInfo.targetIntegrals;
        // The last target is the full bar; for example, a score of 1500 with a last target of 3000
        // fills it to 0.5, and a target of 0 or less leaves it empty. The target list must not be
        // empty.
        int max = targets[targets.Count - 1];
        _scoreBarImage.fillAmount = max > 0 ? Mathf.Clamp01((float)score / max) : 0;
    }

    /// <summary>
    /// 按当前分数点亮星星，新点亮的星星跳一下
    /// </summary>
    public void ShowTheStars()
    {
        var taskInfo = GameManager.Instance.taskInfo;
        // At most three stars, and fewer when there are fewer targets.
        for (int i = 0; i < StarCount && i < taskInfo.targetIntegrals.Count; i++)
        {
            bool isGet = taskInfo.Integeral >= taskInfo.targetIntegrals[i];
            _starImages[i].gameObject.SetActive(isGet);
            // Only an unlit-to-lit change animates. A star that goes dark again resets its flag,
            // so it can animate again later.
            if (isGet && !_starShowed[i])
            {
                // The star pops in at 1.5x scale and shrinks to 1 over 0.3 s.
                _starImages[i].transform.localScale = Vector3.one * 1.5f;
                DoTweenAnimationCtrl.ChangeScaleAndDoAction(_starImages[i].transform, Vector3.one, 0.3f, null);
            }
            _starShowed[i] = isGet;
        }
    }
    #endregion

    #region 技能按钮
    /// <summary>
    /// 刷新技能能量；能量满时(isFull)光从按钮飞到元素 pos 上，到了以后执行回调
    /// </summary>
    public void SetTheSkillButton(float p, Vector3 pos, [CanBeNull] UnityAction action, bool isFull)
    {
        // Energy is clamped to 0..1; for example, 1.2 fills the bar fully.
        _skillFillImage.fillAmount = Mathf.Clamp01(p);
        if (!isFull)
        {
            // Below full, the callback runs at once with no flight.
            if (action != null) action();
            return;
        }
        Transform fly = _skillFlyImage.transform;
        // Killing the running tween without completing it restarts the flight from the button; the
        // earlier flight's OnComplete callback does not run.
        fly.DOKill();
        fly.gameObject.SetActive(true);
        fly.position = skillButtonPos;
        // The target is shifted one unit along negative z.
        fly.DOMove(pos + Vector3.back, 0.5f).OnComplete(() =>
        {
            fly.gameObject.SetActive(false);
            if (action != null) action();
        });
    }
    #endregion

    #region 宝箱
    /// <summary>
    /// 收集到一个掉落宝箱
    /// </summary>
    public void GetTheDropBox(string boxInfo)
    {
        if (string.IsNullOrEmpty(boxInfo))
        {
            return;
        }
        // Boxes are compared by their BoxDrop string; a repeat is not added again, but the icon is
        // still shown.
        if (!_boxDrop.Exists(b => b.BoxDrop == boxInfo))
        {
            _boxDrop.Add(new BoxInformation(GameManager.Instance.CurLevelStr, boxInfo));
        }
        _boxImage.gameObject.SetActive(true);
        // The icon always comes from the first entry of the first collected box, not from the box
        // just added.
        CommonTools.SetTheSpriteOfImage(_boxImage, CommonTools.GetImageForBox(_boxDrop[0].BoxDrops[0]));
    }

    /// <summary>
    /// 宝箱的图片飞到宝箱栏，到了以后删掉
    /// </summary>
    public void FlyBox(Transform box)
    {
        box.DOMove(_boxImage.transform.position, 0.6f).OnComplete(() =>
        {
            // The flying object is destroyed when it arrives, then the box icon bounces from 1.3x
            // back to 1 over 0.2 s.
            Destroy(box.gameObject);
            _boxImage.transform.localScale = Vector3.one * 1.3f;
            DoTweenAnimationCtrl.ChangeScaleAndDoAction(_boxImage.transform, Vector3.one, 0.2f, null);
        });
    }
    #endregion

    #region 开局的任务提示
    /// <summary>
    /// 开局显示本关的目标，2秒后(或点一下)收起，然后执行回调
    /// </summary>
    public void ShowTheTaskTipsGameObject([CanBeNull] UnityAction action)
    {
        var taskInfo = GameManager.Instance.taskInfo;
        _taskTipsAction = action;
        CommonTools.SetTheTextString(_taskTipsNameText, CommonTools.GetTheTipsNameCurrentLevel(GameManager.Instance.CurLevelStr), 25);
        // Shows the first entry of targetIntegrals next to a language-table label.
        CommonTools.SetTheTextString(_taskTipsText, CSVDataInfo.Language(47) + "： " + taskInfo.targetIntegrals[0]);
        _taskTipsGameObject.SetActive(true);
        // The timer closes the tips after 2 s unless a tap on the tips button closes them first.
        StartCoroutine(WaitAndCloseTheTaskTips());
    }

    private IEnumerator WaitAndCloseTheTaskTips()
    {
        yield return new WaitForSeconds(2f);
        CloseTheTaskTips();
    }

    private void CloseTheTaskTips()
    {
        // Whichever of the tap and the timer comes second finds the tips already hidden and does
        // nothing, so the callback runs once.
        if (!_taskTipsGameObject.activeSelf)
        {
            return;
        }
        _taskTipsGameObject.SetActive(false);
        // Cleared before the call, so a new ShowTheTaskTipsGameObject made inside the callback
        // keeps its own action.
        var action = _taskTipsAction;
        _taskTipsAction = null;
        if (action != null)
        {
            action();
        }
    }
    #endregion

    #region 暂停
    /// <summary>
    /// 打开暂停界面(暂停按钮、返回键)
    /// </summary>
    public void ShowTheStopGameObject()
    {
        // 界面动画中或者关卡已经结束时不能暂停
        if (CommonTools.DoesInTheUiShowAnimation || GameManager.Instance.taskInfo.IsOver())
        {
            return;
        }
        // Reuses an existing pause panel if there is one; otherwise a new one is created under the
        // canvas.
        if (StopGameUiManager.Instance == null)
        {
            var stopUi = ResourceManager.CreateAndSetTheUi<StopGameUiManager>(CommonTools.GetTheCanvas().transform, "StopGameUIManagerGameObject");
            stopUi.gameObject.SetActive(true);
            stopUi.Init();
        }
        else
        {
            StopGameUiManager.Instance.Init();
        }
    }
    #endregion
}
