/*
 * Drives the pre-level ready panel. Init wires the play and back buttons, sets texts, the level
 * and the task target, then opens the panel. The panel's show callback sets up the hero button,
 * stars, tool items and hero portrait. It then shows the guide finger, the hero-selection guide or
 * the ranking list. Playing spends energy, fires the chosen-tools event, closes the panel and
 * loads scene "2"; with no energy it opens the purchase UI and retries. Closing hides the stars
 * and ranking, and Back also clears chosen props. IsHadChose lets tool choices survive one
 * reopening of the panel.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.UI_Scripts.UiManager;
using Debug_Scripts;
using ResourcesScriptableObject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UiForReadyManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored; later ones leave it unchanged.
    /// </summary>
    public static UiForReadyManager Instance;

    [SerializeField] public UiToolsForTabList _uitools;
    /// <summary>
    /// Set by Init and read by the hero, star, guide and ranking steps, so Init must run before
    /// ShowTheReadyNow.
    /// </summary>
    string _level;
    public UnityEvent ToolsChosenEvent = new UnityEvent();
    public UnityEvent HadCHosenToolEvent = new UnityEvent();

    /// <summary>
    /// When true, the next SetTheUiInformation keeps current props and chosen-tool listeners
    /// instead of clearing them. That pass then resets it to false.
    /// </summary>
    public bool IsHadChose;

    public MapRankingManager RankingManager;

    [JetBrains.Annotations.UsedImplicitly]
    void Awake()
    {
        if (Instance == null)
            Instance = this;
        // The panel starts hidden until ShowTheReadyNow opens it.
        _uitools.MyGameObject.SetActive(false);
    }

    /// <summary>
    /// action runs on Back after the close and cleanup. On Play it runs before the close and the
    /// level load.
    /// </summary>
    public void Init(string level, UnityAction action = null)
    {

        _uitools.TaskImages[2].transform.localScale = CommonTools.RoleLevelScaleVector3;
        _level = level;

        CommonTools.SetTheButtonListener(_uitools.PlayButton, () =>
        {
             CommonTools.HumanSound("s_moon_003");
             PlayGameNow(action);
        });
        CommonTools.SetTheTextString(_uitools.TextListUse[0], CSVDataInfo.Language(49),false);
        CommonTools.SetTheTextString(_uitools.TextListUse[1], CSVDataInfo.Language(69), false);
        CommonTools.SetTheTextString(_uitools.TextListUse[2], CSVDataInfo.Language(88));
        CommonTools.SetTheButtonListener(_uitools.BackButton, () =>
            {
                OnlyCloseThisUi(() =>
                {
                    AfterCloseThisUi();
                    if (action != null)
                        action();

                });
               });

        // Records the level on GameManager before the panel reads the task info.
        GameManager.Instance.CurLevelStr = _level;
        TaskInfo taskInfo = GameManager.Instance.taskInfo;

        CommonTools.SetTheTextString(_uitools.TipsNameText, CommonTools.GetTheTipsNameCurrentLevel(_level), 20);
        CommonTools.SetTheTextString(_uitools.TaskTargetText, CSVDataInfo.Language(47) + "： " + taskInfo.targetIntegrals[0], 20);
        CommonTools.SetTheSpriteOfImage(_uitools.TaskImages[0], ResourceManager.SpriteOfHero(taskInfo.LevelInfo.TaskIcon));
        // Hides an active guide finger first; LeaderForThis may show it again once the panel
        // content is filled.
        LeaderStateInThis();
        ShowTheReadyNow();
    }

    /// <summary>
    /// If the level offers another role, the hero button is enabled only when that owned role has
    /// lvl above 0; otherwise it is enabled. All work happens before the first yield.
    /// </summary>
    IEnumerator SetTheHeroButton()
    {
        if (CommonTools.CanUseOtherRole(_level) != null)
        {
            RoleInfo role = CommonTools.GetRoleInfoOfHad(CommonTools.CanUseOtherRole(_level).index);

            _uitools.HeartButton.interactable = role.lvl > 0;
        }
        else
        {
            _uitools.HeartButton.interactable = true;
        }
        CommonTools.SetTheButtonListener(_uitools.HeartButton, ChangeHero);
        yield return null;
    }

    public void ShowTheReadyNow()
    {
        // The panel content is filled by the callback given to ShowTheUi.
        _uitools.ShowTheUi(SetTheInfoOfReadyUi, 0);
    }


    /// <summary>
    /// The tool-item coroutine waits a frame before doing anything, so SetTheHeroNow and
    /// LeaderForThis run before any tool item is set up.
    /// </summary>
    void SetTheInfoOfReadyUi()
    {
        StartCoroutine(SetTheHeroButton());
        CommonTools.CanNotPlayNow(null);
        RefreshStars(CommonTools.GetTheInfoOfLevel(_level));
        StartCoroutine(SetTheUiInformation());
        SetTheHeroNow();
        LeaderForThis();
    }

    /// <summary>
    /// Unless IsHadChose was set, clears props and ToolsChosenEvent listeners so each opening
    /// starts with no tools. Each tool item is then initialised one frame apart.
    /// </summary>
    IEnumerator SetTheUiInformation()
    {
        yield return new WaitForEndOfFrame();
        if (!IsHadChose)
        {
            GameManager.Instance.props.Clear();
            Instance.ToolsChosenEvent.RemoveAllListeners();
        }

        // Children without ItemOfToolsInformationForChose are skipped but still cost a frame.
        for (int i = 0; i < _uitools.GridLayoutGroup.transform.childCount; i++)
        {
            ItemOfToolsInformationForChose items = _uitools.GridLayoutGroup.transform.GetChild(i).GetComponent<ItemOfToolsInformationForChose>();
            if (items != null)
                StartCoroutine(items.Init());
            yield return new WaitForEndOfFrame();
        }

        IsHadChose = false;
    }

    void CloseTheReadyUi()
    {
        OnlyCloseThisUi(AfterCloseThisUi);
    }

    /// <summary>
    /// Cleanup after leaving without playing: drops tool listeners and props, calls CanPlayNow, and
    /// returns to the map only when IsThisSceneIsNeed("2") holds.
    /// </summary>
    void AfterCloseThisUi()
    {
        ToolsChosenEvent.RemoveAllListeners();
        GameManager.Instance.props.Clear();
        CommonTools.CanPlayNow();
        if (!CommonTools.IsThisSceneIsNeed("2"))
            return;
        CommonTools.BackTheMap();
    }

    /// <summary>
    /// A null action is allowed; it becomes the callback of the panel close.
    /// </summary>
    public void OnlyCloseThisUi([JetBrains.Annotations.CanBeNull] UnityAction action)
    {

        CloseTheRank();
        _uitools.CloseTheUi(() =>
        {
            if (action != null)
                action();
        }, 0);
        // Runs right after CloseTheUi is called, not inside its callback.
        ReSetTheStarsState();
    }

    /// <summary>
    /// Needs Enegry above 0. Otherwise the purchase UI's callback calls PlayGameNow again, and that
    /// retry passes no action.
    /// </summary>
    public void PlayGameNow(UnityAction action = null)
    {
        if (CommonTools.Enegry > 0)
        {

            // This path never calls AfterCloseThisUi, so props chosen for the level remain in
            // GameManager when the level scene loads.
            InvokeTheUseToolsEvent();
            LeaderStateInThis();
            if (LevelManager.Instance != null && LevelManager.Instance.Isleader)
            {
                CommonTools.CloseTheGuideUi();
            }

            if (action != null)
                action();
            OnlyCloseThisUi(() =>
            { 
                // The level scene loads inside the close callback, after the panel has closed.
                LoadingManager.LoadLevel("2", false);
            });
        }
        else
        {
            CommonTools.ShowTheEnegryPurchaseUi(() =>
            {
                PlayGameNow();
            });
        }
    }

    /// <summary>
    /// Creates the role chooser under the main canvas the first time, otherwise re-initialises the
    /// existing one; both pass an empty callback.
    /// </summary>
    void ChangeHero()
    {
        if (ChoseTheRoleUiManager.Instance == null)
        {
            Canvas canvas = CommonTools.GetTheCanvas();
            ChoseTheRoleUiManager view = ResourceManager.CreateAndSetTheUi<ChoseTheRoleUiManager>(canvas.transform, ResourceManager.ResourceUisString.ChoseTheRole_UIManagerGameObject.ToString(), 23);
            view.Init(() =>
            {
            });
        }
        else
        {
            ChoseTheRoleUiManager.Instance.Init(() => { });
        }
    }

    /// <summary>
    /// Shows starNum stars without animation, reusing a StarAnimationCtrl under each star image or
    /// creating one. For example, starNum 2 fills StarImages[0] and [1].
    /// </summary>
    void RefreshStars(long starNum)
    {
        for (int i = 0; i < starNum; i++)
        {
            Transform imageTrans = _uitools.StarImages[i].transform;
            StarAnimationCtrl starAnimation = imageTrans.GetComponentInChildren<StarAnimationCtrl>();
            if (starAnimation != null)
            {
                starAnimation.ShowTheStarsNoAnimation(imageTrans);
            }
            else
            {
                StarAnimationCtrl star = ResourceManager.CreateAndSetTheUi<StarAnimationCtrl>(transform, "StarAnimationCtrl");
                star.ShowTheStarsNoAnimation(imageTrans);
            }
        }
        BoxInformation boxInfos = GameManager.Instance.taskInfo.BoxInfors;
        // A box star is drawn only when the level has one that has not been collected, using the
        // first box's image in slot IndexOfBoxStar.
        if (!boxInfos.IsBoxStar)
            return;

        if (boxInfos.IsBoxStarHadGotten)
            return;
        Sprite sprite = CommonTools.GetImageForBox(boxInfos.BoxStars[0]);

        Transform boxImage = _uitools.StarImages[boxInfos.IndexOfBoxStar].transform;
        StarAnimationCtrl boxStar = boxImage.GetComponentInChildren<StarAnimationCtrl>();
        if (boxStar != null)
        {
            boxStar.ShowTheStarsNoAnimation(boxImage, sprite);
        }
        else
        {
            StarAnimationCtrl star = ResourceManager.CreateAndSetTheUi<StarAnimationCtrl>(transform, "StarAnimationCtrl");
            star.ShowTheStarsNoAnimation(boxImage, sprite);
        }
    }

    /// <summary>
    /// Hides every StarAnimationCtrl found under the star images so the next RefreshStars starts
    /// from hidden stars; images without one are skipped.
    /// </summary>
    void ReSetTheStarsState()
    {
        foreach (var star in _uitools.StarImages.Select(starImage => starImage.GetComponentInChildren<StarAnimationCtrl>()).Where(st => st != null))
        {
            star.HideOrShowTheStar(false);
        }
    }

    /// <summary>
    /// If the level offers another role whose owned lvl is 0 or below, a copy raised to lvl 1
    /// becomes GameManager.roleInfo and the owned record stays unchanged. Otherwise the currently
    /// chosen role is used.
    /// </summary>
    public void SetTheHeroNow()
    {
        RoleNamesInfo roleInfos = CommonTools.CanUseOtherRole(_level);
        if (roleInfos != null)
        {
            RoleInfo roleInfo = CommonTools.GetRoleInfoOfHad(roleInfos.index);

            RoleInfo roleInfoCopy = new RoleInfo()
            {
                RoleId = roleInfo.RoleId,
                roleName = roleInfo.roleName,
                chName = roleInfo.chName,
                IconName = roleInfo.IconName,
                lvl = roleInfo.lvl
            };


            if (roleInfoCopy.lvl <= 0)
            {
                roleInfoCopy.lvl = 1;
                GameManager.Instance.roleInfo = roleInfoCopy;

                CommonTools.SetTheSpriteOfImage(_uitools.TaskImages[1], ResourceManager.SpriteOfHero(roleInfoCopy.IconName));
                CommonTools.SetTheSpriteOfImage(_uitools.TaskImages[2], ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevel(roleInfoCopy.lvl)));
                return;
            }
        }

        RoleInfo roleInfoN = CommonTools.GetTheCurrentChosenRoleInformation();
        GameManager.Instance.roleInfo = roleInfoN;
        CommonTools.SetTheSpriteOfImage(_uitools.TaskImages[1], ResourceManager.SpriteOfHero(roleInfoN.IconName));
        CommonTools.SetTheSpriteOfImage(_uitools.TaskImages[2], ResourceManager.SpriteOfHero(CommonTools.GetTheRoleLevel(roleInfoN.lvl)));
    }

    //使用道具
    void InvokeTheUseToolsEvent()
    {    //每次扣除体力
        CommonTools.CutEnergy();
        // Tool listeners run once and are removed, so a retried start does not apply them twice.
        ToolsChosenEvent.Invoke();
        ToolsChosenEvent.RemoveAllListeners();
        // Non-empty props record the start as item use; otherwise it is recorded as base.
        if (GameManager.Instance.props.Count > 0)   //带了道具
        {
            PlayerDataUtil.LogError("游戏开始使用道具");
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItem);
        }
        else
        {
            PlayerDataUtil.LogError("游戏开始扣除体力");
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeBase);
        }
    }

    /// <summary>
    /// Both ranking helpers do nothing when no RankingManager is assigned.
    /// </summary>
    void ShowRankList()
    {
        if (RankingManager != null)
            StartCoroutine(RankingManager.ShowMapRanking(_level));
    }

    void CloseTheRank()
    {
        if (RankingManager != null)
            RankingManager.CloseTheRankingLevel();
    }

    public void LeaderStateInThis()
    {
        if (FingerForLeaderManager.Instance != null && FingerForLeaderManager.Instance.gameObject.activeSelf)
            FingerForLeaderManager.Instance.SetState(false);
    }

    /// <summary>
    /// With the guide flag set, points at Play and locks Back and the hero button. Else, for level
    /// "12" with GetTheInfoOfLevel("12") at 0 or less, shows the hero-selection guide. Otherwise it
    /// shows the ranking.
    /// </summary>
    public void LeaderForThis()
    {
        if (LevelManager.Instance != null && LevelManager.Instance.Isleader)
        {
            CommonTools.ShowTheFingerForLeader(_uitools.PlayButton.transform.position);
            ReSetTheButtonState(false);
            CommonTools.IsGuideUiManagerUseRaycast = false;
            if (GuideUiManager.Instance != null)
            {
                // Last sibling is drawn on top, so the guide UI sits above this panel.
                GuideUiManager.Instance.transform.SetAsLastSibling();
            }
        }
        else if (_level == "12" && CommonTools.GetTheInfoOfLevel("12") <= 0)
        {
            ShowTheLeadForSelectHero();
        }
        else
        {
            ShowRankList();
        }
    }

    /// <summary>
    /// With enable true it also removes the finger and closes the panel through CloseTheReadyUi,
    /// map return included. Either way both buttons take enable as interactable.
    /// </summary>
    public void ReSetTheButtonState(bool enable)
    {
        if (enable)
        {
            CommonTools.CloseTheFingerFOrLeader();
            CloseTheReadyUi();
        }
        _uitools.BackButton.interactable = enable;
        _uitools.HeartButton.interactable = enable;
    }

    //第二次引导模块（选择精灵）
    void ShowTheLeadForSelectHero()
    {
        // One callback clears the guide flag and hides the pointer effect. The other sets the flag
        // and creates that effect below the hero button, scaled by -100.
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(9), () =>
        {
            LevelManager.Instance.Isleader = false;
            if (_heroPointerEffect != null)
            {
                _heroPointerEffect.gameObject.SetActive(false);
            }
        }
            , () =>
            {
                LevelManager.Instance.Isleader = true;
                _heroPointerEffect = CommonTools.CreatAParticle(transform, "eff_zhishi", 10);
                _heroPointerEffect.position = _uitools.HeartButton.transform.position + new Vector3(0, -0.5f, 0);
                _heroPointerEffect.localScale = -Vector3.one * 100;
            }
            );
    }




    /// <summary>
    /// Null until the hero-selection guide creates the effect.
    /// </summary>
    private Transform _heroPointerEffect;
}
