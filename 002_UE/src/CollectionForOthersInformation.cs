/*
 * Holds one collectible's display data: an item id, two integer text indexes from different
 * tables, a string key used in settings, and an icon name.
 */
using UnityEngine;

public class CollectionForOthersInformation
{

	/// <summary>
	/// CollectId is the integer used to check whether this item has been obtained.
	/// </summary>
	[CSVColumnAttributer("CollectId")]/*道具ID用来查找这个ID是否获得*/
	public int CollectId;
	[CSVColumnAttributer("DescriptionIndex")]/*文本类型，属于标题的语言表格*/
	public int DescriptionIndex;
	[CSVColumnAttributer("CollectionDescriptionInformationIndex")]/*文本类型，属于description表中的文本表格*/
	public int CollectionDescriptionInformationIndex;
	/// <summary>
	/// A string key under which the obtained state of the item is stored in settings.
	/// </summary>
	[CSVColumnAttributer("CollectionKeyForSetInfo")]/*设置种获取道具的key值*/
	public string CollectionKeyForSetInfo;
	[CSVColumnAttributer("CollectionIconName")]/*图片名字显示而已，可以在collectionTexture里配置缩略图*/
	public string CollectionIconName;


	public CollectionForOthersInformation()
	{
		
	}
}
