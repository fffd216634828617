/*
 * Drives the level map: it filters taps on level nodes through an unlock gate and runs scripted
 * tutorial guides tied to specific levels. A level tap arrives as a string through OnTapEvent,
 * passes the CanNotPlayGameNow and unlock checks in OnTapLevel, and then opens the story and ready
 * UI. SwitchTheLevelToLeader picks the first level in _leaderList that has no positive record and
 * starts ShowTheLeader, which routes to a per-level guide coroutine. The guides share the marker
 * transforms, the _timesClick step counter and the CanNotPlayGameNow flag. Most guides end by
 * calling actionEnd, which clears Isleader, closes the guide finger and runs the caller's
 * continuation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using JetBrains.Annotations;
using UI_For_Role_OR_Level;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Singleton handle; Awake sets it only when empty, and OnDestroy sets it back to null.
    /// </summary>
    public static LevelManager Instance;

    /// <summary>
    /// When true, OnTapLevel skips both the unknown-level fallback and the unlock gate, so any
    /// tapped id goes straight to the story and ready UI.
    /// </summary>
    [SerializeField] public bool OpenAllLevel;
    /// <summary>
    /// Starts true, so every tap is ignored until a guide (for example the level 2 guide) sets it
    /// to false; several guides set it back to true while they run.
    /// </summary>
    public bool CanNotPlayGameNow = true;
    public static SelfLvlInfo CurLastSelfLvlInfo;

    [SerializeField] public GameObject AllLevelGameObject;
    /// <summary>
    /// Carries the tapped level id; OnTapLevel is subscribed in Start and removed in OnDestroy.
    /// </summary>
    public UnityEvent<string> OnTapEvent = new UnityEvent<string>();

    /// <summary>
    /// Levels that own a guide, in the order SwitchTheLevelToLeader checks them; each id must have
    /// a matching case in ShowTheLeader's switch.
    /// </summary>
    private List<string> _leaderList = new List<string>() { "1", "2", "3", "4", "8", "9", "16" };
    /// <summary>
    /// True only while a guide started by ShowTheLeader is running; actionEnd clears it.
    /// </summary>
    public bool Isleader;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    [UsedImplicitly]
    void Start()
    {
        OnTapEvent.AddListener(OnTapLevel);
    }

    private void OnTapLevel(string level)
    {
        // Taps are dropped, not queued, while this flag is set.
        if (CanNotPlayGameNow)
        {
            return;
        }

        if (OpenAllLevel)
        {
        }
        else if (CSVDataInfo.LvlInfo.All(item => item.x != level))
        {
            // An id with no entry in CSVDataInfo.LvlInfo falls back to level 1, which is always
            // playable.
            level = "1";
        }
        else if (level != "1" && !ActiveLevelTools.IsTheLevelActive(level))
        {
            // Unlock gate. x is the main level and y the sub-level. A level opens only when the
            // step before it has a recorded value above zero. An event level ("ac_r_m_i") is gated
            // by its own button instead (SelfLvlInfoForActive.EndDo: levelOpenNow).
            Vector3 levelVector3 = CommonTools.GetTheLevel(level);

            // Trace: for a main level such as x=5, y=0 the tap passes if the record for "5" or for
            // "4" is nonzero. For "5_1" it passes if "5" or "5_1" is nonzero. For "5_3" it needs
            // "5_2" to be nonzero.
            if (levelVector3.y <= 0)
            {
                if (CommonTools.GetTheInfoOfLevel($"{levelVector3.x}") == 0)
                {
                    if (CommonTools.GetTheInfoOfLevel($"{levelVector3.x - 1}") == 0)
                    {
                        return;
                    }
                }
            }
            else if (levelVector3.y == 1)
            {
                if (CommonTools.GetTheInfoOfLevel($"{levelVector3.x}") == 0 &&
                    CommonTools.GetTheInfoOfLevel($"{levelVector3.x}_{levelVector3.y}") == 0)
                {
                    return;
                }
            }
            else if (CommonTools.GetTheInfoOfLevel($"{levelVector3.x}_{levelVector3.y - 1}") == 0)
            {
                return;
            }
        }

        // Runs only after the gate; the story animation plays first and its callback opens the
        // ready UI with no continuation.
        StoryAnimationsOnUiManager.OnClickTheLevelStory(level, () => { CommonTools.ShowTheReadyUi(level, null); });
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        OnTapEvent.RemoveListener(OnTapLevel);
        // The place dictionaries are static on CommonTools, so they are cleared here; without
        // this, their entries would outlive this map object.
        CommonTools.LevelPlaceDictionary.Clear();
        CommonTools.BoxPlaceDictionary.Clear();
        CommonTools.ButterflyPlaceDictionary.Clear();
        CommonTools.ButterflyForFirstPlaceDictionary.Clear();
        CommonTools.RoleGetForNewPlaceDictionary.Clear();
        Instance = null;
    }

    public void SwitchTheLevelToLeader(UnityAction action = null)
    {
        // Trace: if levels 1 and 2 have positive records and level 3 has none, the guide for "3"
        // starts and the method returns. The action runs only when every listed level has a
        // positive record, and then only once, at the last entry.
        for (int i = 0; i < _leaderList.Count; i++)
        {
            if (CommonTools.GetTheInfoOfLevel(_leaderList[i]) <= 0)
            {
                StartCoroutine(ShowTheLeader(_leaderList[i], action));
                return;
            }

            if (i != _leaderList.Count - 1 || CommonTools.GetTheInfoOfLevel(_leaderList[i]) <= 0)
                continue;
            action?.Invoke();
        }
    }

    private IEnumerator ShowTheLeader(string level, UnityAction action = null)
    {
        Isleader = false;

        // A guide for main level x is skipped while main level x-1 has no positive record. For
        // example, "8" needs "7" above zero; otherwise the continuation runs at once.
        if (CommonTools.GetTheLevel(level).x > 1)
        {
            if (CommonTools.GetTheInfoOfLevel($"{CommonTools.GetTheLevel(level).x - 1}") <= 0)
            {
                action?.Invoke();
                yield break;
            }
        }

        if (CommonTools.GetTheInfoOfLevel(level) > 0)
        {
            action?.Invoke();
            yield break;
        }

        // A zero-second wait still yields, so the guide starts no earlier than the next frame.
        yield return new WaitForSeconds(0);
        Isleader = true;

        // Shared by every case below as the guide's final continuation, so it clears Isleader and
        // the finger before handing control back to the caller.
        UnityAction actionEnd = () =>
        {
            Isleader = false;
            CommonTools.CloseTheFingerFOrLeader();
            action?.Invoke();
        };
        switch (level)
        {
            case "1":
                yield return new WaitForSeconds(0.1f);
                // Level 1 shows the new-player gift first; the guide opens from its callback. The
                // guide's last callback opens the ready UI for level 1 with actionEnd. The other
                // callback resets the ready UI buttons, if that UI exists, before actionEnd.
                CommonTools.ShowTheNewGiftUi(() =>
                {
                    CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(1),
                        () =>
                        {
                            if (UiForReadyManager.Instance != null)
                            {
                                UiForReadyManager.Instance.ReSetTheButtonState(true);
                            }

                            actionEnd();
                        }, () => { CommonTools.ShowTheReadyUi(level, actionEnd); });
                });
                yield break;
            case "2":
                StartCoroutine(ShowThe2LevelLeader(actionEnd));
                yield break;
            case "3":
                StartCoroutine(ShowThe3LevelLeader(actionEnd));
                yield break;
            case "4":
                StartCoroutine(ShowThe4LevelLeader(actionEnd));
                yield break;
            case "8":
                StartCoroutine(ShowThe8LevelLeader(actionEnd));
                yield break;
            case "9":
                StartCoroutine(ShowThe9LevelLeader(actionEnd));
                yield break;
            case "16":
                StartCoroutine(ShowThe16LevelLeader(actionEnd));
                yield break;
        }
    }

    private IEnumerator ShowTheFirstPlayThisGameGift(UnityAction action = null)
    {
        if (CommonTools.GetTheInfoOfLevel("1") > 0)
        {
            action?.Invoke();
        }
        else
        {
            yield return null;

            // The encrypted flag makes the gift one-time: once it is stored as 1 or more, later
            // calls only run the continuation.
            if (DataEncryption.Get("ShowTheFirstPlayThisGameGift", 0) >= 1)
            {
                action?.Invoke();
                yield break;
            }

            CommonTools.Jewel = 188L;
            DataEncryption.Set("ShowTheFirstPlayThisGameGift", 1);
            // The flag is written before the upload and the tip, so this grant is not repeated
            // even if a later step does not complete.
            ConnectServer.StartUpdatePay("1!188!" + PlayerDataUtil.GetNowTime());
            DataEyeStatistics.sendCoin("新手礼包", 188L, CommonTools.Jewel);
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeDiamon);
            PlayerDataUtil.LogError("上传新手礼包");
            // The message is built by replacing "@" with a currency-name text and "#" with the
            // amount 188; the tip's callback continues with the caller's action.
            CommonTools.ShowTheTipsForGetObject(
                CSVDataInfo.Language(148),
                CSVDataInfo.Language(16)
                    .Replace("@", CSVDataInfo.Language(15))
                    .Replace("#", "188"),
                string.Empty,
                ResourceManager.SpriteOfHero("icon_currency_jem"),
                () => { action?.Invoke(); }, 0);
        }
    }

    private IEnumerator ShowThe2LevelLeader(UnityAction action = null)
    {
        yield return new WaitForSeconds(0);
        CommonTools.SetTheCanvasRaycastEnable(true);
        CommonTools.IsGuideUiManagerUseRaycast = true;

        // The second callback prepares the step and the first ends it. Level 1's collider is
        // disabled so it cannot receive hits while the finger points at level 2. Taps are then
        // opened by clearing CanNotPlayGameNow, and the end callback re-enables the collider.
        CommonTools.ShowOneOverBtn(() =>
        {
            if (UiForReadyManager.Instance != null)
            {
                UiForReadyManager.Instance.ReSetTheButtonState(true);
            }

            CommonTools.IsGuideUiManagerUseRaycast = false;
            CommonTools.GetTheCurLevelTransform("1").GetComponent<CircleCollider2D>().enabled = true;
            action?.Invoke();
        }, () =>
        {
            CommonTools.GetTheCurLevelTransform("1").GetComponent<CircleCollider2D>().enabled = false;
            CommonTools.ShowTheFingerForLeader(CommonTools.GetTheCurLevelTransform("2").position, 0);

            CommonTools.SetEasyTouchEnable(true);
            CommonTools.SetTheCameraCanOrNot(false);

            CanNotPlayGameNow = false;
        });
    }

    private IEnumerator ShowThe3LevelLeader(UnityAction action = null)
    {
        yield return new WaitForSeconds(0);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(3), () =>
        {
            // A nonzero "lead3" message skips the follow-up, so the map-lock step runs only when
            // that message reads zero.
            if (GuideUiManager.GetGuideMsg("lead3") != 0)
            {
                action?.Invoke();
            }
            else
            {
                if (eff_zhishi != null)
                {
                    eff_zhishi.gameObject.SetActive(false);
                }

                if (eff_zhishi1 != null)
                {
                    eff_zhishi1.gameObject.SetActive(false);
                }

                StartCoroutine(ShowTheLeaderFor3Next(action));
            }
        }, () =>
        {
            CommonTools.SetTheCameraCanOrNot(false);
            CommonTools.SetEasyTouchEnable(false);
            // Both markers are created once and then reused, sitting 0.5 units above levels 1 and
            // 2 at 0.82 scale.
            if (eff_zhishi == null)
            {
                eff_zhishi = ResourceManager.GetTheParticleSystem(transform, "eff_zhishi");
                eff_zhishi.position = CommonTools.GetTheCurLevelTransform("1").position + new Vector3(0, 0.5f, 0);
                eff_zhishi.localScale = Vector3.one * 0.82f;
            }

            if (eff_zhishi1 == null)
            {
                eff_zhishi1 = ResourceManager.GetTheParticleSystem(transform, "eff_zhishi");
                eff_zhishi1.position = CommonTools.GetTheCurLevelTransform("2").position + new Vector3(0, 0.5f, 0);
                eff_zhishi1.localScale = Vector3.one * 0.82f;
            }
        });
    }

    private IEnumerator ShowTheLeaderFor3Next(UnityAction action = null)
    {
        yield return new WaitForSeconds(0.2f);
        // The map-lock prompt appears only when JumpOf is 0; any other value ends the level 3
        // guide directly.
        if (CommonTools.JumpOf == 0)
        {
            CommonTools.SetTheCameraCanOrNot(false);
            CommonTools.SetEasyTouchEnable(true);

            // After the lock animation's callback, a confirm tip appears; only its confirm button
            // restores touch and continues.
            MapLock.Instance.LockNow(() =>
            {
                CommonTools.SetTheCanvasRaycastEnable(true);
                CommonTools.SetEasyTouchEnable(false);
                CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(9), CSVDataInfo.Language(8),
                    CSVDataInfo.Language(35), string.Empty, () =>
                    {
                        CommonTools.SetEasyTouchEnable(true);
                        action?.Invoke();
                    }, null);
            });
        }
        else
        {
            action?.Invoke();
        }
    }

    private IEnumerator ShowThe4LevelLeader(UnityAction action = null)
    {
        yield return new WaitForSeconds(0.2f);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(5), () =>
        {
            if (_trans != null)
            {
                _trans.gameObject.SetActive(false);
            }

            action?.Invoke();
        }, () =>
        {
            // _timesClick counts calls of the last callback and selects the step. Call 1 enables
            // canvas raycasts, call 2 points the finger 2 units above level 5, and call 3 swaps
            // the finger for a marker at box place 0.
            _timesClick++;
            switch (_timesClick)
            {
                case 1:
                    CommonTools.SetTheCanvasRaycastEnable(true);
                    CommonTools.IsGuideUiManagerUseRaycast = true;
                    break;
                case 2:
                    CommonTools.ShowTheFingerForLeader(
                        CommonTools.GetTheCurLevelTransform("5").position + new Vector3(0, 2f), 2);
                    break;
                case 3:
                    CommonTools.CloseTheFingerFOrLeader();
                    _trans = ResourceManager.GetTheParticleSystem(transform, "eff_zhishi");
                    // A quaternion of (0, 0, 1, 0) is a 180-degree turn about z, so this marker
                    // points the other way, placed 0.3 units below the box.
                    _trans.rotation = new Quaternion(0, 0, 1, 0);
                    _trans.position = CommonTools.GetTheboxPlaceTransform(0).position + new Vector3(0, -0.3f);
                    break;
            }
        });
    }

    private IEnumerator ShowThe8LevelLeader(UnityAction action = null)
    {
        yield return new WaitForSeconds(0.2f);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(6),
            () =>
            {
                if (_trans != null)
                {
                    _trans.gameObject.SetActive(false);
                }

                // If either prop is at zero or below, both props get one more, not just the empty
                // one. Example: P = 0 and HVPOPPING = 3 become 1 and 4. The reward tip then lists
                // both names with the count 1 and continues with the action.
                if (CommonTools.GetTheToolsNumInformation(PropsType.P) <= 0 ||
                    CommonTools.GetTheToolsNumInformation(PropsType.HVPOPPING) <= 0)
                {
                    CommonTools.SetTheToolsNumInformation(PropsType.P,
                        CommonTools.GetTheToolsNumInformation(PropsType.P) + 1);
                    CommonTools.SetTheToolsNumInformation(PropsType.HVPOPPING,
                        CommonTools.GetTheToolsNumInformation(PropsType.HVPOPPING) + 1);
                    CommonTools.ShowTheTipsForGetObject(CSVDataInfo.Language(148),
                        CSVDataInfo.Language(151)
                            .Replace("@",
                                CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[(int)PropsType.P].ToolsNameLanguageIndex) + "," +
                                CSVDataInfo.Language(CSVDataInfo.ToolsPurchaseInfo[(int)PropsType.HVPOPPING].ToolsNameLanguageIndex))
                            .Replace("#", 1.ToString()), string.Empty,
                        new[]
                        {
                            CSVDataInfo.ToolsPurchaseInfo[(int)PropsType.P].ToolsIcon, CSVDataInfo.ToolsPurchaseInfo[(int)PropsType.HVPOPPING].ToolsIcon,
                        }, action);
                }
                else
                {
                    action?.Invoke();
                }
            },
            () =>
            {
                // This marker sits under the canvas, so it is scaled by the canvas plane distance.
                // Its sorting order is raised 10 above the canvas so it draws over the shop button
                // it points at.
                _trans = ResourceManager.GetTheParticleSystem(CommonTools.GetTheCanvas().transform, "eff_zhishi");
                _trans.localScale = Vector3.one * CommonTools.GetTheCanvas().planeDistance;
                _trans.GetComponentInChildren<SpriteRenderer>().sortingOrder =
                    CommonTools.GetTheCanvas().sortingOrder + 10;
                _trans.position = MapUiManager.Instance.GetButtonOnBottomPosVector3(MapUiManager.ButtonShop) + new Vector3(0, 0.5f);
                MapUiManager.Instance.SetTheShopButtonState(true);
            });
    }

    private IEnumerator ShowThe9LevelLeader(UnityAction action = null)
    {
        // The guide is tied to the first after-level gift box; a stored value of exactly 1 for its
        // key means the gift was taken, so the guide is skipped.
        string key = CSVDataInfo.GiftBoxAfterLevelInfor[0].KeyForGiftHadGotten;
        bool isGet = DataEncryption.Get(key, 0) == 1;

        if (isGet)
        {
            action?.Invoke();
            yield break;
        }

        // Level taps are blocked for the whole guide and reopened only in its end callback.
        CanNotPlayGameNow = true;
        CommonTools.SetEasyTouchEnable(true);
        yield return new WaitForSeconds(0);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(4),
            () =>
            {
                CanNotPlayGameNow = false;
                if (_trans != null)
                {
                    _trans.gameObject.SetActive(false);
                }

                if (FingerForLeaderManager.Instance != null)
                {
                    FingerForLeaderManager.Instance.SetState(false);
                }

                action?.Invoke();
            },
            () =>
            {
                _timesClick++;
                // Steps follow _timesClick. Call 1 points the finger at box place 0, call 2 at the
                // first role in the hero list, call 3 at the hero level-up position, and call 4
                // starts the finger on the success panel. Call 5 does nothing.
                switch (_timesClick)
                {
                    case 1:
                        CommonTools.SetTheCanvasRaycastEnable(true);
                        CommonTools.ShowTheFingerForLeader(CommonTools.GetTheboxPlaceTransform(0).position, 0);
                        CommonTools.IsGuideUiManagerUseRaycast = true;
                        break;
                    case 2:
                        CommonTools.IsGuideUiManagerUseRaycast = false;
                        var v3 = Camera.main.ViewportToScreenPoint(ClectUiForShowAllHeroHadManager.Instance
                            .FirstRoleVector3());
                        CommonTools.ShowTheFingerForLeader(Camera.main.ScreenToViewportPoint(v3), 0);
                        break;
                    case 3:
                        CommonTools.ShowTheFingerForLeader(ClectUiForUpTheHeroLevelManager.Instance
                            .PosVector3ForLeaderVector3(), 0);

                        if (GuideUiManager.Instance != null)
                        {
                            // Moving the guide to the last sibling makes it draw above panels
                            // opened during the step.
                            GuideUiManager.Instance.transform.SetAsLastSibling();
                        }

                        break;
                    case 4:
                        StartCoroutine(ClectUiForSuccessUpTheHeroLevelManager.Instance
                            .ShowTheFingerForButton());
                        if (GuideUiManager.Instance != null)
                        {
                            GuideUiManager.Instance.transform.SetAsLastSibling();
                        }

                        break;
                    case 5:
                        break;
                }
            });
    }

    private IEnumerator ShowThe16LevelLeader(UnityAction action = null)
    {
        // Unlike the other guides, this one blocks taps before its 0.2 second wait, and its end
        // callback reopens them.
        CanNotPlayGameNow = true;
        CommonTools.SetEasyTouchEnable(true);
        yield return new WaitForSeconds(0.2f);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(10),
            () =>
            {
                CanNotPlayGameNow = false;
                if (_trans != null)
                {
                    _trans.gameObject.SetActive(false);
                }

                action?.Invoke();
            }, () =>
            {
                // A new marker is fetched on each step call and placed 0.5 units above level 16.
                _trans = ResourceManager.GetTheParticleSystem(transform, "eff_zhishi");
                _trans.position = CommonTools.GetTheCurLevelTransform("16").position + new Vector3(0, 0.5f);
            });
    }

    public void ShowThe11LevelLeader(UnityAction action = null)
    {
        CanNotPlayGameNow = true;
        CommonTools.SetEasyTouchEnable(false);

        // This local marker hides the eff_zhishi field; it stays hidden until the step callback
        // moves it over the activity button.
        var eff_zhishi = CommonTools.CreatAParticle(transform, "eff_zhishi", 10);
        eff_zhishi.gameObject.SetActive(false);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(8), () =>
            {
                eff_zhishi.gameObject.SetActive(false);
                // The end callback reopens level taps and touch input that were closed at the
                // start of this method.
                Instance.CanNotPlayGameNow = false;
                CommonTools.SetEasyTouchEnable(true);
            },
            () =>
            {
                eff_zhishi.gameObject.SetActive(true);
                eff_zhishi.position = MapUiManager.Instance.GetButtonOnBottomPosVector3(MapUiManager.ButtonActivity) + new Vector3(0, 0.5f);
                eff_zhishi.localScale = Vector3.one * 0.82f;
            });
    }

    /// <summary>
    /// One-shot gate for ShowTheUiForUnlockTheMap; that coroutine clears it before its first wait,
    /// so a second start in the meantime exits at once.
    /// </summary>
    public bool IsCanOpnTheLeadForButtfly;
    Transform eff_zhishi, eff_zhishi1;

    /// <summary>
    /// Step counter for the guides' last callbacks; several guides share it, and
    /// ShowTheUiForUnlockTheMap sets it to zero before its own guide.
    /// </summary>
    private int _timesClick;
    /// <summary>
    /// Marker shared by the level 4, 8, 9 and 16 guides; each hides it in its end callback.
    /// </summary>
    private Transform _trans;

    public IEnumerator ShowTheUiForUnlockTheMap()
    {
        if (!IsCanOpnTheLeadForButtfly)
        {
            yield break;
        }

        IsCanOpnTheLeadForButtfly = false;
        yield return new WaitForSeconds(0.2f);
        if (eff_zhishi == null)
        {
            // These markers are created under the parent transform and kept in the fields, so
            // later runs reuse them.
            eff_zhishi = CommonTools.CreatAParticle(transform.parent, "eff_zhishi", 10);
        }

        if (eff_zhishi1 == null)
        {
            eff_zhishi1 = CommonTools.CreatAParticle(transform.parent, "eff_zhishi", 10);
        }

        eff_zhishi1.gameObject.SetActive(false);
        _timesClick = 0;

        // The back button is locked for the length of the guide and unlocked in its end callback.
        UnlockNextUIManager.instance.BackButton.interactable = false;
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(7), () =>
            {
                eff_zhishi.gameObject.SetActive(false);
                eff_zhishi1.gameObject.SetActive(false);
                UnlockNextUIManager.instance.BackButton.interactable = true;
            },
            () =>
            {
                _timesClick++;
                switch (_timesClick)
                {
                    // Call 1 shows the first marker over the key unlock option. Call 2 moves it to
                    // the diamond option and shows the second marker over the friend option.
                    case 1:
                        eff_zhishi.gameObject.SetActive(true);
                        var v3 = UnlockNextUIManager.instance.KeyUnlock.transform;
                        eff_zhishi.position = v3.position + new Vector3(0, 0.5f);
                        eff_zhishi.localScale = Vector3.one * 0.82f;
                        break;
                    case 2:
                        eff_zhishi.position = UnlockNextUIManager.instance.DiamondUnlock.transform.position +
                                              new Vector3(0, 0.5f);
                        eff_zhishi1.gameObject.SetActive(true);
                        eff_zhishi1.position = UnlockNextUIManager.instance.FriendUnlock.transform.position +
                                               new Vector3(0, 0.5f);
                        eff_zhishi1.localScale = Vector3.one * 0.82f;
                        break;
                }
            });
    }

    public IEnumerator ShowThe16LevelLeaderForOther(UnityAction action = null)
    {
        yield return new WaitForSeconds(0.1f);
        // A new marker is created on each call and stays hidden until the step callback places it
        // over the activity button.
        var marker = CommonTools.CreatAParticle(transform, "eff_zhishi", 10);

        marker.gameObject.SetActive(false);
        CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(11),
            () =>
            {
                marker.gameObject.SetActive(false);
                action?.Invoke();
            },
            () =>
            {
                marker.gameObject.SetActive(true);
                marker.position = MapUiManager.Instance.GetButtonOnBottomPosVector3(MapUiManager.ButtonActivity) + new Vector3(0, 0.5f);
                marker.localScale = Vector3.one * 0.82f;
            });
    }

    static Dictionary<string, int> rj;
}
