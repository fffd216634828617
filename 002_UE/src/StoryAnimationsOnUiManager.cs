/*
 * Chooses the guide sequence for a level, by exact level string, either after the level is
 * completed or when its map button is clicked. Each method wraps the optional callback in a local
 * Done. It then passes Done to CommonTools.ShowTheGuideUI with a guide id, or calls Done at once
 * for any unlisted level. On click, a guide appears only while CommonTools.GetTheInfoOfLevel
 * returns 0 or less for that level.
 */
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Description:  与大地图上的动画剧情有关系的内容，会一直缓存此功能，直到退出游戏才会销毁
/// </summary>
public class StoryAnimationsOnUiManager
{
    public static bool IsStoryNow;

    private static Dictionary<string, int> _positionForDestroyNow;
    private static Dictionary<string, int> _positionForDestroyLater;

    // 通关某一关前出现的剧情
    public static void WhenCompleteTheLevelToNext(string level, UnityAction act = null)
    {
        // Done captures act, so a null act does nothing when the guide ends.
        void Done()
        {
            act?.Invoke();
        }

        // Keys must match exactly: "1" matches, but "01" falls to default and runs Done
        // immediately.
        switch (level)
        {
            case "1":
                // Level 1 has two completion guides: id 1 while its info is 0 or less, otherwise
                // id 2.
                if (CommonTools.GetTheInfoOfLevel(level) <= 0) 
                    CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(1), Done);
                else
                    CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(2), Done);

                break;

            case "10":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(5), Done);
                break;
            case "11":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(7), Done);
                break;
            // For example, level "21" shows guide 10 here but guide 9 when its button is clicked.
            case "21":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(10), Done);
                break;
            case "45":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(12), Done);
                break;
            case "60":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(14), Done);
                break;
            case "75":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(16), Done);
                break;
            case "80":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(18), Done);
                break;
            case "90":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(19), Done);
                break;
            case "105":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(21), Done);
                break;
            case "120":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(23), Done);
                break;
            default:
                Done();
                break;
        }
    }

    // 在大地图上点击关卡按钮时的引导
    public static void OnClickTheLevelStory(string level, UnityAction act = null)
    {
        void Done()
        {
            act?.Invoke();
        }

        // A level whose info is above 0 skips every click guide and runs act at once.
        if (CommonTools.GetTheInfoOfLevel(level) > 0)  
        {
            Done();
            return;
        }

        switch (level)
        {
            // Level 11 also has a completion guide: 6 shows on click, 7 on completion.
            case "11":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(6), Done);
                break;
            case "21":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(9), Done);
                break;
            case "31":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(11), Done);
                break;
            case "46":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(13), Done);
                break;
            case "61":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(15), Done);
                break;
            case "76":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(17), Done);
                break;
            case "91":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(20), Done);
                break;
            case "106":
                CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(22), Done);
                break;
            default:
                Done();
                break;
        }
    }
}
