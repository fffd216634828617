/*
 * Fills one collection-album slot. It counts the recorded pieces of the given collection, then
 * shows either that collection's icon or, with zero pieces, the icon of the last CollecTextureInfo
 * row, plus a "collected/total" counter, and wires the slot's Button. The count is kept in a field
 * that the click handler and the raycast filter both read later, so Init must run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JetBrains.Annotations;
public class ItemForCollectionTextureInformation :  MonoBehaviour,ICanvasRaycastFilter {

    [SerializeField] private Image myImage;//对应的显示图
    [SerializeField] private TextInImages _numText;//解锁到那一步的数值
    private int _collectedPieces;//显示是否已经解锁了此集图

    /// <summary>
    ///集图Tex初试化
    /// </summary>
    /// <param name="col">Col.</param>
    [UsedImplicitly]
    public void Init (CollecTextureInformation col) {
        // The count is read only here; Init has to run again before newly collected pieces appear.
        _collectedPieces = CountCollectedPieces (col);
        //进行集图控件的初始化
        //如果已经解锁
        CommonTools.SetTheSpriteOfImage (myImage,
            ResourceManager.SpriteOfHero (_collectedPieces > 0
                ? col.CollectionIcon
                : CSVDataInfo.CollecTextureInfo[CSVDataInfo.CollecTextureInfo.Count - 1].CollectionIcon));
        //显示文字
        _numText.gameObject.SetActive (_collectedPieces > 0);
        if (_collectedPieces > 0) {
            // For example, 3 collected pieces with PiecesOfTexture 9 shows "3/9".
            _numText.ShowText (_collectedPieces + "/" + ShowTheCollectionTextureManager.PiecesOfTexture);
        }
        myImage.color = _collectedPieces > 0 ? Color.grey : Color.white;

        //给图标添加一个点击事件
        SetButtonAction (col);
    }

    /// <summary>
    /// 显示这个集图的记录流程
    /// </summary>
    /// <param name="col"></param>
    /// <returns></returns>
    private int CountCollectedPieces (CollecTextureInformation col) {
        return CommonTools.GetTheTextureForCollectionNUms (col.CollectionCompleteIcon);
    }

    #region 3,进行内容的图标事件的添加
    /// <summary>
    /// 进行内容的图标事件的添加
    /// </summary>
    private void SetButtonAction (CollecTextureInformation col) {
        CommonTools.SetTheButtonListener(GetComponent<Button> (), delegate {
			// Entries without a completion icon ignore clicks and play no sound.
			if (string.IsNullOrEmpty (col.CollectionCompleteIcon)) return;
			if (_collectedPieces<=0) {
				SoundControl.Instance.PlaySound ("SM01_014_SE",SoundControl.BaseSoundVolumeNum);
				return;
			}
			SoundControl.Instance.PlaySound ("SM01_013_SE",SoundControl.BaseSoundVolumeNum);
            ShowTheCollectionTextureManager.Instance.ShowTheCollectionInformation (col);
        });
    }

    #endregion
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Only slots with at least one piece pass the raycast filter.
        return _collectedPieces>0;
    }
}
