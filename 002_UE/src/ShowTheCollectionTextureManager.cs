/*
 * Shows the collection screen. The first grid lists wallpapers, built from every row of the
 * wallpaper table except the last; the second lists the other collected items. Awake moves the
 * detail parts under the detail panel and gathers nine piece images by name, creating any that are
 * missing. ShowTheCollectionInformation shows only the pieces whose stored flag is 1, shows the
 * full picture once the count reaches nine, and sets a count text such as 4/9. The detail panel's
 * back button only hides the detail, while the main back button closes the screen and runs the
 * stored callback.
 */
using System.Linq;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 收集界面：壁纸（9块碎片拼成一张）和其它收集品的列表；点击壁纸显示它的碎片
/// </summary>
public class ShowTheCollectionTextureManager : PanelUiManagerBase<ShowTheCollectionTextureManager>
{
    /// <summary>
    /// 一张壁纸的碎片数
    /// </summary>
    public const int PiecesOfTexture = 9;

    [SerializeField] private Button _backButton;
    /// <summary>
    /// 壁纸列表
    /// </summary>
    [SerializeField] private GridLayoutGroup _textureGrid;
    /// <summary>
    /// 其它收集品列表
    /// </summary>
    [SerializeField] private GridLayoutGroup _othersGrid;

    #region 单张壁纸
    [SerializeField] private GameObject _textureInformationGameObject;
    [SerializeField] private Image _completeImage;
    [SerializeField] private Text _textureNumText;
    [SerializeField] private Button _textureBackButton;
    /// <summary>
    /// 碎片的图片，"Piece_0" 到 "Piece_8"
    /// </summary>
    private readonly List<Image> _pieceImages = new List<Image>();
    #endregion

    private UnityAction _closeAction;

    protected override void Awake()
    {
        base.Awake();
        // The complete image, the count text and the back button are moved under the detail panel,
        // so hiding that panel hides them too.
        foreach (Component part in new Component[] { _completeImage, _textureNumText, _textureBackButton })
        {
            part.transform.SetParent(_textureInformationGameObject.transform);
        }
        // Pieces are added in index order, so _pieceImages[i] is the piece named Piece_i and
        // matches the key index i used in ShowTheCollectionInformation.
        for (int i = 0; i < PiecesOfTexture; i++)
        {
            string pieceName = "Piece_" + i;
            Transform piece = _textureInformationGameObject.transform.Find(pieceName);
            if (piece == null)
            {
                piece = new GameObject(pieceName).transform;
                piece.SetParent(_textureInformationGameObject.transform);
                piece.localScale = Vector3.one;
            }
            _pieceImages.Add(piece.GetComponent<Image>() ?? piece.gameObject.AddComponent<Image>());
        }
        // The detail starts hidden, and Init hides it again, so a reopened screen never starts on
        // a wallpaper's detail.
        _textureInformationGameObject.SetActive(false);
    }

    public void Init([CanBeNull] UnityAction closeAction = null)
    {
        _closeAction = closeAction;
        CommonTools.SetTheButtonListener(_backButton, CloseTheUi);
        CommonTools.SetTheButtonListener(_textureBackButton, CloseTheCollectionInformation);
        _textureInformationGameObject.SetActive(false);
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
        RefreshTheItems();
    }

    /// <summary>
    /// 列表；壁纸表的最后一行是没有解锁时的图片，不是一张壁纸
    /// </summary>
    private void RefreshTheItems()
    {
        // Example: a table of 5 rows gives 4 wallpapers. An empty table gives 0 rather than -1
        // because of Mathf.Max.
        int textureCount = Mathf.Max(0, CSVDataInfo.CollecTextureInfo.Count - 1);
        List<Transform> textures = CommonTools.AddChildrenInLayoutGroup(_textureGrid.transform,
            ResourceManager.CreateAndSetTheUi(null, "ItemForCollectionTextureInformation"), textureCount);
        for (int i = 0; i < textures.Count; i++)
        {
            textures[i].GetComponent<ItemForCollectionTextureInformation>().Init(CSVDataInfo.CollecTextureInfo[i]);
        }

        int othersCount = CSVDataInfo.CollectionForOthersInformation.Count;
        List<Transform> others = CommonTools.AddChildrenInLayoutGroup(_othersGrid.transform,
            ResourceManager.CreateAndSetTheUi(null, "ItemForCollectionOthersInformation"), othersCount);
        for (int i = 0; i < others.Count; i++)
        {
            // Other items are initialised by their index into CollectionForOthersInformation.
            others[i].GetComponent<ItemForCollectionOthersInformation>().Init(i);
        }
    }

    /// <summary>
    /// 显示一张壁纸已经获得的碎片
    /// </summary>
    public void ShowTheCollectionInformation(CollecTextureInformation col)
    {
        int count = CommonTools.GetTheTextureForCollectionNUms(col.CollectionCompleteIcon);
        for (int i = 0; i < _pieceImages.Count; i++)
        {
            string key = CommonTools.GetImageKeyForSingleComplete(col.CollectionCompleteIcon, i);
            // A piece counts as held only when its stored value is exactly 1. The default 0 covers
            // a key that was never set.
            bool isGet = DataEncryption.Get(key, 0) == 1;
            // Pieces that are not held are hidden; held pieces get the sprite named by the same
            // key.
            _pieceImages[i].gameObject.SetActive(isGet);
            if (isGet)
            {
                CommonTools.SetTheSpriteOfImage(_pieceImages[i], ResourceManager.SpriteOfHero(key));
            }
        }
        // The count comes from GetTheTextureForCollectionNUms, not from the piece flags above. The
        // full picture appears only when the count reaches 9. Example: a count of 9 shows it; a
        // count of 8 hides it, and the text reads 8/9.
        _completeImage.gameObject.SetActive(count >= PiecesOfTexture);
        if (count >= PiecesOfTexture)
        {
            CommonTools.SetTheSpriteOfImage(_completeImage, ResourceManager.SpriteOfHero(col.CollectionCompleteIcon));
        }
        CommonTools.SetTheTextString(_textureNumText, count + "/" + PiecesOfTexture);
        CommonTools.SetTheObjsActive(_textureInformationGameObject, true, null);
    }

    private void CloseTheCollectionInformation()
    {
        CommonTools.SetTheObjsActive(_textureInformationGameObject, false, null);
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            // The action is cleared before it runs, the same as in the other panels' close
            // methods.
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }
}
