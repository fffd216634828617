/*
 * Fills the shared _uiTools panel for an energy reward and shows it if it is hidden. The play
 * button runs OnClickTheSureButton with the sureAction stored at the start of Init.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 获得体力的提示：标题、说明、体力图标、现在的体力和确定按钮
/// </summary>
public class TipsForGetEnergyUiManager : UiToolsManagerBase<TipsForGetEnergyUiManager>
{
    public void Init(string tipsName, string description, string sureText, string objectIconName, [CanBeNull] UnityAction sureAction)
    {
        _sureAction = sureAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        // An empty sureText falls back to language entry 35.
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText, false);
        // Example: 12 energy out of a maximum of 30 shows "12/30".
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, CommonTools.Enegry + "/" + CommonTools.MaxEnegryNumber);
        // An empty icon name falls back to EnegryIconName.
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(string.IsNullOrEmpty(objectIconName) ? CommonTools.EnegryIconName : objectIconName));
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
        if (!_uiTools.MyGameObject.activeSelf)
        {
            _uiTools.ShowTheUi(null);
        }
    }
}
