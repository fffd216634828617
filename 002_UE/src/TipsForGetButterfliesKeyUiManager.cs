/*
 * Fills the shared _uiTools panel for a butterfly key reward: the title, the description, a
 * confirm label that defaults to language entry 35, the current key count read through the fourth
 * entry of the other collections, and the icon. The play button runs OnClickTheSureButton. The
 * panel is shown only if it is hidden, so a second Init just updates its contents.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 获得蝴蝶钥匙的提示：标题、说明、钥匙图标、现在拥有的钥匙数量和确定按钮
/// </summary>
public class TipsForGetButterfliesKeyUiManager : UiToolsManagerBase<TipsForGetButterfliesKeyUiManager>
{
    /// <param name="specAction">不为0时图标上播放获得特效</param>
    public void Init(string tipsName, string description, string sureText, [CanBeNull] Sprite objectIcon, [CanBeNull] UnityAction sureAction, int specAction)
    {
        _sureAction = sureAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText, false);
        // 蝴蝶钥匙是收集物的第4项
        string keyName = CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo;
        // Example: a stored count of 3 shows "x3".
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, "x" + CommonTools.GetTheCollectionNumber(keyName));
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], objectIcon);
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
        if (!_uiTools.MyGameObject.activeSelf)
        {
            _uiTools.ShowTheUi(null);
        }
        // Any nonzero specAction plays the gain effect on the icon, even when the panel was
        // already open.
        if (specAction != 0)
        {
            CommonTools.PlayTheParticl(_uiTools.TaskImages[0].transform, "eff_baoxianghuoqu");
        }
    }
}
