/*
 * Shared Init for image tips on the activity map; subclasses such as TipsForShowOpenTheNext and
 * TipsForShowTheTeach use it unchanged. It stores the sure callback, fills the texts, loads each
 * named sprite onto TaskImages in order, hides unused slots, binds PlayButton to the base
 * close-then-callback handler and opens the panel if it is closed.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 活动地图上带图片的提示：标题、说明、图片(一张或几张)和确定按钮，确定后关闭再执行回调
/// </summary>
public abstract class TipsWithImagesManagerBase<T> : UiToolsManagerBase<T> where T : TipsWithImagesManagerBase<T>
{
    public void Init(string tipsName, string description, string sureText, string[] objectIcon, [CanBeNull] UnityAction sureAction)
    {
        _sureAction = sureAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText, false);
        // 图片依次放在任务图片上，多出来的隐藏
        int count = objectIcon == null ? 0 : objectIcon.Length;
        for (int i = 0; i < _uiTools.TaskImages.Length; i++)
        {
            bool isUse = i < count;
            _uiTools.TaskImages[i].gameObject.SetActive(isUse);
            if (isUse)
            {
                // Names beyond the number of slots are never loaded.
                CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[i], ResourceManager.SpriteOfHero(objectIcon[i]));
            }
        }
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
        if (!_uiTools.MyGameObject.activeSelf)
        {
            _uiTools.ShowTheUi(null);
        }
    }
}
