/*
 * Runs one tool button on the pre-fight ready screen. The Init coroutine draws the icon and stock
 * count, then one frame later reads whether GameManager allows the tool, and restores the selected
 * look if the tool is already in GameManager.props. A click toggles selection: selecting adds the
 * tool to props, shows stock minus one and hooks CutTheToolNum to ToolsChosenEvent, and
 * deselecting undoes these steps. With zero stock, a click closes the ready screen and opens the
 * purchase panel, and SelectTheTool is queued on HadCHosenToolEvent for the next button Init to
 * fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JetBrains.Annotations;
/// <summary>
/// 对应道具按钮；
/// </summary>
public class ItemOfToolsInformationForChose :  MonoBehaviour, IPointerClickHandler,ICanvasRaycastFilter
{
    //道具的类型
    public PropsType MyPropsType = PropsType.NONE;


    [SerializeField] private Image _toosImage;//显示道具的图片
    [SerializeField] private Text _numText;//显示道具的数值
    [SerializeField] private GameObject _checkGameObject;//显示已经加载到此关卡备用的符号
    [SerializeField] private GameObject _effGameObject;//动画播放后显示的特效
    /// <summary>
    /// Also drives the raycast filter, so a tool that is not allowed receives no clicks.
    /// </summary>
    private bool _canUse;
    /// <summary>
    /// True while the tool is selected; the code toggles it rather than assigning it, so every
    /// toggle must pair with a real state change.
    /// </summary>
    private bool _hadchosen = false;
    /// <summary>
    /// 初始化对应的道具的物体；
    /// </summary>
    /// <returns></returns>
    public IEnumerator Init()
    {
        //进行道具图片和数值的显示
        var toolsIndex = (int) MyPropsType;
        CommonTools.SetTheSpriteOfImage(_toosImage, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsIcon));
        CommonTools.SetTheTextString(_numText, CommonTools.GetTheToolsNumInformation(MyPropsType));

        // Availability and the selected state are read only after the end of the frame; the sprite
        // and count above are already set by then.
        yield return new WaitForEndOfFrame();
        _canUse = GameManager.Instance.IsCanUseTool(MyPropsType);
        _toosImage.color = _canUse ? Color.white : Color.gray;
        _hadchosen = false;
        //这个道具已经被加入到gamemanager中的话就，进行道具选择状态的刷新
        if (GameManager.Instance.props.Contains(MyPropsType))
        {
            // A tool already in props is drawn as selected with stock minus one; for example,
            // stock 3 shows 2. With zero stock the coroutine ends here, which also skips the
            // HadCHosenToolEvent handling below.
            int toosNum = CommonTools.GetTheToolsNumInformation(MyPropsType) - 1;
            if (toosNum < 0) yield break;
            CommonTools.SetTheSpriteOfImage(_toosImage, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsCheckIcon));
            CommonTools.SetTheTextString(_numText, toosNum);
            _hadchosen = !_hadchosen;
        }


        // The first button Init to reach this line fires any pending SelectTheTool and then clears
        // the event, so the listener runs only once.
        if (UiForReadyManager.Instance.HadCHosenToolEvent != null)
        {
            UiForReadyManager.Instance.HadCHosenToolEvent.Invoke();
            UiForReadyManager.Instance.HadCHosenToolEvent.RemoveAllListeners();
        }
    }

    private void ShowThePurchseTools(PropsType index)
    {
        // SelectTheTool is queued here so the tool is selected automatically when a button's Init
        // later fires the event.
        CommonTools.SetTheEventListener(UiForReadyManager.Instance.HadCHosenToolEvent, SelectTheTool);
        UiForReadyManager.Instance.IsHadChose = true;
        //显示购买界面，选中使用道具，选中未被选中的，回到当前的界面
        if (ToolsPurchseManager.Instance == null)
        {
            var canvas = CommonTools.GetTheCanvas();
            // The panel is created on first use and reused afterwards; in both branches its
            // callback closes it and re-runs UiForReadyManager.Init for the current level.
            ToolsPurchseManager menuManager =  ResourceManager.CreateAndSetTheUi<ToolsPurchseManager>(canvas.transform, "PurchseToolsUIManagerGameObject", 24);

            menuManager.Init(index,delegate {
				menuManager.OnlyCloseTheUi(delegate {
					UiForReadyManager.Instance.Init(GameManager.Instance.CurLevelStr);
				});
			});
        }
        else
        {
			ToolsPurchseManager.Instance.Init(index,delegate {
				ToolsPurchseManager.Instance.OnlyCloseTheUi(delegate {
					UiForReadyManager.Instance.Init(GameManager.Instance.CurLevelStr);
				});
			});
        }
    }

    /// <summary>
    /// 播放对应的动画效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator PlayTheAnimation()
    {
        yield return new WaitForEndOfFrame();
        var anima = GetComponent<Animator>();
        if (anima == null)
        {
            anima = gameObject.AddComponent<Animator>();
            // Without an existing Animator, one is added and its controller is copied from the
            // Animator returned for "AnimatorForToolsButton".
            var animatorController = ResourceManager.CreateAndSetTheUi<Animator>(null, "AnimatorForToolsButton");
            var controller = animatorController.runtimeAnimatorController;
            anima.runtimeAnimatorController = controller;
        }

        anima.enabled = true;
        // GetCurrentAnimatorClipInfo returns an array, so Length here is the clip count on layer
        // 0; for example, one clip gives a 1.2 s wait.
        var time = anima.GetCurrentAnimatorClipInfo(0).Length + 0.2f;
        yield return new WaitForSeconds(time);
        _effGameObject.SetActive(true);
        // The effect stays on for one second; then HideNow disables the Animator and hides the
        // effect.
        StartCoroutine(HideNow(1f));
    }

    [UsedImplicitly]
    private IEnumerator HideNow(float time)
    {
        yield return new WaitForSeconds(time);
        var anima = GetComponent<Animator>();
        anima.enabled = false;
        _effGameObject.SetActive(false);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        ClickAction();
    }

    private void ClickAction()
    {
        int toolsIndex = (int)MyPropsType;

        //数量 完
        if (CommonTools.GetTheToolsNumInformation(MyPropsType) <= 0)
        {
            // With no stock left, the ready screen closes and, in its close callback, the purchase
            // panel opens for this tool.
            UiForReadyManager.Instance.OnlyCloseThisUi(delegate
            {
                ShowThePurchseTools(MyPropsType);
            });
            return;
        }
        // The sound is picked before _hadchosen flips.
        SoundControl.Instance.PlaySound(_hadchosen?"SM01_026_SE":"SM01_025_SE",SoundControl.BaseSoundVolumeNum);
        if (_hadchosen)
        {
            CommonTools.SetTheSpriteOfImage(_toosImage, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsIcon));
            if(GameManager.Instance.props.Contains(MyPropsType)) GameManager.Instance.props.Remove(MyPropsType);
            UiForReadyManager.Instance.ToolsChosenEvent.RemoveListener(CutTheToolNum);
            // The count is restored by parsing the label and adding one, so the label must hold a
            // plain integer; the saved stock is not changed here.
            int toosNum = int.Parse(_numText.text);
            CommonTools.SetTheTextString(_numText, toosNum + 1);
            _hadchosen = !_hadchosen;
        }
        else
        {
            SelectTheTool();
        }
    }
    //选中道具
    public void SelectTheTool()
    {
        int toolsIndex = (int)MyPropsType;

        // The label shows stock minus one; the saved stock drops only when ToolsChosenEvent fires
        // CutTheToolNum. With zero stock the method returns without changing anything.
        int toosNum = CommonTools.GetTheToolsNumInformation(MyPropsType) - 1;
        if (toosNum < 0) return;
        //以下为选中状态
        CommonTools.SetTheSpriteOfImage(_toosImage, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[toolsIndex].ToolsCheckIcon));
        CommonTools.SetTheTextString(_numText, toosNum);
        GameManager.Instance.props.Add(MyPropsType);
        CommonTools.SetTheEventListener(UiForReadyManager.Instance.ToolsChosenEvent, CutTheToolNum);
        _hadchosen = !_hadchosen;
    }

    private void CutTheToolNum()
    {
        // Runs from ToolsChosenEvent and subtracts one from the saved stock.
        CommonTools.SetTheToolsNumInformation(MyPropsType, CommonTools.GetTheToolsNumInformation(MyPropsType) - 1);
    }


    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return _canUse;
    }
}
