/*
 * Runs the HUD for activity-level maps: energy, jewel and cup counts, collected stars, map
 * markers, and four bottom buttons for back, previous map, next map and teaching. ShowTheMap sets
 * the title and activates the panel through SetTheState(true), whose Init fills the texts and
 * binds the buttons. It then either starts the activity or, if the first activity level has no
 * positive record, shows an intro tip for map type 1 or 2 that starts the activity on close.
 * SetTheState also stores visibility in ActiveLevelTools.IsHadFight, which Awake reads to hide the
 * panel. RefreshTheUi recomputes the stars, the markers and the previous and next buttons.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UiForActivityLevelManage : MonoBehaviour
{
    public static UiForActivityLevelManage Instance;

    [SerializeField] public bool OpenAllLevel;


    public bool CanNotPlayGameNow;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Button _enegryButton;
    [SerializeField] private Button _jewelButton;
    [SerializeField] private Button _cupButton;
    [SerializeField] private Text _enegryText;
    [SerializeField] private Text _enegryTimeText;
    [SerializeField] private Text _jewelText;
    [SerializeField] private Text _cupText;
    [SerializeField] private TextInImages _textInImages;
    [SerializeField] public List<MapInfoShowManager> _openImages;
    [SerializeField] private Image _titleImage;
    [SerializeField] private Transform _gridTransform;
    private ActivityMapInformation _myActivityMapInformation;
    [SerializeField] private List<Button> _listOfButtonOnBottom = new List<Button>();

    [SerializeField] private List<Text> _listOfButtonTextOnBottom = new List<Text>();

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
            Instance = this;

        // A false IsHadFight hides the panel on load, and SetTheState(false) writes false again.
        if (!ActiveLevelTools.IsHadFight)
        {
            SetTheState(false);
            return;
        }
    }


    public void ShowTheMap(ActivityMapInformation activityMap)
    {
        _myActivityMapInformation = activityMap;
        CommonTools.SetTheSpriteOfImage(_titleImage, ResourceManager.SpriteOfHero(_myActivityMapInformation.RoleTipsIcon));

        SetTheState(true);


        // With no positive record for the first level, any MapType other than 1 or 2 shows no tip
        // and never reaches StartTheActive.
        if (CommonTools.GetTheInfoOfLevel(ActiveLevelTools.ActiveFirstLevel()) <= 0)
        {
            CommonTools.CanNotPlayNow();


            switch (_myActivityMapInformation.MapType)
            {
                case 1:
                    ActiveLevelTools.ShowTheTipsForGetObject(CSVDataInfo.Language(369),
                        CSVDataInfo.Language(370),
                        string.Empty,
                        new[] { "label_howto" },
                        () => { RoleIconInMapManagerForTheActive.Instance.StartTheActive(); });
                    break;
                case 2:
                    ActiveLevelTools.ShowTheTipsForGetObject(CSVDataInfo.Language(371),
                        CSVDataInfo.Language(372),
                        string.Empty,
                        new[] { "label_howto" },
                        () => { RoleIconInMapManagerForTheActive.Instance.StartTheActive(); });
                    break;
            }

            return;
        }

        RoleIconInMapManagerForTheActive.Instance.StartTheActive();
    }


    public void SetTheState(bool isActive)
    {
        _myGameObject.SetActive(isActive);
        if (isActive)
            Init();
        // Storing the state lets the next Awake hide the panel if it was last closed.
        ActiveLevelTools.IsHadFight = isActive;
    }


    public void Init()
    {
        InitTheEnergyInformation();
    }

    private void InitTheEnergyInformation()
    {
        CommonTools.ChangeEnegryForEver(NewGiftManager.Openclock == 1);

        SetTheJewelNum();

        ShowTheCupPurchse();

        CommonTools.SetTheButtonListener(_enegryButton, ShowTheEnegryPurchse);
        CommonTools.SetTheButtonListener(_jewelButton, ShowTheJewelPurchse);
        CommonTools.SetTheButtonListener(_cupButton, ShowTheCupPurchse);

        // _listOfButtonTextOnBottom needs at least two entries and _listOfButtonOnBottom at least
        // four.
        CommonTools.SetTheTextString(_listOfButtonTextOnBottom[0], CSVDataInfo.Language(109), Color.white);
        CommonTools.SetTheTextString(_listOfButtonTextOnBottom[1], CSVDataInfo.Language(367), Color.white);

        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[0], BackToScelectMap);
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[1], ShowTheUpMap);
        // A lambda is used because a method group with an optional parameter cannot bind to a
        // parameterless listener.
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[2], () => { ShowTheNextMap(); });
        CommonTools.SetTheButtonListener(_listOfButtonOnBottom[3], ShowTheTeachForActivelevels);


        // Listeners are attached 0.1 s later by name; SetTheListener does nothing if no EnergyInfo
        // instance exists by then.
        Invoke("SetTheListener", 0.1f);

        RefreshTheUi();
    }


    public void RefreshTheUi()
    {
        ShowTheStarsHadGotten();
        ShowTheCurrentMapIndex();
        SetTheUpButtonState();
        DoesSuccessTheLastLevelForNextMap();
        // The background sprite is refreshed only when the mode manager exists and has an entry
        // for the current map id.
        if (ActiveMapsModeMoveManager.Instance != null &&
            ActiveMapsModeMoveManager.Instance.MapsDictionary.ContainsKey(ActiveLevelTools
                .MapIdForActive))
            ActiveMapsModeMoveManager.Instance.MapsDictionary[ActiveLevelTools.MapIdForActive].SetTheBackSprite();
    }

    private void BackToScelectMap()
    {
        SetTheState(false);
        ScelectTheMapUiManager.Instance.SetTheState(true);
    }


    private void SetTheListener()
    {
        if (EnergyInfo.instance == null)
            return;
        // Each event gets the SetTheEnegryNum overload whose parameters match its callback
        // signature.
        EnergyInfo.instance.timerEvnet.AddListener(SetTheEnegryNum);
        EnergyInfo.instance.onFullEnergy.AddListener(SetTheEnegryNum);
    }

    #region 设置信息集区

    public void SetTheJewelNum()
    {
        CommonTools.SetTheTextString(_jewelText, CommonTools.Jewel);
    }

    public void SetTheEnegryNum()
    {
        CommonTools.SetTheTextString(_enegryText, CommonTools.Enegry, false);

        // At or above the maximum, the button is disabled and the time text shows language entry
        // 232; e.g. 5 of 5 disables it, while 4 of 5 keeps it active.
        bool isLife = CommonTools.Enegry >= CommonTools.MaxEnegryNumber;
        _enegryButton.interactable = isLife == false;

        if (isLife)
        {
            CommonTools.SetTheTextString(_enegryTimeText, CSVDataInfo.Language(232));
        }
    }

    public void SetTheEnegryNum([CanBeNull] string times)
    {
        CommonTools.SetTheTextString(_enegryTimeText, times);
    }

    #endregion

    #region 购买集区

    public void ShowTheEnegryPurchse()
    {
        CommonTools.ShowTheEnegryPurchaseUi();
    }

    public void ShowTheJewelPurchse()
    {
        // The action passed on re-enables EasyTouch input.
        ShowTheAddditionPurchse(() => { CommonTools.SetEasyTouchEnable(true); });
    }

    public void ShowTheAddditionPurchse(UnityAction action = null)
    {
        CommonTools.ShowTheJewelPurchase(action);
    }

    public void ShowTheShopPurchse()
    {
        if (ShopManager.Instance == null)
        {
            // A new ShopManager is created under the canvas only when none exists; otherwise the
            // existing one is initialised again.
            var instantiate = ResourceManager.CreateAndSetTheUi<ShopManager>(CommonTools.GetTheCanvas().transform,
                "ShopManager",
                10);
            instantiate.Init();
        }
        else
        {
            ShopManager.Instance.Init();
        }
    }

    public void ShowTheCupPurchse()
    {
        // Only writes the current Cup count; no purchase UI opens.
        CommonTools.SetTheTextString(_cupText, CommonTools.Cup);
    }
    #endregion
    public void ShowTheStarsHadGotten()
    {
        int count = 0;
        // Sums the records of levels 1 to MaxActiveLevel inclusive: with three levels at 3, 2 and
        // 0, the text reads "5/27".
        for (int i = 1; i <= ActiveLevelTools.MaxActiveLevel; i++)
        {
            int starCount = CommonTools.GetTheInfoOfLevel(ActiveLevelTools.ActiveLevelNow(i));
            count += starCount;
        }

        _textInImages.ShowText(count + "/" + 27);
    }

    public void ShowTheCurrentMapIndex()
    {
        // Each marker is initialised with its own index.
        for (int i = 0; i < _openImages.Count; i++)
            _openImages[i].Init(i);
    }

    public void ShowTheNextMap(UnityAction action = null)
    {
        // Map ids run from 0 to MaxMapId - 1; with MaxMapId 3, id 2 returns here, and otherwise
        // the next marker must report IsOpenThisNow.
        if (ActiveLevelTools.MapIdForActive >= ActiveLevelTools.MaxMapId - 1)
            return;

        if (ActiveMapsModeMoveManager.Instance != null &&
            _openImages[ActiveLevelTools.MapIdForActive + 1].IsOpenThisNow)
            ActiveMapsModeMoveManager.Instance.ShowTheNextLevelMapButton(action);
    }

    public void ShowTheUpMap()
    {
        if (ActiveMapsModeMoveManager.Instance != null)
            ActiveMapsModeMoveManager.Instance.OnclickTheUpButton();
    }

    public void ShowTheTeachForActivelevels()
    {
        ShowTheActiveTeachManager.Instance.Init();
    }


    public void SetTheNextButton(bool isShow)
    {
        // The last map never shows the next button, whatever the caller passed.
        if (ActiveLevelTools.MapIdForActive == ActiveLevelTools.MaxMapId - 1)
            isShow = false;
        _listOfButtonOnBottom[2].gameObject.SetActive(isShow);
    }

    public void SetTheUpButtonState()
    {
        // The previous button appears only above map 0.
        bool isHad = ActiveLevelTools.MapIdForActive > 0;
        _listOfButtonOnBottom[1].gameObject.SetActive(isHad);
    }


    public void DoesSuccessTheLastLevelForNextMap()
    {
        // The gift table is loaded on first use and kept in CSVDataInfo.
        if (CSVDataInfo.ActiveGiftAfterThrow == null)
            CSVDataInfo.ActiveGiftAfterThrow = CSVReader.LoadCSV<ActiveGiftAfterThrowTheSmallMap>(@"mapInfo/ActiveGiftAfterThrowTheSmallMap");

        // The next button shows only when the last level of this map has a gift row whose key is
        // stored as 1.
        string lastLevel = ActiveLevelTools.ActiveLevelNow(ActiveLevelTools.MaxActiveLevel);
        var target = CSVDataInfo.ActiveGiftAfterThrow.FirstOrDefault(item => item.GiftLevel == lastLevel);
        if (target != null)
        {
            string keyName = target.GiftHadGetkey;

            bool isOpenTheNextMap = DataEncryption.Get(keyName, 0) == 1;

            SetTheNextButton(isOpenTheNextMap);
        }
        else
        {
            SetTheNextButton(false);
        }
    }

    public void WhenBoxInActiveLevel(UnityAction action)
    {
        // Outside the activity scene, nothing is shown and action is not called.
        if (!ActiveLevelTools.IsThisScenceForActive)
            return;

        //再判断是否已经得到了最后关卡的通过信息，
        DoesSuccessTheLastLevelForNextMap();

        // Chain: the language 455 tip, then the next-map transition, then the language 456 tip,
        // then action; if ShowTheNextMap returns early, the rest of the chain is not reached.
        ActiveLevelTools.ShowTheTipsForShowOpenTheNext(string.Empty,
            CSVDataInfo.Language(455),
            string.Empty,
            new[] { "event_instruction_text00" },
            () =>
            {
                ShowTheNextMap(() =>
                {
                    ActiveLevelTools.ShowTheTipsForShowOpenTheNext(string.Empty,
                        CSVDataInfo.Language(456),
                        string.Empty,
                        new[] { "event_instruction_text01" },
                        () =>
                        {
                            if (action != null)
                                action();
                        });
                });
            });
    }

    public void PlayTheSuccessAnimation(Vector3 levelVector3, UnityAction action)
    {
        // levelVector3.y is treated as a 1-based map number, so y = 2 plays map key 1.
        ActiveMapsModeMoveManager.Instance.MapsDictionary[(int)levelVector3.y - 1].PlayTheAnimation(() =>
        {
            // A new GameObject named effects_eff_clear serves as the parent for the clear effect.
            StartCoroutine(CommonTools.PlayTheAnimationAndParticl(new GameObject("effects_eff_clear").transform,
                "eff_clear", action));
        });
    }

    public void SetTheForeverLife(bool state)
    {
        if (state)
        {
            // Forever-life state: a particle on the energy text, an empty count, a disabled button
            // and language entry 232 as the time text; false falls back to SetTheEnegryNum.
            ResourceManager.GetTheParticleSystem(_enegryText.transform, "eff_wuxiantili");
            _enegryText.text = null;
            _enegryButton.interactable = false;
            CommonTools.SetTheTextString(_enegryTimeText, CSVDataInfo.Language(232));
        }
        else
        {
            SetTheEnegryNum();
        }
    }
}
