/*
 * Editor-only debug shortcuts: OnGUI turns key presses into a static event, and each enabled
 * instance handles them with cheat actions on saved data, currency, collections and roles. Outside
 * the editors Start disables the component, and OnDisable then drops the handler that OnEnable
 * subscribed.
 */
using UnityEngine;
using System.Collections.Generic;


public delegate void OnTapKey(KeyCode keyCode);
public class InputKeyEvent : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscriber list is shared by every instance; handlers unsubscribe in
    /// OnDisable so they are not called after the component is disabled.
    /// </summary>
    public static event OnTapKey onTapKeyEvent;

    private bool isEnable;

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            isEnable = true;
        }
        else
        {
            isEnable = false;
        }

        // OnEnable has already run before Start, so disabling here triggers OnDisable and the
        // handler is removed.
        enabled = isEnable;
    }

    private void OnGUI()
    {
        if (!isEnable)
            return;

        if (Input.anyKeyDown)
        {
            Event e = Event.current;


            // Passes on only keyboard events with a real key and at least one subscriber, because
            // OnGUI also receives layout and mouse events.
            if (e != null && e.isKey
                && e.keyCode != KeyCode.None
                    && onTapKeyEvent != null)
            {
                onTapKeyEvent(e.keyCode);
            }
        }
    }

    void OnGetKeyDown(KeyCode kc)
    {
        Debug.Log("Current Key is : " + kc);
        switch (kc)
        {
            case KeyCode.D:
                PlayerPrefs.DeleteAll();
                break;
            case KeyCode.J:
                CommonTools.Jewel += 100;
                break;

            case KeyCode.F:
                CommonTools.ChangeEnegryForEver(!CommonTools.IsLifeForEver);
                break;
            case KeyCode.F6:
                // Adds one to the collection keyed by the first table entry; F7 below subtracts
                // one from the fourth entry's collection.
                CommonTools.AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[0].CollectionKeyForSetInfo,1);
                break;
            case KeyCode.S:
                if (ShowShareUiManager.Instance != null) ShowShareUiManager.Instance.ShareSucess();
                break;
            case KeyCode.F7:
                CommonTools.AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo, -1);
                break;
            case KeyCode.F8:
                {
                    // Adds 10 to the third entry's collection and shows a Jewel-type reward tip;
                    // confirming it calls the level-up or energy collection routine with an empty
                    // completion action.
                    var key = CSVDataInfo.CollectionForOthersInformation[2].CollectionKeyForSetInfo;
                    var value = 10;
                    CommonTools.AddTheCollectionInNum(key,value);
                    int type = (int)CollectionForType.Jewel;
                    var t1 = CSVDataInfo.Language(14);
                    var t2 = CSVDataInfo.Language(141);
                    var t3 = string.Empty;
                    List<string> l1 = new List<string>(); l1.Add("75");
                    var icon = CommonTools.GetImageInBox(l1);

                    CommonTools.ShowTheTipsForLevelUpGetObject(
                type,
                t1,
                       t2,
                       t3,
                       icon,
                       () => { CommonTools.SureToShowTheLevelUpOrEnergyCollection(
                    type,
                    () =>
                    {

                    }); },
                        value
                    );
                }break;

            case KeyCode.F9:

                // Only when the debug flag is set, raises the level of each of the first
                // OpenRoleCount owned roles by one and saves each one back.
                if (ApkForDebugTest.IsOpenAllRole)
                {
                    for (int i = 0; i < ApkForDebugTest.OpenRoleCount; i++)
                    {
                        var q = CommonTools.GetRoleInfoOfHad(i);
                        Debug.Log("**************************************" + q.RoleId);
                        q.lvl++;
                        CommonTools.SetAllRoleInformationHadGotten(q);
                    }
                }
                break;
        }
    }

    void OnEnable()
    {
        InputKeyEvent.onTapKeyEvent += OnGetKeyDown;
    }

    void OnDisable()
    {
        InputKeyEvent.onTapKeyEvent -= OnGetKeyDown;
    }
}
