/*
 * Plays story dialogues and tutorial guides one line at a time. Init chooses the mode by the
 * data's type and fills a queue of lines: dialogue lines come from CommonTools.GetTalkMsg, guide
 * lines from the LeadMsg table cached in a static field. Each screen tap shows the next line. At
 * the end a dialogue closes, while a guide with Overclose 0 hides the talk box, stops blocking
 * clicks and waits for the player. While it waits, NextStep calls the next-step callback and
 * CloseUI ends the guide. CloseUI runs the close callback and then records the guide as done under
 * "lead" plus its Id.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 剧情对话和新手指引的界面。
/// 对话(GuidAllTalkInfo)：点击屏幕一句一句播放，说完关闭并执行关闭回调。
/// 指引(LeadTalkAllMsgInfo)：一句一句播放，每翻一句执行一次下一步回调；说完后如果不是"说完就关"，
/// 界面留着(背景不挡点击)等玩家按提示操作：
/// 玩家的操作用 NextStep 推进下一步，由游戏调用 CloseUI 结束指引。
/// </summary>
public class GuideUiManager : MonoBehaviour
{
    public static GuideUiManager Instance;

    /// <summary>
    /// 正在播放的对话，没有对话时为null
    /// </summary>
    public GuidAllTalkInfo Data { get; private set; }

    /// <summary>
    /// 正在进行的指引，没有指引时为null
    /// </summary>
    public LeadTalkAllMsgInfo Datas { get; private set; }

    /// <summary>
    /// 背景是否挡住点击：挡住时点击屏幕翻下一句，不挡时玩家可以点后面的界面
    /// </summary>
    public bool IsBackImageUseRaycast
    {
        get { return _isBackImageUseRaycast; }
        set
        {
            // The setter also shows or hides the background and turns the next button on or off;
            // false lets clicks reach the UI behind.
            _isBackImageUseRaycast = value;
            _backImage.gameObject.SetActive(value);
            _nextButton.interactable = value;
        }
    }

    [SerializeField] private Image _backImage;         //半透明背景
    [SerializeField] private Button _nextButton;       //点击屏幕翻下一句
    [SerializeField] private GameObject _talkGameObject; //对话框
    [SerializeField] private Image _roleImage;         //说话的角色
    [SerializeField] private Text _nameText;           //说话人的名字
    [SerializeField] private Text _talkText;           //说的话

    private bool _isBackImageUseRaycast = true;
    /// <summary>
    /// Set only when a guide's lines run out with Overclose 0. While set, screen taps are ignored
    /// and NextStep can run the next-step callback.
    /// </summary>
    private bool _isWaitForPlayer;      //指引的话说完了，等玩家操作
    private readonly Queue<GuidTalkMsgInfo> _lines = new Queue<GuidTalkMsgInfo>();
    private UnityAction _closeAction;
    private UnityAction _nextAction;

    /// <summary>
    /// 指引的每一句(mapInfo/LeadMsg)，和对话的每一句是同样的列
    /// </summary>
    private static List<GuidTalkMsgInfo> _leadLines;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        CommonTools.SetTheButtonListener(_nextButton, ShowTheNextLine);
        //说话的角色、名字和话都在对话框里，随对话框收起
        foreach (Component part in new Component[] { _roleImage, _nameText, _talkText })
        {
            // SetParent with one argument keeps each part's world position under the new parent.
            part.transform.SetParent(_talkGameObject.transform);
        }
        // The panel starts hidden until Init shows it.
        gameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 指引是否已经做过(指引结束时记为1)，例如 "lead3"
    /// </summary>
    public static int GetGuideMsg(string key)
    {
        // Reads the stored value for the key, passing 0 as the default.
        return DataEncryption.Get(key, 0);
    }

    /// <summary>
    /// 开始一段对话或指引
    /// </summary>
    /// <param name="data">GuidAllTalkInfo 或 LeadTalkAllMsgInfo</param>
    /// <param name="action">结束时的回调</param>
    /// <param name="next">每翻一句(指引说完要玩家操作时)的回调</param>
    public void Init(object data, [CanBeNull] UnityAction action, [CanBeNull] UnityAction next)
    {
        // State from any earlier guide is reset, and its callbacks are replaced without being run.
        _lines.Clear();
        _isWaitForPlayer = false;
        // Both casts are tried; data of any other type, or null, leaves both null and goes to the
        // else branch.
        Data = data as GuidAllTalkInfo;
        Datas = data as LeadTalkAllMsgInfo;
        _closeAction = action;
        _nextAction = next;

        if (Data != null)
        {
            Queue<int> ids = Data.Msg(Data.talkmsg);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    GuidTalkMsgInfo line = CommonTools.GetTalkMsg(id);
                    // Ids with no matching line are skipped.
                    if (line != null) _lines.Enqueue(line);
                }
            }
        }
        else if (Datas != null)
        {
            if (_leadLines == null)
            {
                // The LeadMsg table is loaded on the first guide and then kept in a static field
                // shared by every instance.
                _leadLines = CSVReader.LoadCSV<GuidTalkMsgInfo>("mapInfo/LeadMsg");
            }
            Queue<int> ids = Datas.Msg(Datas.Talklist);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    // Linear search that takes the first row with a matching Id.
                    GuidTalkMsgInfo line = _leadLines.FirstOrDefault(l => l.Id == id);
                    if (line != null) _lines.Enqueue(line);
                }
            }
        }
        else
        {
            // 没有内容的指引直接结束
            Debug.LogWarning("GuideUiManager: no guide data");
            // Returns without showing the panel; the next-step callback is not called.
            if (action != null) action();
            return;
        }

        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        IsBackImageUseRaycast = true;
        _talkGameObject.SetActive(true);
        // The first line is shown without calling the next-step callback; with an empty queue the
        // name and text are just cleared.
        ShowTheLine(_lines.Count > 0 ? _lines.Dequeue() : null);
    }

    private void ShowTheLine([CanBeNull] GuidTalkMsgInfo line)
    {
        // A null line clears only the text; the role image is left as it was and no sound plays.
        if (line == null)
        {
            CommonTools.SetTheTextString(_nameText, string.Empty);
            CommonTools.SetTheTextString(_talkText, string.Empty);
            return;
        }
        CommonTools.SetTheTextString(_nameText, line.Name);
        CommonTools.SetTheTextString(_talkText, CSVDataInfo.SetNextLine(line.Talkmsg));
        CommonTools.SetTheSpriteOfImage(_roleImage, ResourceManager.SpriteOfHero(line.Rolename));
        if (!string.IsNullOrEmpty(line.Audioname))
        {
            CommonTools.HumanSound(line.Audioname);
        }
    }

    /// <summary>
    /// 点击屏幕：下一句；说完了对话就关闭，指引就交给玩家操作(或者说完就关)
    /// </summary>
    private void ShowTheNextLine()
    {
        // 等玩家操作的时候点屏幕不算一步，由玩家的操作推进(NextStep)
        if (Data == null && Datas == null || _isWaitForPlayer)
        {
            return;
        }
        if (_lines.Count > 0)
        {
            ShowTheLine(_lines.Dequeue());
            if (_nextAction != null) _nextAction();
            return;
        }
        // Overclose 0 means wait for the player; any other value closes the guide the same way as
        // a dialogue.
        if (Datas != null && Datas.Overclose == 0)
        {
            // 指引的话说完了：收起对话框，背景不再挡点击，等玩家完成操作后由游戏关闭
            _talkGameObject.SetActive(false);
            IsBackImageUseRaycast = false;
            _isWaitForPlayer = true;
            // The next-step callback runs once more at the handover to the player.
            if (_nextAction != null) _nextAction();
            return;
        }
        CloseUI();
    }

    /// <summary>
    /// 等玩家操作的指引：玩家做完了一步(例如打开了指引指向的界面)，执行下一步的回调
    /// </summary>
    public static void NextStep()
    {
        // Does nothing unless a guide is waiting; every call made while waiting runs the callback
        // again.
        if (Instance != null && Instance._isWaitForPlayer && Instance._nextAction != null)
        {
            Instance._nextAction();
        }
    }

    /// <summary>
    /// 结束当前的对话或指引，执行结束回调
    /// </summary>
    public void CloseUI()
    {
        // The guide is saved before the fields are cleared, so it can still be recorded after the
        // callback.
        var lead = Datas;
        var action = _closeAction;
        _closeAction = null;
        _nextAction = null;
        _isWaitForPlayer = false;
        // State is cleared before the callback runs, so the callback can start a new guide with
        // Init.
        Data = null;
        Datas = null;
        _lines.Clear();
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
        if (lead != null)
        {
            // 结束回调看的是这次之前有没有做过，所以做完之后才记下
            DataEncryption.Set("lead" + lead.Id, 1);
        }
    }
}
