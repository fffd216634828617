/*
 * Shows a forced or optional update dialog and a once-a-day notice after loading finishes. Awake
 * hooks ConectRefesh to the loading manager's end event. ConectRefesh requests version data and
 * scans it for the highest version. If there are no entries, or the user cancels an optional
 * update, control moves on to ConectBulletin. ConectBulletin fetches and shows the first notice
 * only when the stored day differs from today, then records today. Update offers A and S keys that
 * open guide and lead-task UIs for the chosen indices.
 */
using UnityEngine;
using System.Linq;
using System;

public class BulletinUIManager : MonoBehaviour
{
    /// <summary>
    /// Index passed to the lead-task lookup when S is released.
    /// </summary>
    public int leaderindex;
    /// <summary>
    /// Index passed to the guide-task lookup when A is released.
    /// </summary>
    public int guideindex;
    public string LastTime
    {
        // Holds only the day of the month as text. The default "0" never matches a real day
        // (1–31), so the notice is fetched on first run.
        get { return PlayerPrefs.GetString("LastTimeDay", "0"); }
        set { PlayerPrefs.SetString("LastTimeDay", value); }
    }

    void Awake()
    {
        // Subscribes only when the loading manager exists; without it this component starts no
        // version or notice check.
        if (LoadingObjsManager.Instance)
            LoadingObjsManager.Instance.LoadingEndEvent.AddListener(ConectRefesh);
    }

    void add(int index)
    {
        index += 1;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(guideindex), null, null);
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            CommonTools.ShowTheGuideUI(CommonTools.GetAllLeadTakjInfos(leaderindex), null, null);
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
        }
    }

    void ConectRefesh()
    {
        ConnectServer.LoadPatch((data) =>
        {

            NetAllVersion netVersion = (NetAllVersion)data;
            // With no version entries no dialog is shown and flow goes straight to the notice
            // check.
            if (netVersion.num > 0)
            {
                NetVersionInfo newVersion = netVersion.versionInfo[0];
                // Picks the entry with the greatest version, comparing dot-separated parts
                // numerically, so "1.10" sorts above "1.9".
                for (int i = 1; i < netVersion.versionInfo.Length; i++)
                {
                    if (ConnectServer.CompareVersion(newVersion.version, netVersion.versionInfo[i].version) < 0)
                    {
                        newVersion = netVersion.versionInfo[i];
                    }
                }

                // If any entry has force == 1, the dialog is mandatory: it gets no cancel label,
                // and its only action opens the update URL, so the notice check is never reached.
                NetVersionInfo nowVer = netVersion.versionInfo.FirstOrDefault(o => o.force == 1);

                if (nowVer != null)
                {
                    // The dialog text comes from the entry at position num - 1, while the button
                    // opens the URL of the highest version found by the loop above.
                    CommonTools.ShowTheTipsForSureButtonAnd("更新提示", netVersion.versionInfo[netVersion.num - 1].content
                    ,
                     "开始更新", string.Empty,
                    () =>
                    {
                        Application.OpenURL(newVersion.updateUrl);
                        Debug.Log("开始强制更新" + newVersion.updateUrl);
                    }, null);
                }
                else
                {
                    CommonTools.ShowTheTipsForSureButtonAnd("更新提示", netVersion.versionInfo[netVersion.num - 1].content
                    ,
                     "开始更新",
                     "取消", () =>
                     {
                         Application.OpenURL(newVersion.updateUrl);
                         Debug.Log("开始更新" + newVersion.updateUrl);
                     }
                     , () =>
                     {
                         // Cancelling an optional update continues to the daily notice check.
                         ConectBulletin();
                     }
                     );
                }

            }
            else
            {
                ConectBulletin();
            }

        }, (type) => { }, MessageSend.SetClientVersion());
    }

    void ConectBulletin()
    {
        // int.Parse needs the stored value to be an integer string.
        if (DateTime.Now.Day != int.Parse(LastTime))
        {
            ConnectServer.LoadNotice((data) =>
            {

                NetAllNotice netNotice = (NetAllNotice)data;
                if (netNotice.noticeNum > 0)
                {
                    // Only the first notice is shown, and its content passes through
                    // CSVDataInfo.SetNextLine before display.
                    CommonTools.ShowTheUpgradeHeroUi(netNotice.notice[0].title, CSVDataInfo.SetNextLine(netNotice.notice[0].content));
                }

            }, (type) => { }, MessageSend.SetNotice());
        }

        // Runs right after the request is started rather than in its callback, so today is
        // recorded whether or not a notice arrives.
        LastTime = DateTime.Now.Day.ToString();
    }
}
