/*
 * Fills the settings panel on each Init: the title, the on/off images of the music, sound and
 * notice buttons from their current state, the button listeners, then the hero icon and the player
 * name and ID, and finally shows the panel. The hero button opens the role chooser in type 2 and
 * hands it SetTheHeroNow, so the icon and player info are drawn again after a choice. Closing
 * hides the panel and passes a hide callback that runs the stored close action.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 设置界面：背景音乐、音效、公告的开关，玩家的头像英雄、名字和ID
/// </summary>
public class SettingUiWithRoleInfoManager : PanelUiManagerBase<SettingUiWithRoleInfoManager>
{
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Text _playerNameText;
    [SerializeField] private Text _playerIdText;
    [SerializeField] private Image _heroIconImage;
    [SerializeField] private Button _heroButton;
    [SerializeField] private Button _musicButton;
    [SerializeField] private Button _soundButton;
    [SerializeField] private Button _noticeButton;
    [SerializeField] private Button _backButton;

    /// <summary>
    /// Set by each Init and cleared just before it is invoked in CloseTheUi, so a second close
    /// without a new Init runs nothing.
    /// </summary>
    private UnityAction _closeAction;

    public void Init([CanBeNull] UnityAction closeAction = null)
    {
        _closeAction = closeAction;
        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(75), 25);
        CommonTools.InitTheMusicState(SoundControl.Instance.VolumeSoundBG, _musicButton.GetComponent<Image>());
        CommonTools.InitTheSoundState(SoundControl.Instance.VolumeSound, _soundButton.GetComponent<Image>());
        CommonTools.InitTheNoticeState(_noticeButton.GetComponent<Image>());

        // Each toggle closure captures its own button, so the state helper updates that button's
        // look. The listeners are set again on every Init.
        CommonTools.SetTheButtonListener(_musicButton, () => { CommonTools.SetTheBgMusicState(_musicButton); });
        CommonTools.SetTheButtonListener(_soundButton, () => { CommonTools.SetTheSoundState(_soundButton); });
        CommonTools.SetTheButtonListener(_noticeButton, () => { CommonTools.SetTheNoticeState(_noticeButton); });
        CommonTools.SetTheButtonListener(_heroButton, ChoseTheHeroIcon);
        CommonTools.SetTheButtonListener(_backButton, CloseTheUi);

        SetTheHeroNow();
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
    }

    /// <summary>
    /// 刷新头像英雄和玩家信息
    /// </summary>
    public void SetTheHeroNow()
    {
        RoleInfo role = CommonTools.GetTheCurrentChosenRoleIcon();
        // When IsTheIconUseTheLastHero is set, the icon comes from CharaectIconOfUseLastHeroUsed
        // and the chosen role's IconName is not used.
        CommonTools.SetTheSpriteOfImage(_heroIconImage, ResourceManager.SpriteOfHero(
            CommonTools.IsTheIconUseTheLastHero ? CommonTools.CharaectIconOfUseLastHeroUsed : role.IconName));
        CommonTools.SetTheTextString(_playerNameText, PlayerDataUtil.GetUserName());
        long id = PlayerDataUtil.GetUserId();
        // An ID of -1 shows an empty label instead of the text "-1".
        CommonTools.SetTheTextString(_playerIdText, id == -1 ? string.Empty : id.ToString());
    }

    /// <summary>
    /// 选择头像英雄（角色选择界面的类型2）
    /// </summary>
    private void ChoseTheHeroIcon()
    {
        // An existing chooser is moved to the last sibling so it draws on top; otherwise one is
        // created under the canvas. Both paths call Init with the same refresh callback and type
        // 2.
        if (ChoseTheRoleUiManager.Instance == null)
        {
            var chose = ResourceManager.CreateAndSetTheUi<ChoseTheRoleUiManager>(CommonTools.GetTheCanvas().transform,
                "ChoseTheRole_UIManagerGameObject", 27);
            chose.Init(SetTheHeroNow, 2);
        }
        else
        {
            ChoseTheRoleUiManager.Instance.transform.SetAsLastSibling();
            ChoseTheRoleUiManager.Instance.Init(SetTheHeroNow, 2);
        }
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            // The action is copied and the field cleared before it runs, so a callback that calls
            // Init again keeps its new close action.
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }
}
