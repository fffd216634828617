/*
 * Awake builds one button per entry of ToolsInLevel, and every click goes through
 * OnClickTheToolsButton. That method checks the skill-demo state, board input and GameManager,
 * then either selects the tool, drops it, or opens the shop when the tool has no stock and no
 * bought copy. The selection lives in propsType and propsName, and OnClickPropsEvent reports it to
 * listeners. Stock is read from CommonTools, while _boughtProps holds the jewel purchases of tools
 * that have no stock slot. Init consumes the selected tool, and RefreshTheButtons redraws the
 * counts and icons after every change.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡里的道具栏：点一个道具按钮选中这个道具(再点一次取消)，然后点棋盘上的元素使用。
/// 用掉以后 MainControl 调 Init 扣除道具并取消选中。道具用完了点按钮打开道具购买界面(用宝石买)。
/// </summary>
public class PropsManager : MonoBehaviour
{
    public static PropsManager instance;

    /// <summary>
    /// 关卡里可以使用的道具，按钮按这个顺序排在道具栏里
    /// </summary>
    private static readonly PropsType[] ToolsInLevel =
    {
        PropsType.DROPBOX, PropsType.REMOVEONEKIND, PropsType.DESTORYELE, PropsType.REFRESH
    };

    /// <summary>
    /// 选中的道具，没有选中时为 NONE
    /// </summary>
    public PropsType propsType = PropsType.NONE;

    /// <summary>
    /// 选中的道具把元素变成的特殊元素名(MainControl.ChangeSpeical 用)
    /// </summary>
    public string propsName = string.Empty;

    /// <summary>
    /// 选中道具时通知棋盘(true 选中，false 取消)
    /// </summary>
    public UE.UnityEvent<PropsType, bool> OnClickPropsEvent = new UE.UnityEvent<PropsType, bool>();

    /// <summary>
    /// 道具栏
    /// </summary>
    [SerializeField] private Transform _toolsBarTransform;

    /// <summary>
    /// Holds one button per tool in ToolsInLevel, filled in Awake and walked by RefreshTheButtons.
    /// </summary>
    private readonly Dictionary<PropsType, Button> _buttons = new Dictionary<PropsType, Button>();

    /// <summary>
    /// 没有库存格子的道具(砸一个方块、重新排列)不能拥有：用宝石买下后还没用掉的
    /// </summary>
    private readonly List<PropsType> _boughtProps = new List<PropsType>();

    /// <summary>
    /// 选中的道具是否还有可以用的数量
    /// </summary>
    public bool IsCanUseProps
    {
        // A bought copy counts even when stock reads 0, which is the only way a tool without a
        // stock slot becomes usable.
        get { return propsType != PropsType.NONE && (CommonTools.GetTheToolsNumInformation(propsType) > 0 || _boughtProps.Contains(propsType)); }
    }

    [UsedImplicitly]
    private void Awake()
    {
        // Only the first manager registers; a later one still builds its own buttons but is not
        // reachable through instance.
        if (instance == null)
        {
            instance = this;
        }
        // 道具栏上的按钮：按钮图片是道具图标，下面一个文本显示数量
        foreach (var pt in ToolsInLevel)
        {
            var buttonObj = new GameObject("PropsButton_" + pt);
            buttonObj.transform.SetParent(_toolsBarTransform, false);
            buttonObj.AddComponent<Image>();
            var button = buttonObj.AddComponent<Button>();
            var numObj = new GameObject("NumText");
            numObj.transform.SetParent(buttonObj.transform, false);
            numObj.AddComponent<Text>();
            // Each listener captures its own copy of the tool.
            var type = pt;
            CommonTools.SetTheButtonListener(button, () => OnClickTheToolsButton(type));
            _buttons[pt] = button;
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

    [UsedImplicitly]
    private void Start()
    {
        // Called in Start, after Awake has made the buttons, so counts and icons show before the
        // first click.
        RefreshTheButtons();
    }

    /// <summary>
    /// 选中的道具已经用掉：扣除一个，取消选中
    /// </summary>
    public void Init()
    {
        if (propsType != PropsType.NONE)
        {
            // The tool is used up in one of two ways. When Remove finds a bought copy, that copy
            // is consumed and stock is left alone. Otherwise stock drops by one only while it is
            // above zero: 3 becomes 2, and 0 stays 0.
            int num = CommonTools.GetTheToolsNumInformation(propsType);
            // 用宝石买下的不扣数量
            if (!_boughtProps.Remove(propsType) && num > 0)
            {
                CommonTools.SetTheToolsNumInformation(propsType, num - 1);
                DataEyeStatistics.UseTools(propsType, 1, "关卡中使用");
                // Stock changed, so the item data is flagged for upload.
                PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItem);
            }
        }
        // The selection clears in every case, even when nothing was deducted or nothing was
        // selected.
        propsType = PropsType.NONE;
        propsName = string.Empty;
        RefreshTheButtons();
    }

    private void OnClickTheToolsButton(PropsType pt)
    {
        // 技能说明或者道具演出时不能再选道具
        if (ToolsButtonManager.Instance != null && ToolsButtonManager.Instance.IndexNow != (int)ToolsButtonManager.ExpToolsType.NONO)
        {
            return;
        }
        // No selection is possible while the board takes no input.
        if (MainControl.Instance == null || !MainControl.Instance.IsCanInput())
        {
            return;
        }
        // 再点一次已选中的道具：取消
        if (propsType == pt)
        {
            CancleTheProps();
            return;
        }
        // Switching tools first cancels the old one, so listeners get false for it before any true
        // for the new one. The old tool stays cancelled even when the new one is then refused.
        if (propsType != PropsType.NONE)
        {
            CancleTheProps();
        }
        if (!GameManager.Instance.IsCanUseTool(pt))
        {
            return;
        }
        // With neither stock nor a bought copy, the click opens the shop instead of selecting.
        if (CommonTools.GetTheToolsNumInformation(pt) <= 0 && !_boughtProps.Contains(pt))
        {
            ShowThePurchseTools(pt);
            return;
        }
        propsType = pt;
        propsName = GetThePropsName(pt);
        SoundControl.Instance.PlaySound("SM01_025_SE", 0.7f);
        RefreshTheButtons();
        // Listeners receive (pt, true) only after the state and buttons are already updated.
        OnClickPropsEvent.Invoke(pt, true);
    }

    /// <summary>
    /// 取消选中的道具，不扣数量
    /// </summary>
    private void CancleTheProps()
    {
        // The tool is kept before clearing so the event can report which one was dropped.
        var pt = propsType;
        propsType = PropsType.NONE;
        propsName = string.Empty;
        SoundControl.Instance.PlaySound("SM01_026_SE", 0.7f);
        RefreshTheButtons();
        OnClickPropsEvent.Invoke(pt, false);
    }

    /// <summary>
    /// 道具用完了：暂停游戏，打开道具购买界面，买完或关闭后回到游戏
    /// </summary>
    private void ShowThePurchseTools(PropsType pt)
    {
        // Play is paused here; the close callback calls CanPlayNow to resume it.
        CommonTools.CanNotPlayNow();
        // The jewel count before shopping is compared after closing to tell whether anything was
        // bought.
        long jewel = CommonTools.Jewel;
        var manager = ToolsPurchseManager.Instance;
        if (manager == null)
        {
            // When no shop exists, one is created under the canvas at order 24.
            manager = ResourceManager.CreateAndSetTheUi<ToolsPurchseManager>(CommonTools.GetTheCanvas().transform, "PurchseToolsUIManagerGameObject", 24);
        }
        manager.Init(pt, () =>
        {
            manager.OnlyCloseTheUi(() =>
            {
                RefreshTheButtons();
                CommonTools.CanPlayNow();
                // 没有库存格子的道具花了宝石就是买下了，直接选中
                if ((int)pt >= CommonTools.ToolsNum.Count && CommonTools.Jewel < jewel)
                {
                    _boughtProps.Add(pt);
                    // This re-enters the click path, so the same checks run and the selection
                    // event fires.
                    OnClickTheToolsButton(pt);
                }
            });
        });
    }

    /// <summary>
    /// 刷新按钮上的图标(选中的用选中图标)和数量
    /// </summary>
    private void RefreshTheButtons()
    {
        foreach (var pair in _buttons)
        {
            // The count is set before the table check, so tools without a table row still show it.
            CommonTools.SetTheTextString(pair.Value.GetComponentInChildren<Text>(), CommonTools.GetTheToolsNumInformation(pair.Key));
            // 道具表里没有这一行时只显示数量
            if ((int)pair.Key >= CSVDataInfo.ToolsPurchaseInfo.Count)
            {
                continue;
            }
            var info = CSVDataInfo.ToolsPurchaseInfo[(int)pair.Key];
            var image = pair.Value.GetComponent<Image>();
            // The selected tool shows its check icon, and every other tool shows its normal icon.
            CommonTools.SetTheSpriteOfImage(image, ResourceManager.SpriteOfHero(pair.Key == propsType ? info.ToolsCheckIcon : info.ToolsIcon));
        }
    }

    /// <summary>
    /// 把元素变成特殊元素的道具对应的特殊元素名
    /// </summary>
    private static string GetThePropsName(PropsType pt)
    {
        // Tools not listed here get an empty name.
        switch (pt)
        {
            case PropsType.HVPOPPING:
                return "popping";
            case PropsType.RAINBOW_:
                return "rainbow";
            case PropsType.P:
                return "p";
            default:
                return string.Empty;
        }
    }
}
