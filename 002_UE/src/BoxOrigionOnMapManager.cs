/*
 * A map placeholder that registers itself by name in BoxPlaceDictionary, keeping the first one on
 * duplicate names. InitBox hides its child box once collected, or otherwise creates or
 * reinitialises it.
 */
using UnityEngine;
public class BoxOrigionOnMapManager : MonoBehaviour
{
    bool isGet = false;
    private void Awake()
    {
        if (!CommonTools.BoxPlaceDictionary.ContainsKey(name))
        {
            CommonTools.BoxPlaceDictionary.Add(name, this);
        }
    }

	public void InitBox()
	{
		string[] splitNames = name.Split('_');

		// The number after the last '_' is the row index, e.g. "Box_3" gives 3.
		int index = int.Parse(splitNames[splitNames.Length - 1]);

		if (index >= CSVDataInfo.GiftBoxAfterLevelInfor.Count)
		{
			return;
		}

		string hadGetKeyName = CSVDataInfo.GiftBoxAfterLevelInfor[index].KeyForGiftHadGotten;

		isGet = DataEncryption.Get(hadGetKeyName, 0) == 1;

		BoxOnMapUiManager box = transform.GetComponentInChildren<BoxOnMapUiManager>();

		if (isGet)
		{
			if (box != null)
				box.gameObject.SetActive(false);

			return;
		}

		if (box == null)
		{
			box = ResourceManager.CreateAndSetTheUi<BoxOnMapUiManager>(transform, "BoxObjectOnMapUiManagerGamebject");

			box.Init(index, hadGetKeyName);
		}
		else
		{
			box.Init(index, hadGetKeyName);
		}
	}
}
