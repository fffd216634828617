/*
 * Tracks one boss on the board: its hit points, its move counter and the element tags that can
 * hurt it. Init must run first, because the BossG setter (reached through SetBoss) reads basicInfo
 * and maxHp to build the HP bar. AddBossCode registers board cells, and a non-empty bossDic is
 * what makes the boss active. SetDamage takes one hit point per matching element and flies a trail
 * to the boss, with the bar, sound and death fade updated when the flight ends. ToAction is called
 * once per turn with a callback; ChangeTargets or SetObs then compares the steps counted by
 * OnMoveOneStep with setRBCteps, and the callback is invoked on every path except the obstacle
 * attack.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Venus;

public class BossInfo
{
    #region 数据
    /// <summary>
    /// HP fill bar; its fillAmount follows hp/maxHp, and its sprite is swapped for redImage's once
    /// HP reaches a quarter.
    /// </summary>
    public Image image;
    public Image redImage;
    public Text numText;
    private Text hpText;
    /// <summary>
    /// Set the moment hp reaches 0 in SetDamage, which makes IsActive false from then on.
    /// </summary>
    private bool isDied = false;
    /// <summary>
    /// Configuration shared with callers; hp and removeBossCodes are changed in place by this
    /// class.
    /// </summary>
    public BossBasicInfo basicInfo = null;
    private TaskInfo taskInfo = null;
    /// <summary>
    /// Duration of each trail's flight; the trail object lives for this plus 0.1 s plus its stagger
    /// delay.
    /// </summary>
    public static float flyToAtkBossTime = 0.3f;
    private Animator arCameraShake = null;
    private AnimatorBase animBase;
    //事件
    public UE.UnityEvent<BossInfo, int, int[]> OnActionEvent = new UE.UnityEvent<BossInfo, int, int[]>();
    private GameObject bossG = null;
    private int maxHp;
    private bool isChangeRedHp = false;
    /// <summary>
    /// Created on the first hurt sound and restarted on later ones; after 0.5 s it re-enables the
    /// hurt sound.
    /// </summary>
    private Timer timerBossAtk;
    private bool isPlayingSound = false;
    /// <summary>
    /// Taken modulo 3 to stagger and bend consecutive trails.
    /// </summary>
    private int damageCount = 0;
    /// <summary>
    /// Guards the death visuals so they run in one tween callback only; isDied is set earlier, when
    /// the hit is registered.
    /// </summary>
    private bool isMiss = false;

    private int moveStepsRBC;
    /// <summary>
    /// Never reset; used by ChangeTargets to limit how far moveStepsRBC may run ahead.
    /// </summary>
    private int moveStepsRBCTemp;
    private int moveStepsObs;
    private int moveStepsObsTemp;
    public Dictionary<string, List<MapIndex>> bossDic = new Dictionary<string, List<MapIndex>>();
    public static DG.Tweening.Ease easeLine = Ease.Linear;
    public UnityEngine.Events.UnityAction actionCallBack;
    /// <summary>
    /// Snapshot of the starting targets, used as the pool of replacements once one target remains.
    /// </summary>
    private List<ElementInfo> oldEleTargets = new List<ElementInfo>();
    #endregion
    /// <summary>
    /// Assigning this spawns the HP canvas as a child of the boss.
    /// </summary>
    public GameObject BossG
    {
        get { return bossG; }
        set
        {
            bossG = value;
            animBase = bossG.GetComponent<AnimatorBase>();

            // The canvas sits 60 units below the boss and 0.1 toward the camera.
            Transform tran = ResourceManager.Instance.pool.Spawn(ResourceManager.CreateAndSetTheUi(null, "Canvas_BossHp"));
            tran.SetParent(bossG.transform);
            tran.localPosition = new Vector3(0, -60, -0.1f);
            image = tran.transform.Find("Image_HP").GetComponent<Image>();
            hpText = image.transform.Find("hp").GetComponent<Text>();
            numText = tran.transform.Find("Image_NumBG/Text").GetComponent<Text>();

            if (numText != null)
            {
                numText.text = basicInfo.setRBCteps.ToString();
            }

            arCameraShake = UnityEngine.Camera.main.GetComponent<Animator>();
            hpText.text = basicInfo.hp + "/" + maxHp;
            redImage = tran.transform.Find("Image_HP_red").GetComponent<Image>();
        }
    }

    /// <summary>
    /// Element code "57" selects Boss1, "120" selects Boss3, and any other code selects Boss2;
    /// assigning BossG runs the setter above.
    /// </summary>
    public void SetBoss(Vector3 pos)
    {
        string path = "Prefabs/Boss/Boss2";
        if (basicInfo.eleInfo.code == "57")
        {
            path = "Prefabs/Boss/Boss1";
        }
        else if (basicInfo.eleInfo.code == "120")
        {
            path = "Prefabs/Boss/Boss3";
        }
        BossG = ResourceManager.Instance.pool.Spawn(Resources.Load<Transform>(path)).gameObject;
        BossG.transform.position = pos;
    }

    //初始化
    public void Init(TaskInfo info, BossBasicInfo bbinfo)
    {
        taskInfo = info;
        //基础信息（血量等--读配置文件）
        basicInfo = bbinfo;
        maxHp = bbinfo.hp;

        //boss不能消除目标
        for (int i = 0; i < basicInfo.removeBossCodes.Count; i++)
        {
            ElementInfo eleinfo = basicInfo.removeBossCodes[i];
            oldEleTargets.Add(eleinfo);
        }
    }

    /// <summary>
    /// Groups cells by code; a repeated cell is appended again, not deduplicated.
    /// </summary>
    public void AddBossCode(string code, int m, int n)
    {
        MapIndex ma = new MapIndex(m, n);
        if (bossDic.ContainsKey(code))
        {
            bossDic[code].Add(ma);
            return;
        }
        bossDic.Add(code, new List<MapIndex>() { ma });
    }

    public void SetDamage(ElementInfo info, Vector3 pos)
    {
        if (!IsActive() || info == null)
        {
            return;
        }

        // Only an element whose tag matches a current target does damage; an empty target list
        // ignores every hit.
        if (basicInfo.removeBossCodes.All(item => item.tag != info.tag)) return;

        damageCount++;
        // Example: damageCount 1 gives judge 1, bend -1, delay 0.08 s; 2 gives bend 1, delay 0.16
        // s; 3 gives judge 0, bend 1, no delay.
        int judge = damageCount % 3;
        float bend = 0;
        bend = (judge == 1) ? -1 : 1;
        float delayTime = judge * 0.08f;
        Transform tran = ResourceManager.Instance.GetEffect(GetTailEffectName(info.tag), null, pos).gameObject.AddComponent<SelfDestroy>().SetDestoryTime(flyToAtkBossTime + 0.1f + delayTime).transform;
        tran.gameObject.SetActive(false);
        tran.gameObject.SetActive(true);

        //贝塞尔曲线 贯穿
        Bezier line = new Bezier(tran.position,
             tran.position + new Vector3(bend, 0.3f, 0),
             tran.position + new Vector3(bend, 0, 0),
             BossG.transform.position + Vector3.back);
        List<Vector3> vs = new List<Vector3>();
        // Samples t = 0.01 to 1.00, giving 100 points that exclude the start.
        for (int i = 1; i <= 100; i++)
        {
            Vector3 v = line.GetPointAtTime(i * 0.01f);
            vs.Add(v);
        }

        // HP drops at once, clamped at 0, so quick successive hits all count before any flight
        // lands.
        basicInfo.hp = (basicInfo.hp - 1) > 0 ? basicInfo.hp - 1 : 0;
        // p is captured now, so each landing shows the ratio as of its own hit.
        float p = (float)basicInfo.hp / maxHp;

        // Death is registered immediately, and later SetDamage calls return early.
        if (basicInfo.hp == 0 && !isDied)
        {
            GameManager.Instance.AddDestoryEnemyCount(1);
            isDied = true;
            taskInfo.SubmitTask(basicInfo.eleInfo);
        }
        //飞一个到boss身上
        tran.DOPath(vs.ToArray(), flyToAtkBossTime, DG.Tweening.PathType.Linear, PathMode.TopDown2D, 10).SetEase(DG.Tweening.Ease.Linear).OnComplete(() =>
        {
            if (animBase != null && animBase.Hs == HeroState.IDLE)
            {
                animBase.Play(HeroState.BYATTACK);
            }
            if (image != null)
            {
                image.fillAmount = p;
            }
            // basicInfo.hp is read when the flight lands, so the first trail landing after hp
            // reaches 0 plays the death sequence.
            if (basicInfo.hp == 0 && !isMiss)
            {
                isMiss = true;
                //播放头盖骨破裂声音
                SoundControl.Instance.PlaySound(SoundInfo.bossDied, SoundControl.BaseSoundVolumeNum);
                Animator ar = bossG.GetComponent<Animator>();
                if (ar != null)
                {
                    ar.enabled = true;
                }
                List<Image> imgS = GetChildRR<Image>(bossG.transform);
                for (int i = 0; i < imgS.Count; i++)
                {
                    imgS[i].DOColor(Color.clear, 1f);
                }

                List<Text> data = GetChildRR<Text>(bossG.transform);
                for (int i = 0; i < data.Count; i++)
                {
                    data[i].DOColor(Color.clear, 1f);
                }
                // Hides the boss 0.5 s after the 1 s fade to clear has finished.
                Timer.createTimer("bossDied").startTiming(1.5f, () =>
                {
                    bossG.SetActive(false);
                });
                ResourceManager.Instance.GetEffect("bossdied", null, bossG.transform.position + new Vector3(0, -0.5f, -1)); ;
            }
            else  //播放受击声音
            {
                // Throttles the hurt sound to at most once per 0.5 s window.
                if (!isPlayingSound)
                {
                    isPlayingSound = true;
                    if (timerBossAtk == null)
                    {
                        timerBossAtk = Timer.createTimer("timerBossAtk");
                        timerBossAtk.startTiming(0.5f, () =>
                        {
                            AllowHurtSoundAgain();
                        }, null, false, false, false);
                    }
                    else
                    {
                        timerBossAtk.reStartTimer();
                    }
                    SoundControl.Instance.PlaySound(SoundInfo.bossDamage, SoundControl.BaseSoundVolumeNum);
                }
            }
            // Reports damage progress; for example, maxHp 20 and hp 15 give p 0.75 and report
            // 0.25.
            taskInfo.TaskProcessEvent.Invoke(1f - p);
            hpText.text = basicInfo.hp + "/" + maxHp;
            // For example, maxHp 20 and hp 5 give p 0.25, which switches to the red sprite once.
            if (p <= 0.25f && !isChangeRedHp)
            {
                isChangeRedHp = true;
                image.sprite = redImage.sprite;
            }
        }).SetDelay(delayTime);
    }

    private void AllowHurtSoundAgain()
    {
        isPlayingSound = false;
    }

    //从父节点把组件全遍历出来
    private List<T> GetChildRR<T>(Transform tran)
    {
        List<T> list = new List<T>();
        List<GameObject> list1 = ExtGetAllChildrenObject(tran.gameObject);
        for (int i = 0; i < list1.Count; i++)
        {
            T result = list1[i].GetComponent<T>();
            if (result != null)
            {
                list.Add(result);
            }
        }
        return list;
    }

    /// <summary>
    /// Walks breadth-first by appending grandchildren while iterating; Count is re-read on each
    /// pass, so appended objects are visited too.
    /// </summary>
    public static List<GameObject> ExtGetAllChildrenObject(GameObject obj)
    {
        var childrens = ExtGetChildrenObject(obj);
        for (int i = 0; i < childrens.Count; i++)
        {
            for (int j = 0; j < childrens[i].transform.childCount; j++)
            {
                GameObject result = childrens[i].transform.GetChild(j).gameObject;
                if (result != null)
                {
                    childrens.Add(result);
                }
            }
        }
        return childrens;
    }

    private static List<GameObject> ExtGetChildrenObject(GameObject obj)
    {
        var childrens = new List<GameObject>();
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            childrens.Add(obj.transform.GetChild(i).gameObject);
        }

        return childrens;
    }

    public void OnMoveOneStep(TaskInfo info)
    {
        if (!IsActive())
        {
            return;
        }
        moveStepsRBC++;
        moveStepsObs++;
    }

    /// <summary>
    /// When the boss is inactive, the callback runs at once. An empty or null setObsCount selects
    /// the target-changing attack; otherwise the obstacle attack runs.
    /// </summary>
    public void ToAction(UnityEngine.Events.UnityAction callBack)
    {
        actionCallBack = callBack;
        if (!IsActive())
        {
            actionCallBack.Invoke();
            return;
        }

        if (basicInfo.setObsCount == null || basicInfo.setObsCount.Length == 0)
        {
            ChangeTargets();
        }
        else
        {
            SetObs();
        }
    }

    private void ChangeTargets()
    {
        // If the counter is more than one past Temp, Temp advances by one and the counter is
        // pulled back to Temp+1, e.g. Temp 0 and counter 3 become 1 and 2.
        if (moveStepsRBCTemp + 1 < moveStepsRBC)
        {
            moveStepsRBCTemp++;
            moveStepsRBC = moveStepsRBCTemp + 1;
        }
        // The boss attacks once the step threshold is reached.
        if (moveStepsRBC >= basicInfo.setRBCteps)
        {

            moveStepsRBC = 0;
            if (numText != null)
            {
                numText.text = "0";
            }

            Vector3 heTailPos = GameUiManager.Instance.TaskPos;
            heTailPos.z = -1f;
            if (animBase != null)
            {
                animBase.Play(HeroState.ATTACK);
            }
            // The cloud effect lives 3 s and stays hidden until the 0.9 s timer below; its move
            // also waits 0.9 s and then takes 1.2 s.
            Transform tran = ResourceManager.Instance.GetEffect("eff-yunwu_UI", null, BossG.transform.position + Vector3.back).gameObject.AddComponent<SelfDestroy>().SetDestoryTime(3).transform;
            tran.gameObject.SetActive(false);
            DG.Tweening.ShortcutExtensions.DOMove(tran, heTailPos, 1.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                moveStepsRBC = 0;
                // With several targets, one is removed at random. With a single target and a pool
                // of more than one, it is swapped for a different tag, with at most about 100
                // rerolls before the draw is kept. A pool of exactly one leaves the target as it
                // is.
                if (basicInfo.removeBossCodes.Count > 1)
                {
                    int index = UnityEngine.Random.Range(0, basicInfo.removeBossCodes.Count);
                    basicInfo.removeBossCodes.RemoveAt(index);
                }
                else if (oldEleTargets.Count != 1)
                {
                    ElementInfo oldEleInfo = basicInfo.removeBossCodes[0];
                    int index = UnityEngine.Random.Range(0, oldEleTargets.Count);
                    ElementInfo newEleInfo = oldEleTargets[index];
                    for (int i = 0; oldEleInfo.tag == newEleInfo.tag; i++)
                    {
                        if (i == 100)
                        {
                            break;
                        }
                        index = UnityEngine.Random.Range(0, oldEleTargets.Count);
                        newEleInfo = oldEleTargets[index];
                    }
                    basicInfo.removeBossCodes.Clear();
                    basicInfo.removeBossCodes.Add(newEleInfo);
                }
                // Action type 0 with payload {1}.
                OnActionEvent.Invoke(this, 0, new int[] { 1 });
                if (numText != null)
                {
                    // Shows the remaining steps, or the full count when none remain; e.g. 5 steps
                    // with counter 2 shows "3", and counter 0 shows "5".
                    numText.text = (basicInfo.setRBCteps - moveStepsRBC > 0 ? basicInfo.setRBCteps - moveStepsRBC : basicInfo.setRBCteps) + "";
                }
                tran.GetChild(1).gameObject.SetActive(true);
                actionCallBack.Invoke();
            }).SetDelay(0.9f);
            // Matches the tween delay, so the effect appears, the camera shakes and the sound
            // plays as the cloud starts moving.
            Timer.createTimer("Timer").startTiming(0.9f, () =>
            {
                tran.gameObject.SetActive(true);
                if (!arCameraShake.enabled)
                {
                    arCameraShake.enabled = true;
                }
                arCameraShake.Play("camerashake");
                SoundControl.Instance.PlaySound(SoundInfo.bossAtk, SoundControl.BaseSoundVolumeNum);
            });
        }
        else
        {
            if (numText != null)
            {
                numText.text = (basicInfo.setRBCteps - moveStepsRBC > 0 ? basicInfo.setRBCteps - moveStepsRBC : basicInfo.setRBCteps) + "";
            }
            actionCallBack.Invoke();
        }
    }

    /// <summary>
    /// Uses the same catch-up and setRBCteps threshold as ChangeTargets, but with the obstacle
    /// counter. On reaching the threshold it raises type 1 with setObsCount and does not invoke
    /// actionCallBack itself.
    /// </summary>
    private void SetObs()
    {
        if (moveStepsObsTemp + 1 < moveStepsObs)
        {
            moveStepsObsTemp++;
            moveStepsObs = moveStepsObsTemp + 1;
        }
        if (moveStepsObs >= basicInfo.setRBCteps)
        {
            if (numText != null)
            {
                numText.text = "0";
            }

            moveStepsObs = 0;
            OnActionEvent.Invoke(this, 1, basicInfo.setObsCount);
            SoundControl.Instance.PlaySound(SoundInfo.bossAtk, SoundControl.BaseSoundVolumeNum);
        }
        else
        {
            if (numText != null)
            {
                numText.text = (basicInfo.setRBCteps - moveStepsObs > 0 ? basicInfo.setRBCteps - moveStepsObs : basicInfo.setRBCteps) + "";
            }
            actionCallBack.Invoke();
        }
    }
    /// <summary>
    /// With isChange set, plays the attack and a cloud flight to pos, shown after 0.8 s and moving
    /// for 0.3 s, then refreshes the counter and runs action. Without it, only the counter is
    /// refreshed.
    /// </summary>
    public void SetObsEffect(bool isChange, Vector3 pos, UnityEngine.Events.UnityAction action = null)
    {
        if (isChange)
        {
            if (animBase != null)
            {
                animBase.Play(HeroState.ATTACK);
            }
            Transform tran = ResourceManager.Instance.GetEffect("eff-yunwu_UI", null, BossG.transform.position + Vector3.back).gameObject.AddComponent<SelfDestroy>().SetDestoryTime(2).transform;
            tran.gameObject.SetActive(false);
            DG.Tweening.ShortcutExtensions.DOMove(tran, pos, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (numText != null)
                {
                    numText.text = (basicInfo.setRBCteps - moveStepsObs > 0 ? basicInfo.setRBCteps - moveStepsObs : basicInfo.setRBCteps) + "";
                }
                if (action != null)
                {
                    action.Invoke();
                }
            }).SetDelay(0.8f);
            Timer.createTimer("Timer").startTiming(0.8f, () =>
            {
                tran.gameObject.SetActive(true);
                if (!arCameraShake.enabled)
                {
                    arCameraShake.enabled = true;
                }
                arCameraShake.Play("camerashake");
            });
        }
        else
        {
            if (numText != null)
            {
                numText.text = (basicInfo.setRBCteps - moveStepsObs > 0 ? basicInfo.setRBCteps - moveStepsObs : basicInfo.setRBCteps) + "";
            }
        }
    }

    /// <summary>
    /// Inactive when dead or when no board cells are registered.
    /// </summary>
    private bool IsActive()
    {
        if (isDied || bossDic.Count == 0)
        {
            return false;

        }
        return true;
    }

    /// <summary>
    /// Returns the same effect name for every tag.
    /// </summary>
    private string GetTailEffectName(string tag_)
    {
        return "eff_tuowei_tongyong";
    }
}
