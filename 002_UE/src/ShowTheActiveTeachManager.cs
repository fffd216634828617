/*
 * Shows a popup listing activity teaching entries. Awake hides the panel; Init blocks input,
 * builds the grid once from the ActiveTeachInformationIn table, sets up the back button and title,
 * and shows the panel. Closing the panel passes CanPlayNow as the callback to restore input.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

public class ShowTheActiveTeachManager : MonoBehaviour {
    public static ShowTheActiveTeachManager Instance;

    [SerializeField]
    private UiToolsForTabList _uitools;

    public UnityEvent CloseEvent = new UnityEvent();

    /// <summary>
    /// Set after the first build, so later Init calls reuse the existing grid items.
    /// </summary>
    private bool isStartHad;

    [UsedImplicitly]
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }

        _uitools.MyGameObject.SetActive(false);
    }

    public void Init() {
        if (Instance == null) {
            Instance = this;
        }

        CommonTools.CanNotPlayNow();
        SetTheGridList();
        CommonTools.SetTheButtonListener(_uitools.BackButton, CloseTheChoseUi);
        CommonTools.SetTheTextString(_uitools.TipsNameText,CSVDataInfo.Language(367));
        _uitools.ShowTheUi(() => { }, 0);
    }

    public void CloseTheChoseUi() {
        _uitools.CloseTheUi(CommonTools.CanPlayNow, 0);
    }

    private void SetTheGridList() {
        if (isStartHad) {
            return;
        }
        // The table is loaded on first use and kept in CSVDataInfo.
        if (CSVDataInfo.ActiveTeachInfo == null) {
            CSVDataInfo.ActiveTeachInfo = CSVReader.LoadCSV<ActiveTeachInformationIn>("mapInfo/ActiveTeachInformationIn");
        }
        int recomCount = CSVDataInfo.ActiveTeachInfo.Count;
        // A template item is created from a resource with no parent; AddChildrenInLayoutGroup then
        // makes one item per table row, and item i gets row i.
        Transform itemTransform = ResourceManager.CreateAndSetTheUi<ItemForTheTeachInformation>(null, "ActiveItem_TipsForTeachMethod").transform;
        List<Transform> itemsList = CommonTools.AddChildrenInLayoutGroup(_uitools.GridLayoutGroup.transform, itemTransform, recomCount);


        for (int i = 0; i < recomCount; i++) {
            ItemForTheTeachInformation itemInformation = itemsList[i].GetComponent<ItemForTheTeachInformation>();
            itemInformation.Init( CSVDataInfo.ActiveTeachInfo[i]);
        }

        isStartHad = true;
    }
}
