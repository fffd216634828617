/*
 * Shows one collectible's icon, name, description and stored count, and keeps a static Instance
 * for other code to reach. Awake claims Instance only when none is set, and OnDestroy clears it
 * only if it still points here.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收集品（钥匙、碎片、材料、点券）的详细信息
/// </summary>
public class CollectionOthersInformationUiManager : MonoBehaviour
{
    public static CollectionOthersInformationUiManager Instance;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Image _iconImage;
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Text _numText;
    [SerializeField] private Button _backButton;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            // A later copy does not replace the first, so Instance keeps pointing at the first
            // one.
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

    public void Init(CollectionForOthersInformation col)
    {
        CommonTools.SetTheSpriteOfImage(_iconImage, ResourceManager.SpriteOfHero(col.CollectionIconName));
        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(col.DescriptionIndex));
        CommonTools.SetTheTextString(_descriptionText, CSVDataInfo.Language(col.CollectionDescriptionInformationIndex));
        // The count is read when the panel opens and is not updated while it stays open.
        CommonTools.SetTheTextString(_numText, CommonTools.GetTheCollectionNumber(col.CollectionKeyForSetInfo));
        CommonTools.SetTheButtonListener(_backButton, CloseTheUi);
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, null);
    }
}
