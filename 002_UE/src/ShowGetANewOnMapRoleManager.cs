/*
 * Shows the new hero won from a map gift box. Init stores the confirm callback, calls
 * CanNotPlayNow, fills the hero icon, name and text, plays two sounds and shows the panel,
 * starting a particle effect in the show callback. The confirm button hides the panel, and the
 * hide callback calls CanPlayNow and then the stored action.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 地图礼盒里获得新英雄的界面
/// </summary>
public class ShowGetANewOnMapRoleManager : MonoBehaviour
{
    public static ShowGetANewOnMapRoleManager Instance;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Image _roleIconImage;
    [SerializeField] private Text _roleNameText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Button _sureButton;

    private UnityAction _sureAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Init(RoleInfo roleInfo, [CanBeNull] UnityAction sureAction)
    {
        _sureAction = sureAction;
        // Paired with CanPlayNow in CloseTheUi's hide callback.
        CommonTools.CanNotPlayNow();
        CommonTools.SetTheSpriteOfImage(_roleIconImage, ResourceManager.SpriteOfHero(roleInfo.IconName));
        CommonTools.SetTheTextString(_roleNameText, roleInfo.chName);
        CommonTools.SetTheTextString(_descriptionText, CSVDataInfo.Language(148));
        CommonTools.SetTheButtonListener(_sureButton, CloseTheUi);
        SoundControl.Instance.PlaySound("SM01_052_SE", 0.7f);
        CommonTools.HumanSound("s_moon_029");
        CommonTools.SetTheObjsActive(_myGameObject, true, () =>
        {
            CommonTools.PlayTheParticl(_myGameObject.transform, CommonTools.EffectForShowTheUiTable);
        });
    }

    private void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            CommonTools.CanPlayNow();
            // The action is taken and cleared before it runs, so a second press of the button
            // after it has run calls nothing.
            UnityAction action = _sureAction;
            _sureAction = null;
            if (action != null) action();
        });
    }
}
