/*
 * Applies inspector test switches to a level scene. When isTestLevel is set, Awake overwrites the
 * GameManager's role level, role name, level string and skill energy before Start methods run, and
 * Start opens the fight scene and applies the leader and background settings. The long-tap, boss
 * fly time and easing values are applied in every case. Optional text overlays show the current
 * level and an FPS readout from HUDFPS.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSetting : MonoBehaviour
{
    public bool isTestLevel = false;
    public bool isShowLevel = false;
    public bool isShowFPS = false;
    public bool isRunInBackground = false;
    public bool isCanLongTap = false;

    #region 关卡测试所需参数
    public string level = "1";
    public float skillEnergy = 300;
    public int NowRoleLevel = 2;
    public string roleName = "03_SailorMars";
    public bool isOpenLeader = true;
    #endregion


    public float flyToAtkBossTime = 0.3f;

    public DG.Tweening.Ease ease = DG.Tweening.Ease.Linear;

	void Awake() 
    {
        if (isTestLevel) 
        {
            GameManager.Instance.roleInfo.lvl = NowRoleLevel;
            GameManager.Instance.roleInfo.roleName = roleName;
            GameManager.Instance.CurLevelStr = level;
            // Inside this branch isTestLevel is always true, so obstacle names are always shown in
            // test levels.
            GameManager.Instance.isShowObsName = isTestLevel;
            GameManager.Instance.taskInfo.skillInfo.maxEnergy = skillEnergy;
        }
	}

    private void Start()
    {
        if (isTestLevel)
        {
            CommonTools.ShowTheSceneForFight();
            LeaderPlayer.instance.IsOpenLeader = this.isOpenLeader;
            Application.runInBackground = this.isRunInBackground;
        }
        SelfDrag.isCanLongTap = this.isCanLongTap;
        BossInfo.flyToAtkBossTime = flyToAtkBossTime;
        BossInfo.easeLine = ease;

        if (isShowLevel) 
        {
            Transform lvl = ResourceManager.Instance.pool.Spawn(ResourceManager.CreateAndSetTheUi(null, "UIText"));
            lvl.name = "lvl";
            lvl.position = new Vector3(0, 2.5f, 0);
            lvl.GetComponentInChildren<Text>().text = "lvl : "+GameManager.Instance.CurLevelStr;
        }
        
        
        if (isShowFPS) 
        {
            Transform fps = ResourceManager.Instance.pool.Spawn(ResourceManager.CreateAndSetTheUi(null, "UIText"));
            // Sorting order 12 draws the FPS text above canvases with lower orders.
            fps.GetComponent<Canvas>().sortingOrder = 12;
            fps.name = "fps";
            fps.position = new Vector3(2, 2.5f, 0);
            Text text = fps.GetComponentInChildren<Text>();
            var hudFPS = this.gameObject.AddComponent<HUDFPS>();
            // HUDFPS pushes each reading through this callback, which writes both the text and its
            // colour; the null check skips updates when no Text was found.
            hudFPS.fpsEvent = (string fpsName, Color fpsColor) => 
            {
                if (text != null)
                {
                    text.text = fpsName;
                    text.color = fpsColor;
                }
            };
        }
    }
}
