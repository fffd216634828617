/*
 * Runs the game screen's pause panel. Init pauses time, syncs the sound and music icons, fills the
 * texts, wires the buttons and shows the panel. Retry and quit both go through the
 * ChangeEnegryForGameManager dialog, which is created on demand and whose Init receives the action
 * to run afterwards. Back closes the panel with CommonTools.CanPlayNow as its callback, retry
 * closes it with no callback, and quit closes it with BackTheMap.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Description: 游戏界面的暂停界面管理器
/// </summary>
public class StopGameUiManager : MonoBehaviour
{
    public static StopGameUiManager Instance;

    [SerializeField] private UiToolsForTabList _uiTools;

    [UsedImplicitly]
    private void Awake()
    {
        // The first instance keeps Instance. Later instances never replace it, but each still
        // hides its own panel.
        if (Instance == null) Instance = this;
        _uiTools.MyGameObject.SetActive(false);
    }

    public void Init()
    {
        // An open panel is left as is, so the time scale, texts and listeners are not set again.
        if (_uiTools.MyGameObject.activeSelf) return;
        CommonTools.CanNotPlayNow(() => { Time.timeScale = 0f; });
        CommonTools.InitTheSoundState(SoundControl.Instance.VolumeSound, _uiTools.HeartButton.GetComponent<Image>());
        CommonTools.InitTheMusicState(SoundControl.Instance.VolumeSoundBG, _uiTools.RankButton.GetComponent<Image>());
        CommonTools.SetTheTextString(_uiTools.TipsNameText, CSVDataInfo.Language(75), 25);
        CommonTools.SetTheTextString(_uiTools.TextListUse[0], CSVDataInfo.Language(80));
        CommonTools.SetTheTextString(_uiTools.TextListUse[1], CSVDataInfo.Language(79));
        CommonTools.SetTheTextString(_uiTools.TaskTargetText, GameManager.Instance.taskInfo.targetIntegrals[0]);
        CommonTools.SetTheButtonListener(_uiTools.BackButton, () => { _uiTools.CloseTheUi(CommonTools.CanPlayNow); });
        CommonTools.SetTheButtonListener(_uiTools.PlayButton, OnClickTheQuitButton);
        CommonTools.SetTheButtonListener(_uiTools.RetryButton, OnClickTheRetryButton);
        // RankButton toggles background music and HeartButton toggles sound; both icons were
        // synced to the current volumes above.
        CommonTools.SetTheButtonListener(_uiTools.RankButton, SetTheBgMusicState);
        CommonTools.SetTheButtonListener(_uiTools.HeartButton, SetTheSoundState);

        CommonTools.SetTheSpriteOfImage(_uiTools.TaskImages[0], ResourceManager.SpriteOfHero(GameManager.Instance.taskInfo.LevelInfo.TaskIcon));

        _uiTools.ShowTheUi(() => { });
    }
    
    

    public void OnlyCloseTheStopUi()
    {
        _uiTools.CloseTheUi();
    }
    
    public void OnClickTheRetryButton()
    {
        GetChangeEnegryGameManager().Init(() =>
        {
            //统计重来按钮
            DataEyeStatistics.FailLevel(GameManager.Instance.CurLevelStr);
            // 音效
            CommonTools.HumanSound("s_moon_026");
            // Closes without a callback, so CanPlayNow is not passed here as it is for Back. The
            // ready screen for the same level follows.
            OnlyCloseTheStopUi();
            CommonTools.ShowTheReadyUi(GameManager.Instance.CurLevelStr);
        });
    }

    public void OnClickTheQuitButton()
    {
        GetChangeEnegryGameManager().Init(ShowSettingTable);
    }

    private ChangeEnegryForGameManager GetChangeEnegryGameManager()
    {
        // Reuses the existing dialog; otherwise creates it from the prefab under this panel's
        // parent.
        if (ChangeEnegryForGameManager.Instance != null) return ChangeEnegryForGameManager.Instance;
        var thisUi =
            ResourceManager.CreateAndSetTheUi<ChangeEnegryForGameManager>(transform.parent, "SureToChangeTheEnegryGameObject");
        thisUi.gameObject.SetActive(true);
        // Returns the static Instance rather than thisUi, so the result relies on activating the
        // new object having set that Instance.
        return ChangeEnegryForGameManager.Instance;
    }

    private void SetTheSoundState()
    {
        var volume = SoundControl.Instance.VolumeSound;
        var obj = _uiTools.HeartButton.GetComponent<Image>();
        // Toggles the setting: a volume of exactly 0 requests 1, and any other volume, such as
        // 0.7, requests 0.
        CommonTools.InitTheSoundState(Math.Abs(volume) <= 0f ? 1 : 0, obj);
    }

    private void SetTheBgMusicState()
    {
        var volume = SoundControl.Instance.VolumeSoundBG;
        var obj = _uiTools.RankButton.GetComponent<Image>();
        CommonTools.InitTheMusicState(Math.Abs(volume) <= 0f ? 1 : 0, obj);
    }

    public void ShowSettingTable()
    {
        //统计退出按钮
        DataEyeStatistics.FailLevel(GameManager.Instance.CurLevelStr);
        // 音效
        CommonTools.HumanSound("s_moon_027");
        // Like retry, quitting counts the level as failed, but the close callback returns to the
        // map.
        _uiTools.CloseTheUi(CommonTools.BackTheMap);
    }
}
