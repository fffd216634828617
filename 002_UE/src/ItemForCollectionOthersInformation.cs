/*
 * Sets up one collection list item from the row at a given index of
 * CSVDataInfo.CollectionForOthersInformation, filling its icon, three texts and a click handler.
 * Clicking passes that row to CollectionOthersInformationUiManager, creating the manager under the
 * canvas when no Instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemForCollectionOthersInformation : MonoBehaviour
{
    [SerializeField]private Image myImage;
    [SerializeField]private List<Text> collectionInformation;

    [UsedImplicitly]
    public void Init(int index)
    {
        var collectInfo = CSVDataInfo.CollectionForOthersInformation;
        // An index at or past the table's end returns early, leaving the item's texts, icon and
        // listener unchanged.
        if (index>=collectInfo.Count) 
            return;

        CommonTools.SetTheSpriteOfImage(myImage, ResourceManager.SpriteOfHero(collectInfo[index].CollectionIconName));
        CommonTools.SetTheTextString(collectionInformation[0], CSVDataInfo.Language(collectInfo[index].DescriptionIndex));
        // Slot 1 gets the same language entry, 1, for every item.
        CommonTools.SetTheTextString(collectionInformation[1], CSVDataInfo.Language(1));
        CommonTools.SetTheTextString(collectionInformation[2], CommonTools.GetTheCollectionNumber(collectInfo[index].CollectionKeyForSetInfo));

        CommonTools.SetTheButtonListener(GetComponent<Button>(), () => { ShowTheCollectionInfor(collectInfo[index]); });
    }

    static void ShowTheCollectionInfor(CollectionForOthersInformation col)
    {
        if (CollectionOthersInformationUiManager.Instance == null)
        {
            var uim=ResourceManager.CreateAndSetTheUi<CollectionOthersInformationUiManager>(
                CommonTools.GetTheCanvas().transform, "CollectionOthersInformation_UIManagerGameObject", 20);
            uim.Init(col);
        }
        else
        {
            CollectionOthersInformationUiManager.Instance.Init(col);
        }
    }
}
