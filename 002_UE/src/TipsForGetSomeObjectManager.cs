/*
 * Shows a reward popup on the shared UiToolsForTabList frame. Both Init overloads fill the title,
 * description and sure-button text through SetTheTexts, place one or more sprites on TaskImages
 * through ShowTheIcons, then open the panel through ShowNow. The sure button runs the inherited
 * OnClickTheSureButton, which closes the panel and only then calls the stored callback. The
 * single-icon overload can also play a particle on the first image after the panel has been shown.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 获得物品的提示：标题、说明、获得物品的图标(一个或几个)和确定按钮，确定后关闭界面再执行回调
/// </summary>
public class TipsForGetSomeObjectManager : UiToolsManagerBase<TipsForGetSomeObjectManager>
{
    /// <summary>
    /// 获得一个物品
    /// </summary>
    /// <param name="specAction">1：活动关卡的钥匙，图标上播放获得特效</param>
    public void Init(string tipsName, string description, string sureText, [CanBeNull] Sprite objectIcon, [CanBeNull] UnityAction sureAction, int specAction)
    {
        // SetTheTexts stores sureAction in the inherited _sureAction, replacing any callback left
        // from an earlier call that was never confirmed.
        SetTheTexts(tipsName, description, sureText, sureAction);
        // Wrapping the single sprite in a one-element array makes only TaskImages[0] visible; a
        // null sprite still takes that slot.
        ShowTheIcons(new[] { objectIcon });
        ShowNow();
        // Any nonzero value triggers the effect, and the particle is attached to TaskImages[0],
        // the slot the single icon was just put in.
        if (specAction != 0)
        {
            CommonTools.PlayTheParticl(_uiTools.TaskImages[0].transform, "eff_baoxianghuoqu");
        }
    }

    /// <summary>
    /// 同时获得几个物品
    /// </summary>
    public void Init(string tipsName, string description, string sureText, string[] objectIcon, [CanBeNull] UnityAction sureAction)
    {
        SetTheTexts(tipsName, description, sureText, sureAction);
        // A null name array becomes an empty sprite array, so ShowTheIcons hides every image
        // instead of reading a null array.
        var sprites = new Sprite[objectIcon == null ? 0 : objectIcon.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            // Each name is resolved in order through ResourceManager.SpriteOfHero, so name i ends
            // up on TaskImages[i].
            sprites[i] = ResourceManager.SpriteOfHero(objectIcon[i]);
        }
        ShowTheIcons(sprites);
        ShowNow();
    }

    private void SetTheTexts(string tipsName, string description, string sureText, UnityAction sureAction)
    {
        _sureAction = sureAction;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, tipsName, 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, description);
        // A null or empty sureText falls back to language entry 35, the default sure text.
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText, false);
        // The listener is rebound on every Init, and the base handler reads _sureAction at click
        // time, so it always runs the latest callback.
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheSureButton);
    }

    private void ShowTheIcons(Sprite[] sprites)
    {
        // 图标依次放在任务图片上，多出来的图片隐藏
        for (int i = 0; i < _uiTools.TaskImages.Length; i++)
        {
            // Example with three images and two sprites: slots 0 and 1 are shown and filled, slot
            // 2 is hidden; sprites beyond TaskImages.Length are ignored.
            bool isUse = i < sprites.Length;
            _uiTools.TaskImages[i].gameObject.SetActive(isUse);
            if (isUse)
            {
                CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[i], sprites[i]);
            }
        }
    }

    private void ShowNow()
    {
        // When the panel is already open, only its contents are refreshed and the opening is not
        // replayed.
        if (_uiTools.MyGameObject.activeSelf)
        {
            return;
        }
        _uiTools.ShowTheUi(null);
    }
}
