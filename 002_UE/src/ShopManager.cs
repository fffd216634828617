/*
 * Shows a jewel shop. Init loads the shop table if it is missing or empty, wires the back and
 * jewel buttons, shows the panel and calls Refresh. Refresh draws one row per table entry from a
 * cached ShopItem template and enables each buy button only when the jewel count covers the price.
 * Buy spends the jewels, adds the row's count to the tool stock at index info.Type, marks item and
 * diamond data for upload, shows a reward tip and refreshes again. The static Instance points at
 * the first live shop and is cleared when that shop is destroyed.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 商店：用宝石购买道具（表 mapInfo/ShopMsgAndroid，type 为道具的序号），
/// 宝石不足的时候打开宝石商店（AdditionManager，真实支付）。
/// 每一行是预制体 "ShopItem"，子物体 ShopName/ShopCount/ShopValue/Explain(Text)、Icon(Image)、BuyButton(Button)。
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Text _tipsNameText;
    [SerializeField] private Text _jewelText;
    [SerializeField] private Button _jewelButton;
    [SerializeField] private Button _backButton;
    [SerializeField] private GridLayoutGroup _gridLayoutGroup;

    /// <summary>
    /// Created on the first Refresh and reused after that as the template for every row.
    /// </summary>
    private Transform _itemPrefab;
    private UnityAction _closeAction;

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

    public void Init([CanBeNull] UnityAction closeAction = null)
    {
        _closeAction = closeAction;
        // The table is loaded only when it is missing or empty; a table that is already loaded is
        // reused.
        if (CSVDataInfo.ShopMsgInfos == null || CSVDataInfo.ShopMsgInfos.Count == 0)
        {
            CSVDataInfo.GetShopMsg();
        }
        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(137));
        CommonTools.SetTheButtonListener(_backButton, CloseTheUi);
        // Refresh is passed to the jewel purchase, so the jewel label and the buy buttons update
        // after jewels are bought.
        CommonTools.SetTheButtonListener(_jewelButton, () => { CommonTools.ShowTheJewelPurchase(Refresh); });
        CommonTools.SetTheObjsActive(_myGameObject, true, null);
        Refresh();
    }

    /// <summary>
    /// 刷新宝石数量和每一行能否购买
    /// </summary>
    public void Refresh()
    {
        CommonTools.SetTheTextString(_jewelText, CommonTools.Jewel);
        if (_itemPrefab == null)
        {
            _itemPrefab = ResourceManager.CreateAndSetTheUi(null, "ShopItem");
        }
        List<ShopMsgInfo> infos = CSVDataInfo.ShopMsgInfos;
        // Rows are paired with table entries by index, so row i shows infos[i].
        List<Transform> items = CommonTools.AddChildrenInLayoutGroup(_gridLayoutGroup.transform, _itemPrefab, infos.Count);
        for (int i = 0; i < items.Count; i++)
        {
            FillTheItem(items[i], infos[i]);
        }
    }

    private void FillTheItem(Transform item, ShopMsgInfo info)
    {
        CommonTools.SetTheTextString(GetChild<Text>(item, "ShopName"), info.Shopname);
        CommonTools.SetTheTextString(GetChild<Text>(item, "ShopCount"), "× " + info.Shopcount);
        CommonTools.SetTheTextString(GetChild<Text>(item, "ShopValue"), info.Shopvalue);
        CommonTools.SetTheTextString(GetChild<Text>(item, "Explain"), info.Explain);
        CommonTools.SetTheSpriteOfImage(GetChild<Image>(item, "Icon"), ResourceManager.SpriteOfHero(info.Shopicon));
        Button buy = GetChild<Button>(item, "BuyButton");
        // Example: with 50 jewels, a 60-jewel item gets a disabled button and a 50-jewel item an
        // enabled one, because the test is >=.
        buy.interactable = CommonTools.Jewel >= info.Shopvalue;
        // Each row's closure captures its own info, so the listener buys that row's item.
        CommonTools.SetTheButtonListener(buy, () => { Buy(info); });
    }

    /// <summary>
    /// Finds a named child and returns its component of type T. A missing child is created under
    /// parent with unit scale, and a missing component is added, so a row lacking a part still gets
    /// an object to write to.
    /// </summary>
    private static T GetChild<T>(Transform parent, string childName) where T : Component
    {
        Transform child = parent.Find(childName);
        if (child == null)
        {
            child = new GameObject(childName).transform;
            child.SetParent(parent);
            child.localScale = Vector3.one;
        }
        return child.GetComponent<T>() ?? child.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// 宝石购买道具
    /// </summary>
    private void Buy(ShopMsgInfo info)
    {
        // The price is checked again at the moment of buying. With too few jewels, the jewel
        // purchase opens with Refresh as its callback and nothing is bought.
        if (CommonTools.Jewel < info.Shopvalue)
        {
            CommonTools.PurchseTheJewel(Refresh);
            return;
        }
        // Type is used as an index into the tool stock, so a value outside 0..ToolsNum.Count-1 is
        // logged and no jewels are spent.
        if (info.Type < 0 || info.Type >= CommonTools.ToolsNum.Count)
        {
            Debug.LogWarning("ShopManager: unknown item type " + info.Type);
            return;
        }
        // Example: with 100 jewels, a price of 30, a count of 5 and a stock of 2, the result is 70
        // jewels and a stock of 7.
        CommonTools.Jewel -= info.Shopvalue;
        CommonTools.SetTheToolsNumInformation(info.Type, CommonTools.GetTheToolsNumInformation(info.Type) + info.Shopcount);
        DataEyeStatistics.buyTools(info.Shopname, info.Shopcount, info.Shopvalue, "商店");
        // Both flags are set because this purchase changes both the item stock and the diamond
        // count.
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItem | DatTypeNeed.DataTypeDiamon);
        PlayerDataUtil.LogError("上传商店购买道具");
        CommonTools.ShowTheTipsForGetObject(CSVDataInfo.Language(148), "获得" + info.Shopname + info.Shopcount + "个",
            string.Empty, info.Shopicon, null);
        Refresh();
    }

    public void CloseTheUi()
    {
        CommonTools.SetTheObjsActive(_myGameObject, false, () =>
        {
            UnityAction action = _closeAction;
            _closeAction = null;
            if (action != null) action();
        });
    }
}
