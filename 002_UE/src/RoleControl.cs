/*
 * Drives the player's character as two copies of one prefab: one under a UI camera that plays
 * idle, hit, crisis, win and lose reactions, and one under a scene camera that is shown only
 * during skill and cut-in sequences. Init wires task events to the UI reactions. PlaySkill pauses
 * the task, slides the UI copy away, spawns the skill effect and plays the scene copy's skill;
 * PlaySkillScene then slides everything back and fires the caller's callback. Other cut-ins go
 * through AddAnimSecen into paired name and callback queues, which PlayOtherAnimScene drains one
 * entry at a time while the task stays paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Init must run before any other member, because it creates rbUI and rbScene, finds the child
/// sprites and caches the scene camera.
/// </summary>
public class RoleControl : MonoBehaviour
{
    public Transform rbUICamera;
    public Transform rbSceneCamera;
    private Camera camera_Scene;
    public RoleBase rbUI;
    public RoleBase rbScene;
    public Transform showUI;
    public Transform showScene;
    /// <summary>
    /// Current UI reaction: "idle", "wait", "hit", "Crisis", "win" or "lose". "win" blocks crisis
    /// and hit reactions, and "win", "lose" and "Crisis" stop OnCompleteMotionUI from returning to
    /// idle.
    /// </summary>
    private string rbUIAnimName;
    private string rbSceneAnimaName;

    private static Dictionary<string, int> ut;
    UE.UnityEvent<string> skillEvent = new UE.UnityEvent<string>();
    private SpriteRenderer showExplainSpr;
    string good = "efc_mess_00";
    string success = "efc_mess_01";
    string lihai = "efc_mess_02";
    string loseT = "efc_mess_03";
    string hasLittle = "efc_mess_littlebit";
    string path = "Texture/Link/";
    /// <summary>
    /// Link-count thresholds read by the hit1 branch of PlayOtherAnimScene to choose a settlement
    /// text index.
    /// </summary>
    public static int goodCount = 4;
    public static int fantasticCount = 6;
    public static int amazingCount = 9;
    public static int miracleCount = 11;
    private GameObject blackSpr;
    /// <summary>
    /// Latched by TaskProcess once progress passes process; nothing in this class clears it. It
    /// gates IsPlayHit3.
    /// </summary>
    private bool isCompleteProcess;
    /// <summary>
    /// True from PlaySkill until PlaySkillScene's wait ends, so a second PlaySkill during that time
    /// returns at once.
    /// </summary>
    private bool isPlaySkill;

    /// <summary>
    /// Hit variants 0 to 2 unlocked by hero level, filled once in Init and picked from at random in
    /// PlayHitUI.
    /// </summary>
    private List<int> hitOpenList = new List<int>();
    public float process = 0.75f;
    /// <summary>
    /// Parallel queues: AddAnimSecen enqueues a name and its callback together and
    /// PlayOtherAnimScene dequeues them together, so both must always hold the same number of
    /// entries.
    /// </summary>
    private Queue<string> animNamesQueue = new Queue<string>();
    private Queue<UnityEngine.Events.UnityAction> acQueue = new Queue<UnityEngine.Events.UnityAction>();
    /// <summary>
    /// Link count from the latest PlayHit1Scene call, read when a hit1 entry is played.
    /// </summary>
    private float linkCount;
    private bool isPlayedHit3;

    /// <summary>
    /// True while a cut-in is queued, a skill is running or the scene copy is visible.
    /// </summary>
    public bool IsPlaying
    {
        get { return animNamesQueue.Count != 0 || isPlaySkill || animNamesQueue.Count != 0 || showScene.gameObject.activeSelf; }
    }

    public RoleControl Init()
    {
        // The explanation sprite and the black backdrop are children of showScene; they start
        // hidden together with showScene.
        showExplainSpr = showScene.transform.FindChild("Exp").GetComponent<SpriteRenderer>();
        showExplainSpr.enabled = false;
        blackSpr = showScene.transform.FindChild("New Sprite").gameObject;
        showScene.gameObject.SetActive(false);
        // The prefab is chosen by role name and instantiated twice, once under each camera at the
        // same local offset.
        GameObject roleObj = ResourceManager.Instance.Load<GameObject>("Prefabs/Role/" + GameManager.Instance.roleInfo.roleName);
        GameObject ui = GameObject.Instantiate(roleObj);
        ui.transform.SetParent(rbUICamera);
        ui.transform.localPosition = new Vector3(0f, 0.15f, 1f);
        ui.transform.localScale = Vector3.one;
        rbUI = ui.GetComponent<RoleBase>();
        // Only the UI copy reports finished motions; OnCompleteMotionUI uses them for idle and
        // wait cycling.
        rbUI.OnCompleteMotionEvent.AddListener(OnCompleteMotionUI);
        GameObject scene = GameObject.Instantiate(roleObj);
        scene.transform.SetParent(rbSceneCamera);
        scene.transform.localPosition = new Vector3(0f, 0.15f, 1f);
        scene.transform.localScale = Vector3.one;
        rbScene = scene.GetComponent<RoleBase>();
        showScene.GetComponent<MeshRenderer>().sortingOrder = 13;
        TaskInfo task = GameManager.Instance.taskInfo;
        // Crisis threshold on the remaining limit: 8 or less when limitType is 0, otherwise 5 or
        // less. For example, limitType 1 with p = 5 plays crisis, while p = 6 does nothing. Once
        // the task is complete, the check is skipped.
        task.OnRefreshLimit.AddListener(
            p =>
            {
                if (task.Ts == TaskState.COMPLETE)
                {
                    return;
                }
                if (task.limitType == 0)
                {
                    if (p <= 8)
                    {
                        PlayCrisisUI();
                    }
                }
                else if (p <= 5)
                {
                    PlayCrisisUI();
                }
            });

        task.OnCompleteTask.AddListener(
            t =>
            {
                PlayWinUI();
            }
            );
        // At game end the task state alone picks the win or lose reaction.
        task.OnEndGame.AddListener(
            t =>
            {
                if(t.Ts == TaskState.COMPLETE)
                {
                    PlayWinUI();
                }
                else
                {
                    PlayLoseUI();
                }
            });
        task.TaskProcessEvent.AddListener(TaskProcess);
        // Checks roleAnims entries 4, 5 and 6 against the hero level. A level that meets entries 4
        // and 6 but not 5 yields hitOpenList {0, 2}.
        for (int i = 0; i < 3; i++)
        {
            if (rbUI.HeroLevel >= CSVDataInfo.roleAnims[4 + i].needRoleLvl)
            {
                hitOpenList.Add(i);
            }
        }
        // The scene copy and its camera stay off until a skill or cut-in shows them.
        rbScene.enabled = false;
        camera_Scene = rbSceneCamera.GetComponent<Camera>();
        camera_Scene.enabled = false;
        return this;
    }

    /// <summary>
    /// One-way latch: once p exceeds process (0.75 by default), later progress values are ignored.
    /// </summary>
    private void TaskProcess(float p)
    {
        if(isCompleteProcess)
        {
            return;
        }
        if (p > process)
        {
            isCompleteProcess = true;
        }
    }

    /// <summary>
    /// ua receives the scene role's name through skillEvent after the whole sequence ends. The task
    /// is paused here and resumed in PlaySkillScene.
    /// </summary>
    public void PlaySkill(UnityEngine.Events.UnityAction<string> ua)
    {
        if (isPlaySkill)
        {
            return;
        }
        isPlaySkill = true;
        GameManager.Instance.taskInfo.PasueTask();

        CommonTools.HumanSound("s_moon_011");
        rbUI.PlayJumpUp(false);
        // The UI copy jumps and slides up 15 units over 0.12 s; everything after that runs in the
        // tween's completion callback.
        this.showUI.DOLocalMoveY(15, 0.12f).SetEase(Ease.Linear).OnComplete(() =>
        {
            string prefab="";
            float t = 0;
            string sound;
            int lvl_ = GameManager.Instance.roleInfo.lvl;
            // GetPreFab supplies the effect prefab name, a delay t and a sound name for the role
            // and level; an empty sound name plays nothing.
            CommonTools.GetPreFab(GameManager.Instance.roleInfo.roleName, lvl_, out prefab,out t,out sound);
            GameObject go = null;
            if(sound != string.Empty)
            {
                SoundControl.Instance.PlaySound(sound,0.7f);
            }
            // If the prefab is missing, an empty GameObject is used instead, so go is never null
            // when the skill listener destroys it.
            GameObject prefeb = Resources.Load<GameObject>("Prefabs/RoleEff/"+prefab);
            if (prefeb)
            {
                go = GameObject.Instantiate<GameObject>(prefeb);
            }
            else
            {
                go = new GameObject();
            }
            CloseEffect ce = go.GetComponent<CloseEffect>();
            if(ce)
            {
                ce.ChangeAllEffect(true);
            }
            go.transform.position = Vector3.zero;

            // Zero durations set the scene copy to full white immediately, undoing any earlier
            // fade.
            ChangeColorInfo.ChangeColor(showScene.gameObject, Color.white, Color.white, 0f, 0f);
            
            camera_Scene.enabled = true;
            rbScene.enabled = true;
            // The scene copy starts at y = 5 and later slides down to y = -4.
            showScene.localPosition = new Vector3(0f, 5f, -8f);
            showScene.gameObject.SetActive(true);
            // A fixed 0.3 s is added to the effect delay; a t of 1.2 from GetPreFab makes the
            // timer wait 1.5 s.
            t += 0.3f;
            
            Timer.createTimer("xx").startTiming(t,()=>
            {
                // Level 5 plays Skill1 and measures that clip; every other level plays Skill0.
                float trbs = rbScene.GetAnimtionLength(rbScene.Skill0);
                if (lvl_ == 5)
                {
                    trbs = rbScene.GetAnimtionLength(rbScene.Skill1);
                    rbScene.PlaySkill1();
                }
                else
                {
                    rbScene.PlaySkill0();
                }

                this.showScene.DOLocalMoveY(-4, 0.18f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    isPlaySkill = true;
                    // The wait is the clip length minus the 0.3 s delay and the 0.18 s slide; a
                    // 2.0 s clip gives 1.52 s.
                    StartCoroutine(PlaySkillScene(trbs - 0.3f - 0.18f));
                    // Listeners are replaced on each call, so only this call's effect is destroyed
                    // and only this ua runs when skillEvent fires.
                    skillEvent.RemoveAllListeners();
                    skillEvent.AddListener(
                        a =>
                        {
                            Destroy(go);
                            ua(a);
                        });
                });
            },null,false,false,true);
        });
        // The skill use is counted as soon as PlaySkill is called, not when the tweens finish.
        if (GameManager.Instance.taskInfo.limitType == 1)
        {
            GameManager.Instance.AddUseSkillsCount(1);
        }
    }

    /// <summary>
    /// Runs action right away for every role except one named role. For that role, a bonus text
    /// (moves when limitType is 1, time otherwise) appears first, with 2 or 6 at hero level 5 and 1
    /// or 3 at other levels. The text flies to the limit counter, then action runs.
    /// </summary>
    public void ChectPricenceSkill(UnityEngine.Events.UnityAction action )
    {
        if(GameManager.Instance.roleInfo.roleName =="17_PrincessSerenity")
        {
            GameObject text;
            if(GameManager.Instance.taskInfo.limitType == 1)
            {
                int num= (rbScene.HeroLevel ==5)?2:1;
                text  = ResourceManager.Instance.GetEffect("eff_zengjiabushu").gameObject;

                text = CommonTools.CheckText(text, num);
            }
            else
            {
                int num = (rbScene.HeroLevel == 5) ? 6 : 3;
                text = ResourceManager.Instance.GetEffect("eff_zengjiashijian").gameObject;

                text = CommonTools.CheckText(text,num);
            }
            Animator animator =text.GetComponent<Animator>();

            // The timer waits for the text animator's current state to finish; the text then moves
            // and shrinks over 0.5 s and is destroyed before action is invoked.
            Timer.createTimer("1").startTiming(animator.GetCurrentAnimatorStateInfo(0).length, () =>
            {
            text.transform.DOMove(SettlementInfo.instance.limitNum.transform.position,0.5f);
                text.transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
                {
                    Destroy(text);
                    action.Invoke();
                });
            }, null, false, false, true);
        }
        else
        {
            action();
        }
    }

    /// <summary>
    /// Waits time seconds, then, if a "Move" child exists, waits for the current animation of the
    /// "bg" child's animator or, without "bg", of Move's animator.
    /// </summary>
    IEnumerator Open(GameObject obj , float time)
    {
        yield return new WaitForSeconds(time);
        Transform trMove = obj.transform.FindChild("Move");
        if(trMove)
        {
            Transform trBG = obj.transform.FindChild("bg");
            if(trBG)
            {
                Animator anim = trBG.transform.GetComponentInChildren<Animator>();
                yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
            }
            else
            {
                Animator anim = trMove.transform.GetComponentInChildren<Animator>();
                if(anim)
                {
                    yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
                }
            }
        }
    }
    /// <summary>
    /// A crisis never replaces the win reaction.
    /// </summary>
    public void PlayCrisisUI()
    {
        if (rbUIAnimName == "win")
        {
            return;
        }
        rbUIAnimName = "Crisis";
        rbUI.PlayCrisis();
    }
    void PlayWinUI()
    {
        rbUIAnimName = "win";
        rbUI.PlayWin(true);
    }
    void PlayLoseUI()
    {
        rbUIAnimName = "lose";
        rbUI.PlayLose(true);
    }
    /// <summary>
    /// Ignored while a hit, win or crisis reaction is current. rbUIAnimName is set to "hit" before
    /// the empty-list check.
    /// </summary>
    public void PlayHitUI()
    {
        if (rbUIAnimName == "hit" || rbUIAnimName == "win" || rbUIAnimName == "Crisis")
        {
            return;
        }
        rbUIAnimName = "hit";
        if (hitOpenList.Count == 0)
        {
            return;
        }
        // Picks a slot among unlocked hits: with hitOpenList {0, 2}, Range(0, 2) returns 0 or 1,
        // which plays Playhit0 or Playhit2.
        int index = UnityEngine.Random.Range(0, hitOpenList.Count);
        switch (hitOpenList[index])
        {
            case 0:
                rbUI.Playhit0(false);
                break;
            case 1:
                rbUI.Playhit1();
                break;
            case 2:
                rbUI.Playhit2(false);
                break;
            default:
                break;
        }
    }
    public void PlayHit1Scene(UnityEngine.Events.UnityAction ac, int linkCount_ = 4)
    {
        linkCount = linkCount_;
        AddAnimSecen("hit1", ac);
    }
    /// <summary>
    /// True only if hit3 has not been played, progress has passed process, and GameManager reports
    /// a result.
    /// </summary>
    public bool IsPlayHit3
    {
        get { return !isPlayedHit3 && isCompleteProcess && GameManager.Instance.IsSetResult(); }
    }

    /// <summary>
    /// isPlayedHit3 latches, so IsPlayHit3 is false from here on.
    /// </summary>
    public void PlayHit3Scene(UnityEngine.Events.UnityAction ac)
    {
        isPlayAnim = true;
        isPlayedHit3 = true;
        AddAnimSecen("hit3", ac);
    }
    public void PlayWinScene(UnityEngine.Events.UnityAction ac)
    {
        AddAnimSecen("win", ac);
    }
    public void PlayLoseScene(UnityEngine.Events.UnityAction ac)
    {
        AddAnimSecen("lose", ac);
    }
    /// <summary>
    /// A name already in the queue is ignored. Starting the drain with type 0 does nothing if a
    /// drain is already running; that chain picks up the new entry when it continues.
    /// </summary>
    void AddAnimSecen(string anName, UnityEngine.Events.UnityAction ac)
    {
        if (animNamesQueue.Contains(anName))
        {
            return;
        }
        GameManager.Instance.taskInfo.PasueTask();

        animNamesQueue.Enqueue(anName);
        acQueue.Enqueue(ac);
        StartCoroutine(PlayOtherAnimScene(0));
    }

    /// <summary>
    /// If the scene copy is hidden, it fades in from clear to white over time and is placed at y =
    /// -4. If it is already visible, it is set to white at once.
    /// </summary>
    private void SetSceneRole(float time)
    {        
        if (!showScene.gameObject.activeSelf)
        {
            ChangeColorInfo.ChangeColor(showScene.gameObject, Color.clear, Color.white, time, 0f);
            showScene.gameObject.SetActive(true);
            camera_Scene.enabled = true;
            rbScene.enabled = true;
            showScene.localPosition = new Vector3(showScene.localPosition.x, -4f, showScene.localPosition.z);
        }
        else
        {
            ChangeColorInfo.ChangeColor(showScene.gameObject, Color.white, Color.white, 0f, 0f);
        }
    }
    int wait00Count;
    /// <summary>
    /// Counts finished motions while idle. After a hit, the first completion resets the count and
    /// sets idle, and the next three idle completions reach 3. At hero level 3 or more, wait then
    /// plays and the count resets.
    /// </summary>
    void OnCompleteMotionUI(string rbName)
    {
        if (rbUIAnimName == "idle")
        {
            wait00Count++;
        }
        else
        {
            wait00Count = 0;
        }
        if (rbUIAnimName == "win" || rbUIAnimName == "lose" || rbUIAnimName == "Crisis")
        {
            return;
        }
        rbUIAnimName = "idle";
        if (rbUI.HeroLevel >= 3 && wait00Count >= 3)
        {
            rbUIAnimName = "wait";
            wait00Count = 0;
            rbUI.PlayWait1(false);
        }

    }

    public bool isPlayAnim;
    /// <summary>
    /// After the wait, the scene copy slides up and is hidden, then the UI copy slides back to 0.
    /// The task resumes here only if no cut-ins are queued; otherwise the drain resumes it.
    /// ChectPricenceSkill then fires skillEvent.
    /// </summary>
    IEnumerator PlaySkillScene(float t)
    {
        if (isPlaySkill)
        {
            yield return new WaitForSeconds(t);
            isPlaySkill = false;
            this.showScene.DOLocalMoveY(15, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                rbScene.PlayJumpDown(false);
                this.showUI.DOLocalMoveY(0, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    if (animNamesQueue.Count == 0)
                    {
                        GameManager.Instance.taskInfo.ContinueTask();
                    }
                    this.ChectPricenceSkill(() =>
                    {
                        skillEvent.Invoke(rbScene.roleName);
                    });
                });

                showScene.gameObject.SetActive(false);
                rbScene.enabled = false;
                camera_Scene.enabled = false;
            });
        }
    }
    /// <summary>
    /// Keeps a single drain running: type 0 (a new start from AddAnimSecen) respects the flag,
    /// while type 1 (the continuation from ToContinue) bypasses it.
    /// </summary>
    bool isPlayingOtherAnimScene = false;
    IEnumerator PlayOtherAnimScene(int type)
    {
        if (isPlayingOtherAnimScene && type == 0)
        {
            yield break;
        }

        // With nothing left, the scene is hidden and the task resumes unless it is already over.
        if (animNamesQueue.Count == 0)
        {
            isPlayingOtherAnimScene = false;

            showScene.gameObject.SetActive(false);
            rbScene.enabled = false;
            camera_Scene.enabled = false;
            if (!GameManager.Instance.taskInfo.IsOver())
            {
                GameManager.Instance.taskInfo.ContinueTask();
            }
            yield break;
        }
        isPlayingOtherAnimScene = true;

        UnityEngine.Events.UnityAction ac = acQueue.Dequeue();
        string anName = animNamesQueue.Dequeue();
        // Each entry lasts totalTime times timeP: 2 × 0.98 = 1.96 s by default, and 1.5 × 0.98 =
        // 1.47 s for hit1.
        float totalTime = 2;
        bool isTimer = false;
        float timeP = 0.98f;
        bool isShowS = true;
        switch (anName)
        {
            case "hit1":
                isShowS = false;
                totalTime = 1.5f;
                // Index from the link count: 5 gives 3, 7 gives 4 and 10 gives 5.
                int index = 0;
                if(linkCount >= goodCount && linkCount < fantasticCount)
                {
                    index = 3;
                }
                else if (linkCount >= fantasticCount && linkCount < amazingCount)
                {
                    index = 4;
                }
                else if (linkCount >= amazingCount && linkCount < miracleCount)
                {
                    index = 5;
                }
                else if (miracleCount >= 10)
                {
                    index = 6;
                }
                SettlementInfo.instance.ShowTsText(index,null,0f);
                break;
            case "hit3":
                rbScene.Playhit2(true);
                showExplainSpr.sprite = ResourceManager.Instance.Load<Sprite>(path + hasLittle);
                if(IconInfo.instance != null)
                    IconInfo.instance.Show(0, totalTime * timeP);
                blackSpr.SetActive(true);
                // Waits one frame before switching the music and playing the voice line.
                yield return null;
                SoundControl.Instance.PlayLvlMusic(GameManager.Instance.taskInfo.bossInfo.basicInfo.isActive ? SoundInfo.lvlBossChangeBGM : SoundInfo.lvlChangeBGM);
                CommonTools.HumanSound("s_moon_020");
                break;
            case "win":
                rbScene.PlayWin(true);
                // Win and lose clear all pending entries, so nothing queued behind them plays.
                animNamesQueue.Clear();
                acQueue.Clear();
                showExplainSpr.sprite = ResourceManager.Instance.Load<Sprite>(path + success);
                CommonTools.HumanSound("s_moon_018");
                IconInfo.instance.Show(1, totalTime * timeP);
                blackSpr.SetActive(true);
                break;
            case "lose":
                isTimer = true;
                rbScene.PlayLose(true);
                animNamesQueue.Clear();
                acQueue.Clear();
                showExplainSpr.sprite = ResourceManager.Instance.Load<Sprite>(path + loseT);
                CommonTools.HumanSound("s_moon_019");
                IconInfo.instance.Show(2, totalTime * timeP);
                blackSpr.SetActive(true);
                break;
            default:
                break;
        }
        // Every entry except hit1 shows the explanation sprite; hit1 also leaves the scene copy
        // hidden.
        if (anName != "hit1")
        {
            showExplainSpr.enabled = true;
        }
        if (isShowS)
        {
            SetSceneRole(totalTime / 3f);
        }
        // A callback is scheduled only for the entry that empties the queue; callbacks of earlier
        // entries are dequeued without being invoked.
        if (animNamesQueue.Count == 0)
        {
            if (isTimer)
            {
                Timer.createTimer("sss").startTiming(totalTime * timeP, () =>
                {
                    isPlayingOtherAnimScene = false;
                    showScene.gameObject.SetActive(false);
                    rbScene.enabled = false;
                    camera_Scene.enabled = false;
                    isPlayAnim = false;
                    ac();
                }, null, true, false, true);
                if (isShowS)
                {
                    ChangeColorInfo.ChangeColor(showScene.gameObject, Color.white, Color.white, 0f, 0f);
                }
                // For lose, the timer hides the scene, resets the drain flag and calls ac. The
                // coroutine ends here, so ToContinue is not called.
                yield break;
            }
            if (isShowS)
            {
                ChangeColorInfo.ChangeColor(showScene.gameObject, Color.white, Color.white, 0f, totalTime * timeP, () =>
                {
                    isPlayAnim = false;
                    if (ac != null)
                    {
                        ac();
                    }
                });
            }
            else
            {
                Timer.createTimer("sss").startTiming(totalTime * timeP, () =>
                {
                    isPlayAnim = false;
                    if (ac != null)
                    {
                        ac();
                    }
                }, null, false, false, true);
            }

        }
        // The backdrop hides after the entry's time, then the drain moves on.
        yield return new WaitForSeconds(totalTime * timeP);
        blackSpr.SetActive(false);
        ToContinue(anName);
    }
    /// <summary>
    /// hit3 also switches the background. Calling PlayOtherAnimScene(1) either plays the next entry
    /// or, if the queue is empty, hides the scene and resumes the task.
    /// </summary>
    void ToContinue(string anName)
    {
        if (anName == "hit3")
        {
            BGInfo.instance.SetRabinowBg();
        }
        showExplainSpr.enabled = false;
        StartCoroutine(PlayOtherAnimScene(1));
    }
}
