/*
 * Fills one mission row's description, progress, slider and level from a MissionInfoChange,
 * reading its Count and Level arrays at Nowindex.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsOverItem : MonoBehaviour 
{
    public Text Descript;
    public Text Balance;
    public Text Level;
    public Slider BalanceSlider;
    public MissionInfoChange Data;
    public int Nowindex;
	// Use this for initialization
	void Start ()
    {
	
	}
	// Update is called once per frame
	void Update ()
    {
	
	}


    public void Init(MissionInfoChange msg,int index)
    {

        Data = msg;
        // On null, Data is cleared and SetMsg is skipped, leaving Nowindex unchanged.
        if (Data == null)
            return;
        Nowindex = index;
        SetMsg();
    }


    /// <summary>
    /// The description colour is given as 0–255 channels divided by 255, so 96 becomes about 0.376
    /// in Unity's 0–1 range.
    /// </summary>
    public void SetMsg()
    {

       //设置描述信息
        CommonTools.SetTheTextString(Descript, Data.Missiondescription, new Color(96f, 92f, 92f, 255f) / 255f);
       //设置进度
       CommonTools.SetTheTextString(Balance, Data.Count[Nowindex] + "/"+ Data.Count[Nowindex]);

       BalanceSlider.value = Data.Count[Nowindex] /Data.Count[Nowindex];

       //设置等级
       Level.text = "LV " + ((Data.Level[Nowindex]));
        
    }


}
