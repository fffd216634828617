/*
 * Shows the pieces just gained for one collection row and how far they fill one full unit. Init
 * reads the stored count under that row's key, fills the texts and a slider against
 * CommonTools.LevelUpAndEnergyLimit, and shows the panel with an effect. The sure button hides the
 * panel, and inside the hide callback the caller's action runs once.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 获得碎片（升级碎片或体力碎片）的界面：显示这次获得的数量和集满一个的进度
/// </summary>
public class ClectUiForGetTheUpLevelStarManager : PanelUiManagerBase<ClectUiForGetTheUpLevelStarManager>
{
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Text _sureText;
    [SerializeField] private Text _newAddText;
    [SerializeField] private Text _progressText;
    [SerializeField] private Slider _progressSlider;
    [SerializeField] private Image _objectImage;
    [SerializeField] private Button _sureButton;

    private UnityAction _sureAction;

    /// <param name="type">收集表的序号（CollectionForType）</param>
    /// <param name="newAdd">这次获得的数量</param>
    public void Init(int type, string tipsName, string description, string sureText, [CanBeNull] Sprite objectIcon,
        [CanBeNull] UnityAction sureAction, int newAdd)
    {
        _sureAction = sureAction;
        // type indexes CollectionForOthersInformation; that row's key names the stored count.
        string key = CSVDataInfo.CollectionForOthersInformation[type].CollectionKeyForSetInfo;
        int num = CommonTools.GetTheCollectionNumber(key);
        long limit = CommonTools.LevelUpAndEnergyLimit;

        CommonTools.SetTheTextString(_tipsNameText, tipsName);
        CommonTools.SetTheTextString(_descriptionText, description);
        // An empty or null sureText falls back to Language(35).
        CommonTools.SetTheTextString(_sureText, string.IsNullOrEmpty(sureText) ? CSVDataInfo.Language(35) : sureText);
        // A zero or negative newAdd shows no "+" text.
        CommonTools.SetTheTextString(_newAddText, newAdd > 0 ? "+" + newAdd : string.Empty);
        // The shown count is capped and the slider clamped: with 30 pieces and a limit of 24 the
        // text reads "24/24" and the slider sits at 1.
        CommonTools.SetTheTextString(_progressText, Mathf.Min(num, (int)limit) + "/" + limit);
        _progressSlider.value = Mathf.Clamp01((float)num / limit);
        CommonTools.SetTheSpriteOfImage(_objectImage, objectIcon);
        CommonTools.SetTheButtonListener(_sureButton, CloseTheUi);

        CommonTools.SetTheObjsActive(_myGameObject, true, () =>
        {
            CommonTools.PlayTheParticl(_myGameObject.transform, CommonTools.EffectForShowTheUiTable);
        });
    }

    private void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            // The action is cleared before it runs, so it fires at most once for each Init.
            UnityAction action = _sureAction;
            _sureAction = null;
            if (action != null) action();
        });
    }
}
