/*
 * Fills one activity info row from an ActiveTeachInformationIn entry. The icon goes into the first
 * task image, and the title, short description and full description, looked up through
 * CSVDataInfo.Language, go into the first three texts, with the title in white.
 */
using UnityEngine;

/// <summary>
/// 活动简要信息的总的提示界面
/// </summary>
public class ItemForTheTeachInformation : MonoBehaviour
{
    [SerializeField] private UiToolsForTabList _uiTools;

    public void Init(ActiveTeachInformationIn info)
    {
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(info.IconForInformation));
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(info.TipsNameIndex), Color.white);
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(info.DescriptionIndex));
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CSVDataInfo.Language(info.AllDescriptionIndex));
    }
}
