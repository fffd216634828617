/*
 * Shows one row of a staged mission. Data.Count holds each stage's target, Award its cup reward
 * and Level its label, and Nowindex is the current stage as saved by CommonTools. GetValue turns
 * the mission's saved running total into progress within the current stage. The claim button pays
 * the reward, saves the next index and redraws the row. Once stages run out, indexing at Nowindex
 * throws inside Refresh, and its catch runs the callback after 1.4 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoOverItem : MonoBehaviour {
    public Text Descript;
    public Text Requirement;
    public Text Balance;
    public Text Level;
    public Text ButtonText;
    public Slider BalanceSlider;
    public Button AcquisitionBtn;
    public GameObject Geteffect;
    public GameObject SloderEffect;
    public MissionInfoChange Data;

    public Animator LevelImage;
    public int MissionCount;
    public int Nowindex;

    void Start () {
        // StartTask for the next stage sits in a try because after the last claim Nowindex equals
        // the stage count and the lookup throws.
        AcquisitionBtn.onClick.AddListener(() => {
            CommonTools.Cup += Data.Award[Nowindex];
            DataEyeStatistics.getTools("奖杯", Data.Award[Nowindex], "任务获取");
            DataEyeStatistics.CompletetTask(Data.Missiondescription + "阶段" + Data.Level[Nowindex] + "总数" + Data.Count[Nowindex]);
            CommonTools.SetMissionMsg(Data.ID, ++Nowindex);
            try {
                DataEyeStatistics.StartTask(Data.Missiondescription + "阶段" + Data.Level[Nowindex] + "总数" + Data.Count[Nowindex]);
            }
            catch (Exception) {
                Debug.Log("本章所有任务已经完成");
            }

            MissionManager.Instance.SetDataMsg();
            GetMsg(Data,()=> {
                Refresh();
            });
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItemOther | DatTypeNeed.DataTypeDiamon);
            PlayerDataUtil.LogError("上传任务");
        });



    }



    /// <summary>
    /// A null message leaves the row untouched. SetMsg must follow GetMsg, which sets Nowindex and
    /// MissionCount.
    /// </summary>
    public void Init(MissionInfoChange msg) {
        Data = msg;
        if (Data == null) {
            return;
        }
        GetMsg(Data);
        SetMsg();
    }

    void GetMsg(MissionInfoChange msg, UnityAction action = null) {
        if (CommonTools.FirstCome == 0) {
            // Uses the Nowindex already in the field, before the reload below.
            DataEyeStatistics.StartTask(Data.Missiondescription + "阶段" + Data.Level[Nowindex] + "总数" + Data.Count[Nowindex]);
        }


        Nowindex = CommonTools.GetMissionMsg(msg.ID);
        // Here Refresh runs its callback only from its catch block, so CreateNoOverPreFab is
        // called once a lookup at the past-the-end index throws.
        if (Nowindex >= Data.Count.Count) {
            Refresh(() => {
                MissionManager.Instance.CreateNoOverPreFab();
                return;
            });
            return;
        }

        MissionCount = GetValue(Nowindex);
        if (action != null) {
            action.Invoke();
        }
        // Text colors are divided by 255, giving opaque white when claimable and about half alpha
        // otherwise.
        if (MissionCount >= Data.Count[Nowindex]) {
            ButtonText.color = new Color(255, 255, 255, 255) / 255;
            AcquisitionBtn.interactable = true;
        }
        else {
            ButtonText.color = new Color(255, 255, 255, 128) / 255;
            AcquisitionBtn.interactable = false;
        }

    }

    /// <summary>
    /// With Count {10, 20, 30}, a saved total of 35 and index 2, this returns 35 - (10 + 20) = 5.
    /// It also overwrites the MissionCount field as a side effect.
    /// </summary>
    int GetValue(int index) {
        MissionCount = CommonTools.GetMissionValue(Data.ID);
        int value = 0;
        for (int i = 0; i < index; i++) {
            value += Data.Count[i];
        }
        return (MissionCount - value);
    }

    public void SetMsg() {
        CommonTools.SetTheTextString(Descript, Data.Missiondescription);
        CommonTools.SetTheTextString(Requirement, Data.Award[Nowindex] + "  ");
        CommonTools.SetTheTextString(Balance, "(" + MissionCount + "/" + Data.Count[Nowindex] + ")");
        // The float cast avoids integer division, so 5/30 gives about 0.167 instead of 0.
        BalanceSlider.value = (float)MissionCount / Data.Count[Nowindex];

        Level.text = "LV  " + Data.Level[Nowindex];

        ButtonText.text = CSVDataInfo.Language(192);

    }

    public void Refresh(UnityAction action = null) {
        if (Geteffect != null) {
            Geteffect.SetActive(true);
        }
        LevelImage.enabled = true;
        CommonTools.SetTheTextString(Descript, Data.Missiondescription);
        try {
            CommonTools.SetTheTextString(Requirement, Data.Award[Nowindex] + "  ");
            CommonTools.SetTheTextString(Balance, "(" + MissionCount + "/" + Data.Count[Nowindex] + ")");
            SloderEffect.SetActive(true);
            Timer time = Timer.createTimer("move");
            time.startTiming(0.5f,()=> {
                SloderEffect.SetActive(false);
            },(value)=> {
                // The final ratio is multiplied by the value the timer passes on each tick.
                BalanceSlider.value = (float)MissionCount / Data.Count[Nowindex] * value;
            });
            Level.text = "LV  " + Data.Level[Nowindex];
            // Turning the object off and on again restarts its Animator.
            LevelImage.gameObject.SetActive(false);
            LevelImage.gameObject.SetActive(true);
        }
        catch (Exception e) {
            Timer time = Timer.createTimer("over");
            time.startTiming(1.4f,()=> {
                if (action != null) {
                    action.Invoke();
                }
            });
            Debug.Log(e.Message + "本章所有的内容已经完成");
        }
    }

    
}
