/*
 * Shows a lose panel that pauses the game, suggests one tool from the tools purchase table and
 * offers two exits. Init stops time, picks a tool index, fills the panel texts and icon, binds
 * both buttons, shows the panel and remembers the current level. The map button closes the panel
 * and returns to the map. The retry button closes it, restores time and opens the ready panel for
 * the remembered level.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

public class LoseNotContinueManager : MonoBehaviour {
    /// <summary>
    /// Only the first instance to wake sets this; later instances leave it unchanged.
    /// </summary>
    public static LoseNotContinueManager Instance;

    [SerializeField] private UiToolsForTabList _uiTools;

    //待机关卡
    private string _level;

    //判断是否达标
    private List<int> indexInts
    {
        get
        {
            // Recomputed on every read; a task icon not matched by the switch yields an empty
            // list.
            var taskInfo = GameManager.Instance.taskInfo;
            var taskIcon = taskInfo.LevelInfo.TaskIcon;
            var list = new List<int>();
            switch (taskIcon)
            {
                case "LC_ClearingConditions00":
                    list = new List<int>(){6};
                    break;
                case "LC_ClearingConditions01":
                   list = new List<int>();
                    break;
                case "LC_ClearingConditions02":
                    list = new List<int>(){3,4,7,2,5,0};
                    break;
                case "LC_ClearingConditions03":
                    list = new List<int>(){0,1};
                    break;
                case "LC_ClearingConditions04":
                    list = new List<int>(){5,2};
                    break;
                case "LC_ClearingConditions05":
                    list = new List<int>(){3,4,7};
                    break;
                case "LC_ClearingConditions06":
                case "LC_ClearingConditions06_3":
                case "LC_ClearingConditions06_4":
                case "LC_ClearingConditions08":
                case "LC_ClearingConditions09":
                case "LC_ClearingConditions10":
                    list = new List<int>(){5,2,3};
                    break;
                case "LC_ClearingConditions06_1":
                case "LC_ClearingConditions06_2":
                    list = new List<int>(){4,7,3};
                    break;
                case "LC_ClearingConditions07":
                    list = new List<int>();
                    break;
                case "LC_ClearingConditions07_1":
                    list = new List<int>(){3,7,2,5,0};
                    break;
            }
            // The icon's list stands while any task still has a count left; otherwise a score
            // below the first target replaces it with {6}, e.g. LC_ClearingConditions03 with every
            // count at zero and too few points gives {6} instead of {0,1}.
            if(taskInfo.taskDic.Any(vl =>vl.Value.taskCount>0)) return list;
            if (taskInfo.Integeral < taskInfo.targetIntegrals[0]) list = new List<int>() {6};
            return list;
        }
    }

    [UsedImplicitly]
    private void Awake() {
        if(Instance==null) Instance=this;
        _uiTools.MyGameObject.SetActive(false);
    }

    public void Init() {
        // While the panel object is active a second call returns at once, so it neither repicks
        // the tool nor pauses again.
        if(_uiTools.gameObject.activeSelf) return;
        // Time stays frozen until Retry sets it back to 1.
        Time.timeScale = 0f;
        var toolsCount = indexInts.Count > 0 ? indexInts.Count : CSVDataInfo.ToolsPurchaseInfo.Count;
        // Integer Random.Range excludes its maximum, so list {5,2} draws 0 or 1 and gives index 5
        // or 2; an empty list lets any table row be chosen.
        var index = indexInts.Count>0?indexInts[Random.Range(0, toolsCount)]:Random.Range(0, toolsCount);
        _level = GameManager.Instance.CurLevelStr;
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CommonTools.GetTheTipsNameCurrentLevel(_level), 25);
        CommonTools.SetTheTextString(_uiTools.TaskDescriptionText, CSVDataInfo.Language(87));
        // Shows the current score value in the target text.
        CommonTools.SetTheTextString(_uiTools.TaskTargetText,GameManager.Instance.taskInfo.Integeral );
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(81), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(80), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[2], CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[index].ToolsNeedShowDescriptionIndex));
        CommonTools.SetTheTextString(_uiTools.TextListUse[3], CSVDataInfo.Language(70), false, 0);
        CommonTools.SetTheTextString(_uiTools.TextListUse[4], CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[index].ToolsNameLanguageIndex), false);
        CommonTools.SetTheTextString(_uiTools.TextListUse[5], CSVDataInfo.Language(71));


        CommonTools.SetTheButtonListener(_uiTools.PlayButton, GoToMapMenu);
        CommonTools.SetTheButtonListener(_uiTools.RetryButton, RetryGameNow);
        var spriteName = CSVDataInfo.ToolsPurchaseInfo[index].ToolsIcon;
        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0],ResourceManager.SpriteOfHero(spriteName));
        _uiTools.ShowTheUi(() => {},0);
    }

    public void GoToMapMenu() {
        CommonTools.HumanSound("s_moon_027");
        // The sound plays first, and the return to the map runs as the close callback.
        _uiTools.CloseTheUi(CommonTools.BackTheMap);
    }

    public void RetryGameNow() {
        CommonTools.HumanSound("s_moon_024");
        _uiTools.CloseTheUi(Retry);
    }

    private void Retry() {
        // Undoes the pause set in Init before the ready panel opens.
        Time.timeScale = 1;
        CommonTools.ShowTheReadyUi(_level);
    }
}
