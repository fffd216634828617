/*
 * Holds global debug switches for test builds. When OpenAllLevel is on, its coroutine writes save
 * data one frame at a time: jewels, every tool count, the butterfly lock value and three-star
 * records for the chosen levels. It then loads the map scene.
 */
using System.Collections;
using System.Linq;
using Assets.Scripts.UI_Scripts.UiManager;
using UnityEngine;

public static class ApkForDebugTest
{
    public static bool QuicklyEndNow;       //在兼容性测试中进行快速的使用
    //是否开启开发测试
    //true 是开启
    //false 是关闭
    public static bool OpenAllLevel;
    public static bool NotCutenegryAndJewel;

    //角色
    public static bool IsOpenAllRole;
    public static int OpenRoleCount = 12;
    public static bool IsOpenGuide;
    //解锁所有的关卡

    public static IEnumerator OpenAllLevelInfo(int level)
    {
        if (!OpenAllLevel)      //关闭使用
            yield break;

        CommonTools.Jewel = 800;
        int toolsCount = CommonTools.ToolsNum.Count;
        for (int i = 0; i < toolsCount; i++)
        {
            // Each tool write waits one frame, so N tools take at least N frames.
            yield return new WaitForEndOfFrame();
            string key = CommonTools.GetkeyForTheTool(i);
            DataEncryption.Set(key, 9);
        }

        yield return new WaitForEndOfFrame();
        DataEncryption.Set<int>(CommonTools.KeyForButterflyLevelLock, 5);
        // Keeps ids whose GetTheLevel(...).x is at most level and which do not contain "ac". For
        // example, level 5 keeps every id whose x is 5 or less.
        var leveInfos = CSVDataInfo.LvlInfo.Where(item => CommonTools.GetTheLevel(item.x).x <= level && !item.x.Contains("ac")).ToList();
        for (int i = 0; i < leveInfos.Count; i++)
        {
            LvlInfo lvlInfo = leveInfos[i];
            yield return new WaitForEndOfFrame();
            CommonTools.AddLevelInfoToList(lvlInfo.x, 3,8000, 1);
        }
        LoadingManager.LoadLevel(SceneManager.SceneMap, false);
    }
}
