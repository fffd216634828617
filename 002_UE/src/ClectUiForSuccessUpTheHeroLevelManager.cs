/*
 * Shows the result of a hero level-up. Init sets the hero icon, the level sprite and a
 * name-plus-level title, plays a sound, shows the panel with an effect and advances the guide.
 * ShowTheFingerForButton waits each frame until the panel is active and no show animation is
 * running, then places the guide finger on the sure button. The sure button closes the finger and
 * guide, hides the panel and runs the caller's action once.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 英雄升级成功的界面
/// </summary>
public class ClectUiForSuccessUpTheHeroLevelManager : PanelUiManagerBase<ClectUiForSuccessUpTheHeroLevelManager>
{
    [SerializeField] private Image _roleIconImage;
    [SerializeField] private Image _levelImage;
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Button _sureButton;

    private UnityAction _sureAction;

    public void Init(RoleInfo roleInfo, [CanBeNull] UnityAction sureAction)
    {
        _sureAction = sureAction;
        CommonTools.SetTheSpriteOfImage(_roleIconImage, ResourceManager.SpriteOfHero(roleInfo.IconName));
        // The same GetTheRoleLevel string both names the level sprite and ends the title text.
        CommonTools.SetTheSpriteOfImage(_levelImage, ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevel(roleInfo.lvl)));
        CommonTools.SetTheTextString(_tipsNameText, roleInfo.chName + " " + CommonTools.GetTheRoleLevel(roleInfo.lvl));
        CommonTools.SetTheButtonListener(_sureButton, CloseTheUi);
        SoundControl.Instance.PlaySound(SoundControl.SM01_052_SE, SoundControl.BaseSoundVolumeNum);
        CommonTools.SetTheObjsActive(_myGameObject, true, () =>
        {
            CommonTools.PlayTheParticl(_myGameObject.transform, CommonTools.EffectForShowTheUiTable);
        });
        //升级英雄的指引：手指指向确定按钮
        GuideUiManager.NextStep();
    }

    private void CloseTheUi()
    {
        // The finger and guide are closed on every confirm, whether or not a guide is running.
        CommonTools.CloseTheFingerFOrLeader();
        //升级英雄的指引到这里结束
        CommonTools.CloseTheGuideUi();
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            UnityAction action = _sureAction;
            _sureAction = null;
            if (action != null) action();
        });
    }

    /// <summary>
    /// 新手指引：界面出现后手指指向确定按钮
    /// </summary>
    public IEnumerator ShowTheFingerForButton()
    {
        // Checked once per frame, so the finger is never placed while the panel is hidden or still
        // animating.
        while (!_myGameObject.activeInHierarchy || CommonTools.DoesInTheUiShowAnimation)
        {
            yield return null;
        }
        CommonTools.ShowTheFingerForLeader(_sureButton.transform.position, 0);
    }
}
