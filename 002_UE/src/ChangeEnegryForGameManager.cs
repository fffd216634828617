/*
 * A singleton popup that fills a UiToolsForTabList panel with localized texts and wires its
 * buttons. Back and play only close the panel, while retry closes it and passes the callback given
 * to Init to CloseTheUi. Awake hides the panel, and Init shows it.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChangeEnegryForGameManager : MonoBehaviour
{
    public static ChangeEnegryForGameManager Instance;
    [SerializeField]
    private UiToolsForTabList _uiTools;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // The panel is hidden on load, so it only appears through Init.
        _uiTools.MyGameObject.SetActive(false);
    }

    private static UnityAction yh;

    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="action">回调事件</param>
    public void Init(UnityAction action)
    {
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CSVDataInfo.Language(83), 25);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(84), 25);
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(85), true, 0);
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CSVDataInfo.Language(36), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[3], CSVDataInfo.Language(35), false);

        CommonTools.SetTheButtonListener(_uiTools.BackButton, ColseAndCancleThisUi);
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, ColseAndCancleThisUi);
        // The lambda captures the action passed to this Init call.
        CommonTools.SetTheButtonListener(_uiTools.RetryButton, () =>
        {
            _uiTools.CloseTheUi(action, 0);
        });
        
        _uiTools.ShowTheUi(()=>
        {

        }, 0);
    }

    private void ColseAndCancleThisUi()
    {
        _uiTools.CloseTheUi(null, 0);
    }

}
