/*
 * Runs the end-of-turn cycle for a match board held in mapInfo. A check is scheduled and debounced
 * through checkAllEndQueue, and it goes ahead only once filling and movement have stopped. If the
 * task is not over, the board hazards act in a fixed chain of callbacks: skill change, boss,
 * wreckage, black fog, demon, then leader or prism. If the task is over, StartSettlement converts
 * leftover limit into bonus specials and detonates them. Shared flags such as isShowZB, isClearUp
 * and isSettlementing decide which branch runs on the next pass.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Venus;
using UnityEngine.Events;

public partial class MainControl : MonoBehaviour
{
    #region 公有函数
    /// <summary>
    /// Schedules an end-of-turn check at half of time_checkAll. Each request pushes a token, so
    /// ToCheckIsAllEnd can see whether a later request is still waiting.
    /// </summary>
    private void ToWaitCheckIsAllEnd()
    {
        checkAllEndQueue.Enqueue(1);
        Invoke("ToCheckIsAllEnd", time_checkAll * 0.5f);
    }

    private void ToCheckIsAllEnd()
    {
        // Only the most recent request runs. For example, three quick requests queue three tokens:
        // the first two invocations see counts 3 and 2, drop their token and return, and only the
        // third goes on.
        if (checkAllEndQueue.Count > 1)
        {
            checkAllEndQueue.Dequeue();
            return;
        }
        checkAllEndQueue.Dequeue();
        // The turn is not treated as finished while a fill is running, queued, or waiting in
        // fillEleList.
        if (isFilling)
        {
            return;
        }
        if (fillQueue.Count != 0)
        {
            return;
        }
        if (fillEleList.Count != 0)
        {
            return;
        }
        // IsEmptyToFill has a side effect: when it finds fillable holes it queues them and starts
        // a fill. Returning here leaves the turn open until that fill is done.
        if(IsEmptyToFill())
        {
            return;
        }

        if (!IsAllEndMoving())
        {
            return;
        }
        
        if (roleC.isPlayAnim)
        {
            return;
        }

        // The fall sound plays only if a link was made this turn and the wreckage is not moving.
        if (linkInfo.linkCount != 0 && !taskInfo.maskInfo.IsMaskMove())
        {
            SoundControl.Instance.PlaySound(SoundInfo.fall, 0.7f);
        }
        
        if(taskInfo.IsOver())
        {
            // Unless special clearing has already begun (isClearUp), it snapshots linkCount and
            // checks at once so the combo display resets. It then starts settlement and zeroes
            // canInputCount.
            UnityAction callBack = delegate ()
                {
                    if (!isClearUp)
                    {
                        linkInfo.tempLinkCount = linkInfo.linkCount;
                        CancelInvoke("CheckLinkInfo");
                        Invoke("CheckLinkInfo", 0);
                    }
                    
                    StartCoroutine(StartSettlement());
                    linkInfo.canInputCount = 0;
                };

            // On the first pass after the task ends, isShowZB is set and the wreckage gets one
            // last action before settlement. With isShowZB set, OnMaskAction handles only code
            // "103" masks with isZBMiss. Later passes skip straight to settlement.
            if (!isShowZB)
            {
                isShowZB = true;
                linkInfo.tempLinkCount = linkInfo.linkCount;
                CancelInvoke("CheckLinkInfo");
                Invoke("CheckLinkInfo", 0);
                taskInfo.maskInfo.ToAction(callBack);
            }
            else
            {
                callBack();
            }
        }
        else
        {
            // The hazard steps are nested as callbacks, so their order is fixed: optional skill
            // change, boss, wreckage, fog, demon, final step. Each step starts only when the step
            // before it invokes the callback it was given.
            UnityAction resetBlast = delegate () {
                UnityAction callBack1 = delegate (){
                    UnityAction bossCallBack = delegate () {
                        UnityAction maskCallBack = delegate () {
                            UnityAction fogCallBack = delegate () {
                                UnityAction demonCallBack = delegate () {
                                    // The leader takes the turn when it is active and either
                                    // moveStep is non-zero or the current level's x value is 9. In
                                    // that case moveStep resets. Otherwise the prism acts and the
                                    // prompt timer starts; on the leader path, LeaderCallBack
                                    // starts that timer instead.
                                    if (LeaderPlayer.instance.isLeading && (linkInfo.moveStep != 0 || GameManager.Instance.CurLVL_V2.x == 9f))
                                    {
                                        LeaderPlayer.instance.Lead(true);
                                        linkInfo.moveStep = 0;
                                    }
                                    else
                                    {
                                        taskInfo.prismInfo.ToAction();
                                        Invoke("StartPromptTimer", time_checkAll * 0.2f);
                                    }
                                    // Snapshots linkCount. CheckLinkInfo then runs after linkTime
                                    // and clears the combo only if no new link has been made by
                                    // then.
                                    linkInfo.tempLinkCount = linkInfo.linkCount;
                                    CancelInvoke("CheckLinkInfo");
                                    Invoke("CheckLinkInfo", linkInfo.linkTime);
                                    linkInfo.canInputCount = 0;
                                };
                                taskInfo.demonInfo.ToAction(demonCallBack);
                            };
                            taskInfo.fogInfo.ToAction(fogCallBack);
                        };
                        taskInfo.maskInfo.ToAction(maskCallBack);
                    };
                    taskInfo.bossInfo.ToAction(bossCallBack);
                };
                if (taskInfo.skillInfo.IsCanUseSkill)
                {
                    ChangeSkillP(callBack1);
                }
                else
                {
                    callBack1();
                }
            };
            
            // blastFlag picks which hit scene gets resetBlast, so the chain starts exactly once.
            // Example: goodLinkCount meets goodCount and IsPlayHit3 is true, so blastFlag ends at
            // 2. Hit1 then plays with a null callback and Hit3 carries resetBlast.
            int blastFlag = 0;
            if (linkInfo.goodLinkCount >= RoleControl.goodCount)
            {
                blastFlag = 1;
            }
            if (roleC.IsPlayHit3)
            {
                blastFlag = 2;
            }
            // The Hit1 scene plays whenever the good-link threshold is met, but it gets the
            // callback only when Hit3 is not also playing.
            if (linkInfo.goodLinkCount >= RoleControl.goodCount)
            {
                roleC.PlayHit1Scene(blastFlag == 1 ? resetBlast : null, linkInfo.goodLinkCount);
            }
            if (roleC.IsPlayHit3)
            {
                roleC.PlayHit3Scene(blastFlag == 2 ? resetBlast : null);
            }
            // When neither hit scene plays, the hazard chain starts at once.
            if (blastFlag == 0)
            {
                resetBlast();
            }
        }
        // These run on every pass that gets this far, whether or not the task is over, so
        // isLeftDrop switches each settled turn.
        linkInfo.goodLinkCount = 0;
        isLeftDrop = !isLeftDrop;
    }
    /// <summary>
    /// Starts the prompt timer for the leader path, with the same delay the chain's last step uses
    /// when the leader does not act.
    /// </summary>
    public void LeaderCallBack()
    {
        Invoke("StartPromptTimer", time_checkAll * 0.2f);
    }
    #endregion

    #region 私有函数
    /// <summary>
    /// 检验连击进度信息
    /// </summary>
    private void CheckLinkInfo()
    {
        // Example: tempLinkCount was set to 4 when this was scheduled. If another link has since
        // raised linkCount to 5, the combo is kept. Otherwise link info is cleared and the combo
        // text hidden.
        if (linkInfo.tempLinkCount == linkInfo.linkCount)
        {
            linkInfo.Clear();
            ToShowComboText(0);
        }
    }

    /// <summary>
    /// Boss的动作
    /// </summary>
    /// <param name="info"></param>
    /// <param name="type"></param>
    /// <param name="count"></param>
    private void OnBossAction(BossInfo info, int type, int[] count)
    {
        // Type 0 does nothing here; only type 1 places obstacles or demons.
        switch (type)
        {
            case 0:
                break;
            case 1://添加障碍
                // With no normal element left, the boss step is reported done at once, without the
                // two-second delay.
                List<SelfInfo> tar = FindAllNormalEle();
                if (tar.Count == 0)
                {
                    taskInfo.bossInfo.actionCallBack();
                    break;
                }
                // Code "58" places fence or baffle obstacles. count[i] is how many of bossObs[i]
                // to place, each on a distinct random cell taken out of tar.
                if (info.basicInfo.eleInfo.code == "58")//岩石巨人的行动
                {
                    for (int i = 0; i < count.Length; i++)
                    {
                        int c = count[i];
                        while (c > 0 && tar.Count > 0)
                        {
                            int index = Random.Range(0, tar.Count);
                            SelfInfo temp = tar[index];
                            tar.RemoveAt(index);
                            // A producer cell is used only while another active, non-obstacle
                            // producer cell is still among the unpicked candidates.
                            if (mapInfo[temp.x, temp.y].isProduce)
                            {
                                int amount = tar.Count(item => { return mapInfo[item.x, item.y].isProduce && mapInfo[item.x, item.y].isActive && !mapInfo[item.x, item.y].isObstacle; });
                                if (amount == 0)
                                {
                                    // c is not decremented here. The cell is already removed from
                                    // tar, so the loop still ends when candidates run out.
                                    continue;
                                }
                            }
                            BossSetObs(temp.x, temp.y, taskInfo.bossInfo.basicInfo.bossObs[i]);
                            c--;
                        }
                    }
                }
                else
                {
                    // The other boss branch places demons, on normal or special cells as p_desSpec
                    // chooses.
                    tar = FindAllNormalEle();
                    List<SelfInfo> specials = FindAllSpecial();

                    // arr starts as the same list object as tar, so AddRange on arr also grows
                    // tar.
                    List<SelfInfo> arr = tar;
                    // Random.Range(1, 101) returns 1 to 100, so p_desSpec acts as a percentage.
                    // With 30, rolls 1 to 30 target specials. A value of -1 never passes the roll
                    // and instead merges specials into the normal pool.
                    bool ifUse = Random.Range(1, 101) <= taskInfo.bossInfo.basicInfo.p_desSpec;
                    bool hasMix = false;
                    if (ifUse)
                    {
                        arr = specials;
                    }
                    else if (taskInfo.bossInfo.basicInfo.p_desSpec == -1)
                    {
                        arr.AddRange(specials);
                    }
                    // If the chosen pool is empty, the other pool is appended so the boss still
                    // has targets.
                    if (arr.Count == 0 && !hasMix)
                    {
                        arr.AddRange(ifUse ? tar : specials);
                        hasMix = true;
                    }
                    
                    for (int i = 0; i < count.Length; i++)
                    {
                        int c = count[i];
                        while (c > 0 && arr.Count > 0)
                        {
                            int index = Random.Range(0, arr.Count);
                            SelfInfo temp = arr[index];
                            arr.RemoveAt(index);
                            BossSetDemon(temp.x, temp.y, taskInfo.bossInfo.basicInfo.bossObs[i]);
                            c--;
                            // The same refill happens when the pool runs dry partway through
                            // placing.
                            if(arr.Count == 0 && !hasMix)
                            {
                                arr.AddRange(ifUse ? tar : specials);
                            }
                        }
                    }
                }
                // Type 1 reports completion through the delayed coroutine, not directly.
                StartCoroutine(DelayStartBossCallBack());
                break;
        }
    }

    /// <summary>
    /// Waits two seconds before invoking the boss callback, so the next step in the chain starts
    /// only after that pause.
    /// </summary>
    private IEnumerator DelayStartBossCallBack()
    {
        yield return new WaitForSeconds(2);
        taskInfo.bossInfo.actionCallBack();
    }

    /// <summary>
    /// Boss设置普通障碍物
    /// </summary>
    /// <param name="m"></param>
    /// <param name="n"></param>
    /// <param name="info"></param>
    private void BossSetObs(int m, int n, ElementInfo info)
    {
        // Plays the boss obstacle effect just in front of the cell and hands SetPartObs to it as a
        // callback. SetPartObs rechecks the cell because the board may have changed by the time
        // the callback runs.
        UnityAction callBack = delegate ()
        {
            SetPartObs(m, n, info);
        };

        taskInfo.bossInfo.SetObsEffect(true, mapInfo[m, n].pos + Vector3.back, callBack);
    }

    /// <summary>
    /// 设置部分障碍
    /// </summary>
    /// <param name="m"></param>
    /// <param name="n"></param>
    /// <param name="info"></param>
    private void SetPartObs(int m, int n, ElementInfo info)
    {
        // Does nothing if the cell is inactive, already an obstacle, or empty.
        if (!mapInfo[m, n].isActive || mapInfo[m, n].isObstacle || mapInfo[m, n].ele == null)
        {
            return;
        }
        // The element is captured before the switch so it can still be despawned once a baffle
        // covers the cell.
        SelfInfo ele = mapInfo[m, n].ele;
        // Codes "48" and "49" add a level 1 or 2 fence one unit in front and leave the element in
        // place. Codes "42" to "44" add a level 1 to 3 baffle at cell depth. Any other code
        // changes nothing.
        switch (info.code)
        {
            case "48":
                mapInfo[m, n].fence = SetObstacleType(info, m, n, mapInfo[m, n].pos + Vector3.back, 1, true, true, true);
                break;
            case "49":
                mapInfo[m, n].fence = SetObstacleType(info, m, n, mapInfo[m, n].pos + Vector3.back, 2, true, true, true);
                break;
            case "42":
                mapInfo[m, n].baffle = SetObstacleType(info, m, n, mapInfo[m, n].pos, 1, true, true, true);
                break;
            case "43":
                mapInfo[m, n].baffle = SetObstacleType(info, m, n, mapInfo[m, n].pos, 2, true, true, true);
                break;
            case "44":
                mapInfo[m, n].baffle = SetObstacleType(info, m, n, mapInfo[m, n].pos, 3, true, true, true);
                break;
        }

        // A baffle replaces the element, so the cell's element reference is cleared and its object
        // despawned.
        if (ele != null && mapInfo[m, n].baffle != null)
        {
            mapInfo[m, n].ele = null;
            ResourceManager.Instance.DespawnEle(ele.tran);
        }
    }

    /// <summary>
    /// Boss放恶魔
    /// </summary>
    /// <param name="m"></param>
    /// <param name="n"></param>
    /// <param name="info"></param>
    private void BossSetDemon(int m, int n, ElementInfo info)
    {
        // The cell is rechecked when the effect callback runs. Only code "121" does anything.
        UnityAction callBack = delegate ()
        {
            if (!mapInfo[m, n].isActive || mapInfo[m, n].isObstacle || mapInfo[m, n].ele == null)
            {
                return;
            }
            switch (info.code)
            {
                // Replaces the element with a demon set 1.1 units in front and registers it with
                // taskInfo.demonInfo.
                case "121":
                    ResourceManager.Instance.DespawnEle(mapInfo[m, n].ele.tran);
                    mapInfo[m, n].ele = SetElementInfo(info, m, n, mapInfo[m, n].pos + Vector3.back * 1.1f, 2).SetXiaoGuai(6);//恶魔
                    taskInfo.demonInfo.AddMask(mapInfo[m, n].ele);
                    break;
            }
        };

        taskInfo.bossInfo.SetObsEffect(true, mapInfo[m, n].pos + Vector3.back, callBack);
    }

    /// <summary>
    /// 恶魔每一步动作
    /// </summary>
    /// <param name="info"></param>
    private void OnDemonActio(DemonInfo info)
    {
        // Each demon jumps onto a random target cell and consumes the element there, and its old
        // cell is refilled. The target pool uses the boss's p_desSpec in the same way OnBossAction
        // does.
        bool hasMoved = false;
        int i = 0;
        List<SelfInfo> tar = FindAllNormalEle();
        List<SelfInfo> specials = FindAllSpecial();
        List<MapIndex> needF = new List<MapIndex>();
        List<SelfInfo> arr = tar;
        bool ifUse = Random.Range(1, 101) <= taskInfo.bossInfo.basicInfo.p_desSpec;
        bool hasMix = false;
        if (ifUse)
        {
            arr = specials;
        }
        else if (taskInfo.bossInfo.basicInfo.p_desSpec == -1)
        {
            arr.AddRange(specials);
            // Unlike OnBossAction, the -1 case marks the pool as mixed here, so no refill is
            // appended later.
            hasMix = true;
        }
        if (arr.Count == 0 && !hasMix)
        {
            arr.AddRange(ifUse ? tar : specials);
        }
        #region 刷新可出现元素
        while (i < info.allDemons.Count)
        {
            SelfInfo dInfo = info.allDemons[i];
            i++;
            // A demon placed this turn skips its first move; clearing the flag lets it act next
            // turn.
            if (dInfo.isShowJustNow)
            {
                dInfo.isShowJustNow = false;
                continue;
            }
            if (arr.Count == 0 && !hasMix)
            {
                arr.AddRange(ifUse ? tar : specials);
            }
            if (arr.Count == 0)
            {
                // With no targets left, the remaining demons stay where they are this turn.
                break;
            }
            int index = Random.Range(0, arr.Count);
            SelfInfo item = arr[index];
            arr.RemoveAt(index);
            if (item == null)
            {
                continue;
            }
            hasMoved = true;

            // The coordinates are saved first because after ExchangeEle, (m, n) holds the demon
            // and (x, y) holds the target element.
            int x = dInfo.x;
            int y = dInfo.y;
            int m = item.x;
            int n = item.y;

            ExchangeEle(dInfo.x, dInfo.y, item.x, item.y);
            StartCoroutine(DemonFunc(mapInfo[m, n].ele, mapInfo[x, y].ele));
            // The demon's old cell is queued for filling, and the effect's second child plays
            // there.
            needF.Add(new MapIndex(x, y));
            ResourceManager.Instance.GetEffect("eff_smallghost", null, mapInfo[x, y].pos).GetChild(1).gameObject.SetActive(true);
        }
        #endregion
        // If no demon moved, the step is reported done at once. Otherwise only the fill is started
        // here.
        if (!hasMoved)
        {
            info.actionCallBack();
        }
        else
        {
            StartCoroutine(DemonFillEle(needF, 0.3f));
        }

    }

    /// <summary>
    /// Hides the demon, then after 0.2 s snaps it to its new cell, shows it and plays the arrival
    /// effect. Finally it empties the target's cell (the demon's old one) and despawns the target.
    /// </summary>
    private IEnumerator DemonFunc(SelfInfo s1, SelfInfo s2)
    {
        s1.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        s1.tran.position = mapInfo[s1.x, s1.y].pos;
        s1.gameObject.SetActive(true);
        ResourceManager.Instance.GetEffect("eff_smallghost", null, s1.Pos).GetChild(0).gameObject.SetActive(true);
        mapInfo[s2.x, s2.y].ele = null;
        ResourceManager.Instance.DespawnEle(s2.tran);
    }

    /// <summary>
    /// 恶魔消失并填充元素
    /// </summary>
    /// <param name="needF"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private IEnumerator DemonFillEle(List<MapIndex> needF, float t)
    {
        // The 0.3 s wait is longer than DemonFunc's 0.2 s, so the cells are already empty when the
        // fill reads them.
        yield return new WaitForSeconds(t);

        fillEleList.AddRange(needF);
        StartCoroutine(StartFillEle());
    }

    /// <summary>
    /// 黑雾进程
    /// </summary>
    /// <param name="info"></param>
    private void OnFogAction(BlackFogInfo info)
    {
        // With no fog on the board, the step finishes at once.
        if (info.allFogs.Count == 0)
        {
            info.actionCallBack();
            return;
        }
        List<MapIndex> tempFogList = new List<MapIndex>();
        tempFogList.AddRange(info.allFogs);
        // Fog cells are tried in random order, and each one's four neighbours in random order. The
        // first eligible neighbour becomes fog and the method returns, so at most one new fog cell
        // appears per turn.
        while (tempFogList.Count > 0)
        {
            int index = Random.Range(0, tempFogList.Count);
            MapIndex temp = tempFogList[index];
            tempFogList.RemoveAt(index);
            List<MapIndex> fogAround = new List<MapIndex>();
            fogAround.Add(new MapIndex(temp.x - 1, temp.y));
            fogAround.Add(new MapIndex(temp.x + 1, temp.y));
            fogAround.Add(new MapIndex(temp.x, temp.y + 1));
            fogAround.Add(new MapIndex(temp.x, temp.y - 1));
            while (fogAround.Count > 0)
            {
                int i = Random.Range(0, fogAround.Count);
                MapIndex mi = fogAround[i];
                fogAround.RemoveAt(i);
                // A neighbour qualifies only if it is in range, active, not an obstacle, and holds
                // an element that is not IsNotCombeEle.
                if (JudgeIsWithInRange(mi.x, mi.y) && mapInfo[mi.x, mi.y].isActive && !mapInfo[mi.x, mi.y].isObstacle && mapInfo[mi.x, mi.y].ele != null && !mapInfo[mi.x, mi.y].ele.IsNotCombeEle)
                {
                    ResourceManager.Instance.DespawnEle(mapInfo[mi.x, mi.y].ele.tran);
                    mapInfo[mi.x, mi.y].ele = null;
                    // The neighbour's element is despawned and replaced by a level 1 black fog
                    // obstacle of code "62", which is then registered with fogInfo.
                    mapInfo[mi.x, mi.y].blackFog = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => { return item.code == "62"; }), mi.x, mi.y, mapInfo[mi.x, mi.y].pos, 1, true, true, true);
                    taskInfo.fogInfo.AddFog(mi.x, mi.y);
                    info.actionCallBack();
                    return;
                }
            }
        }
        // No fog cell had a qualifying neighbour, so nothing spreads this turn.
        info.actionCallBack();
    }

    /// <summary>
    /// 残骸动作
    /// </summary>
    /// <param name="info"></param>
    private void OnMaskAction(BlackMaskInfo info)
    {
        bool hasMoved = false;
        int i = 0;
        // When moveCount is 0, wreckage does not move this turn. hasMoved is still set to true so
        // the step waits for the wreckage callback instead of firing it here.
        if (taskInfo.maskInfo.moveCount == 0)
        {
            hasMoved = true;//解决残骸不移动的问题,保证残骸对战局的监听
        }
        // i advances only past non-null entries. A null entry is removed in place, so the next
        // mask moves into slot i.
        while (i < info.allMasks.Count)
        {
            SelfInfo temp = info.allMasks[i];
            if (temp == null)
            {
                info.allMasks.RemoveAt(i);
                continue;
            }
            i++;
            // Masks with maskState 1 are skipped.
            if (temp.maskState == 1)
            {
                continue;
            }
            // After the task ends (isShowZB), only code "103" masks with isZBMiss act.
            if (isShowZB && (temp.eleInfo.code != "103" || !temp.isZBMiss))
            {
                continue;
            }
            if (taskInfo.maskInfo.moveCount == 0)
            {
                if (temp.eleInfo.code == "103" && temp.isZBMiss)
                {
                    MaskZBFuc(temp);
                }
            }
            else if (temp.maskMoveCount >= 2)
            {
                // Codes "101" and "102" step on two turns and act on the third. Example:
                // maskMoveCount goes 0 to 1, then 1 to 2, then at 2 it acts and resets to 0.
                temp.maskMoveCount = 0;
                // Targets include element types in eTypeList as well as normal ones; with none,
                // this mask does nothing.
                List<SelfInfo> tar = FindAllNormalEle(true);
                if (tar.Count == 0)
                {
                    continue;
                }
                SelfInfo ran = tar[Random.Range(0, tar.Count)];
                // Code "101" attacks by spreading a code "48" fence from its cell toward the
                // target. It sets hasMoved, so the callback is not fired at the end of this
                // method. Code "102" acts through OnMaskCHAction and leaves hasMoved unchanged.
                if (temp.eleInfo.code == "101")
                {
                    temp.Play(HeroState.ATTACK);
                    StartCoroutine(SpreadObstacleCoro(CSVDataInfo.EleInfo.FirstOrDefault(item => { return item.code == "48"; }), temp.x, temp.y, ran.x, ran.y, info));
                    hasMoved = true;
                }
                else if (temp.eleInfo.code == "102")
                {
                    temp.OnMaskCHAction(ran);
                }
            }
            else
            {
                // Codes "101" and "102" count this step. A code "103" mask with isZBMiss is
                // handled and does not step.
                if (temp.eleInfo.code == "101" || temp.eleInfo.code == "102")
                {
                    temp.maskMoveCount++;
                }
                else if (temp.eleInfo.code == "103" && temp.isZBMiss)
                {
                    MaskZBFuc(temp);
                    continue;
                }

                // The four orthogonal neighbours are tried in random order, and a successful move
                // ends the search with break.
                List<MapIndex> around = new List<MapIndex>();
                around.Add(new MapIndex(temp.x - 1, temp.y));
                around.Add(new MapIndex(temp.x + 1, temp.y));
                around.Add(new MapIndex(temp.x, temp.y + 1));
                around.Add(new MapIndex(temp.x, temp.y - 1));

                // isCanMove picks the movement rule. For code "103" it is true when the mask's own
                // cell has fudge; for other masks it is true when the cell is an obstacle.
                bool isFudgeMask = temp.eleInfo.code == "103";
                bool isCanMove = isFudgeMask ? mapInfo[temp.x, temp.y].fudge != null : mapInfo[temp.x, temp.y].isObstacle;

                while (around.Count > 0)
                {
                    int i_ = Random.Range(0, around.Count);
                    MapIndex mi = around[i_];
                    around.RemoveAt(i_);
                    if (JudgeIsWithInRange(mi.x, mi.y) && mapInfo[mi.x, mi.y].isActive)
                    {
                        // A mask never moves onto another mask.
                        if (mapInfo[mi.x, mi.y].ele != null && mapInfo[mi.x, mi.y].ele.eleInfo.eleType == "mask")
                        {
                            continue;
                        }
                        if (!isCanMove)
                        {

                            // In this rule the mask swaps with an ordinary element in a
                            // non-obstacle cell. The element must be at rest: its position must
                            // equal the cell position, so elements still tweening are skipped.
                            if (!mapInfo[mi.x, mi.y].isObstacle && mapInfo[mi.x, mi.y].ele != null && mapInfo[mi.x, mi.y].ele.eleInfo.eleType != "mask")
                            {
                                if (mapInfo[mi.x, mi.y].ele.Pos != mapInfo[mi.x, mi.y].pos)
                                {
                                    continue;
                                }
                                int maskXIndex = temp.x;
                                int maskYIndex = temp.y;
                                List<SelfInfo> lists = new List<SelfInfo>();
                                // The target cell is made inactive during IsCanCombination so its
                                // element is not counted where it stands now. If moving it to the
                                // mask's cell would form a group of three or more, this neighbour
                                // is skipped so the wreckage never creates a match.
                                mapInfo[mi.x, mi.y].isActive = false;
                                IsCanCombination(maskXIndex, maskYIndex, mapInfo[mi.x, mi.y].ele.eleInfo.tag, out lists, 0);
                                mapInfo[mi.x, mi.y].isActive = true;
                                if (lists.Count > 2)
                                {
                                    continue;
                                }
                                // After the swap, the mask's old cell holds the element and mi
                                // holds the mask. Both tween to their cells in 0.2 s.
                                ExchangeEle(maskXIndex, maskYIndex, mi.x, mi.y);
                                hasMoved = true;
                                mapInfo[maskXIndex, maskYIndex].ele.tran.DOMove(mapInfo[maskXIndex, maskYIndex].pos, 0.2f).SetEase(ease).OnComplete(delegate ()
                                {
                                    mapInfo[maskXIndex, maskYIndex].ele.CheckOnCompleteMoveEvent(0);
                                });
                                mapInfo[mi.x, mi.y].ele.Play(isFudgeMask ? HeroState.HURT_2 : HeroState.IDLE);
                                mapInfo[mi.x, mi.y].ele.tran.DOMove(mapInfo[mi.x, mi.y].pos, 0.2f).SetEase(ease).OnComplete(delegate ()
                                {
                                    if (mapInfo[mi.x, mi.y].ele != null)
                                    {
                                        mapInfo[mi.x, mi.y].ele.CheckOnCompleteMoveEvent(0);
                                    }
                                });
                                SoundControl.Instance.PlaySound(SoundInfo.gr_move, 0.7f);
                                break;
                            }
                        }
                        else
                        {
                            // In this rule fudge masks never move. Other masks move only onto a
                            // neighbour that has a baffle and no element.
                            if (isFudgeMask)
                            {
                                continue;
                            }
                            bool condition = isFudgeMask ? mapInfo[mi.x, mi.y].fudge != null && mapInfo[mi.x, mi.y].ele != null : mapInfo[mi.x, mi.y].baffle != null && mapInfo[mi.x, mi.y].ele == null;
                            if (condition)
                            {
                                int maskXIndex = temp.x;
                                int maskYIndex = temp.y;
                                ExchangeEle(maskXIndex, maskYIndex, mi.x, mi.y);
                                if (mapInfo[maskXIndex, maskYIndex].ele != null)
                                {
                                    mapInfo[maskXIndex, maskYIndex].ele.tran.DOMove(mapInfo[maskXIndex, maskYIndex].pos, 0.2f).SetEase(ease).OnComplete(delegate ()
                                    {
                                        mapInfo[maskXIndex, maskYIndex].ele.CheckOnCompleteMoveEvent(0);
                                    });
                                }
                                if (mapInfo[mi.x, mi.y].ele != null)
                                {
                                    mapInfo[mi.x, mi.y].ele.Play(isFudgeMask ? HeroState.HURT_2 : HeroState.IDLE);
                                    // The mask is placed 1.1 units in front of the cell, and
                                    // non-fudge masks are also raised by xiaoGuaiY.
                                    mapInfo[mi.x, mi.y].ele.tran.DOMove(mapInfo[mi.x, mi.y].pos + Vector3.back * 1.1f + (isFudgeMask ? Vector3.zero : Vector3.up * xiaoGuaiY), 0.2f).SetEase(ease);
                                    
                                }
                               
                                SoundControl.Instance.PlaySound(SoundInfo.gr_move, 0.7f);
                                break;
                            }

                        }
                    }
                }
            }
        }
        // The callback fires here only if nothing moved or the task has ended. Otherwise it is not
        // fired by this method.
        if (!hasMoved || isShowZB)
        {
            info.actionCallBack();
        }
    }

    /// <summary>
    /// 填充元素
    /// </summary>
    /// <returns></returns>
    private bool IsEmptyToFill()
    {
        // Collects every empty, active, non-obstacle cell that FindFillElePath reports as fillable
        // (canF).
        bool hasFillable = false;
        List<MapIndex> mis = new List<MapIndex>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele != null)
                {
                    continue;
                }
                if (mapInfo[i, j].ele == null)
                {
                    List<MapIndex> anw;
                    bool canF;
                    List<Vector3> vectors;
                    FindFillElePath(i, j, out anw, out canF, out vectors);
                    if (canF)
                    {
                        mis.Add(new MapIndex(i, j));
                        hasFillable = true;
                    }
                }

            }
        }
        // If any are found, they are queued in fillEleList and OnCompleteFill is called. The true
        // result tells ToCheckIsAllEnd that a fill has started.
        if (hasFillable)
        {
            fillEleList.AddRange(mis);
            OnCompleteFill();
        }
       
        return hasFillable;
    }

    /// <summary>
    /// 判断所有空是否能填充有效元素
    /// </summary>
    /// <returns></returns>
    private bool IsEmptyCanToFill()
    {
        // Runs the same test as IsEmptyToFill with no side effects and returns at the first
        // fillable hole.
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele != null)
                {
                    continue;
                }
                if (mapInfo[i, j].ele == null)
                {
                    List<MapIndex> anw;
                    bool canF;
                    List<Vector3> vectors;
                    FindFillElePath(i, j, out anw, out canF, out vectors);
                    if (canF)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Input is refused while link input is closed, the task is over, a refresh, skill, tool or
    /// role animation is running, or any element is still moving.
    /// </summary>
    public bool IsCanInput()//是否能加速
    {
        if (!linkInfo.IsCanInput || taskInfo.IsOver() || isRefreshingAll || isChangingSkillP || isTapingSkillP || roleC.IsPlaying || !IsAllEndMoving() || isPlayTools )
        {
            return false;
        }
        return true;
    }
    private void OnLimitState(int state)
    {
        // Only state 2 triggers an end-of-turn check.
        if (state == 2)
        {
            ToWaitCheckIsAllEnd();
        }
    }

    /// <summary>
    /// 开始结算流程
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartSettlement()
    {
        
        // Re-entry guard. The flag is cleared by the later branches or by ClearCurrentSpecial.
        if (isSettlementing)
        {
            yield break;
        }
        isSettlementing = true;
        // When no result needs settling, the game ends at once. On completion the win scene plays
        // first, and isSettlementing stays set.
        if (!GameManager.Instance.IsSetResult())//不需要结算
        {
            

            if (taskInfo.Ts == TaskState.COMPLETE)
            {
                roleC.PlayWinScene(delegate ()
                {
                    taskInfo.OnEndGame.Invoke(taskInfo);
                });
            }
            else
            {
                taskInfo.OnEndGame.Invoke(taskInfo);
                isSettlementing = false;
            }
            yield break;
        }

        //按理这时限制数为0,还有当前通关的特殊元素存在
        if (taskInfo.Ts == TaskState.COMPLETE && IsSpecialCurrent())
        {
            // When the task is complete and specials are still on the board, they are detonated
            // before any bonus.
            yield return null;
            UnityAction call = delegate ()
            {
                StartCoroutine(ClearCurrentSpecial());
            };
            // The first time, the clear banner and sound play and the music is lowered, and the
            // banner's callback starts the clearing. Later passes start clearing directly.
            if (!isClearUp)
            {
                isClearUp = true;
                SettlementInfo.instance.ShowTsText(1, call);
                SoundControl.Instance.PlaySound(SoundInfo.stageClear, 0.7f);
                SoundControl.Instance.SetMusicV(0.1f);
            }
            else
            {
                call();
            }
            
            yield break;
        }
        isClearUp = true;
        //任务完成
        if (taskInfo.limitNum <=0)//进入奖励环节
        {
            // Pauses before ending, two seconds longer if a rune is still flying.
            yield return new WaitForSeconds(0.3f);
            if (taskInfo.runaInfo.IsFlyRuna)
            {
                yield return new WaitForSeconds(2);
            }
            UnityAction callBack = delegate ()
            {
                // After 0.05 s the game ends and all settlement state is reset: isSettlementing,
                // isClearUp, isShowZB, lunaBonusCount and the combo.
                Timer.createTimer("TimerSettlement").startTiming(0.05f, delegate(){
                    taskInfo.OnEndGame.Invoke(taskInfo);
                    isSettlementing = false;
                    isClearUp = false;
                    isShowZB = false;
                    lunaBonusCount = 0;
                    linkInfo.linkCount = 0;
                    ToShowComboText(0);
                });
            };
            if (taskInfo.Ts == TaskState.COMPLETE)
            {
                roleC.PlayWinScene(callBack);
            }
            else
            {
                callBack();
            }
            yield break;
        }
        UnityAction call1 = delegate ()
        {
            isSettlementing = false;
            StartCoroutine(StartSettlement());
        };

        // The first time limit remains, the bonus banner plays. Its callback clears the guard and
        // restarts settlement, so conversions begin on that second call.
        if (!isShowLunaTap)
        {
            isShowLunaTap = true;
            SettlementInfo.instance.ShowTsText(2, call1);
            SoundControl.Instance.PlaySound(SoundInfo.lunabonse, 0.7f);
            yield break;
        }

        //开始做奖励动画
        SettlementInfo.instance.ShowLunaAnim(settlementTimes % 2);

        // settlementTimes parity makes the animation and sound alternate between passes.
        SoundControl.Instance.PlaySound(settlementTimes % 2 == 0 ? SoundInfo.lunaRewardJump : SoundInfo.lunaRewardShowFace, 0.7f);
        List<SelfInfo> tars = FindAllNormalEle();
        int countChange = 0;
        // Example: with limitType 0 and limitNum 23, each conversion takes 5 (18, 13, 8, 3, 0), so
        // five conversions happen before the limit stops the loop. With limitType 1 and limitNum
        // 8, the cap of 5 stops the loop and leaves 3.
        int tarCount = taskInfo.limitType == 0 ? 15 : 5;

        while (taskInfo.limitNum > 0 && countChange < tarCount)
        {
            yield return new WaitForSeconds(0.3f);
            if (tars.Count < 1)
            {
                break;
            }
            int index = Random.Range(0, tars.Count);
            if (tars[index] == null)
            {
                continue;
            }
            // Even passes turn targets into random horizontal ("h") or vertical ("v") specials;
            // odd passes use "popping".
            SelfInfo ie = ChangeSpeical(settlementTimes % 2 == 0 ? Random.Range(0, 2) == 1 ? "h" : "v" : "popping", tars[index].eleInfo, tars[index].x, tars[index].y, false);
            int detal = taskInfo.limitType == 0 ? 5 : 1;
            // The limit is clamped at zero.
            taskInfo.limitNum = taskInfo.limitNum - detal > 0 ? taskInfo.limitNum - detal : 0;
            taskInfo.OnRefreshLimit.Invoke(taskInfo.limitNum);
            lunaBonusCount++;

            // The award grows linearly. The third conversion, for example, earns LunaBonusBase
            // plus 2 times LunaBonusGrowup.
            AddIntegeral(CSVDataInfo.RemoveScores[0].LunaBonusBase + (lunaBonusCount - 1) * CSVDataInfo.RemoveScores[0].LunaBonusGrowup, ie.Pos + Vector3.back);

            // The loop breaks before RemoveAt once the limit is used up.
            if (taskInfo.limitNum <= 0)
            {
                break;
            }
            tars.RemoveAt(index);
            countChange++;
        }
        settlementTimes++;
        yield return null;
        // ClearCurrentSpecial detonates the new specials and then clears isSettlementing. A
        // further StartSettlement, such as the one from ToCheckIsAllEnd's end-of-task callback,
        // continues the bonus loop.
        StartCoroutine(ClearCurrentSpecial());
    }

    /// <summary>
    /// 找到有效存活的普通元素
    /// </summary>
    /// <returns></returns>
    private List<SelfInfo> FindAllNormalEle(bool isContainSp = false)
    {
        // Returns the elements of active, non-obstacle cells that are not IsNotCombeEle and whose
        // type is "normal", or also in eTypeList when isContainSp is true.
        List<SelfInfo> arr = new List<SelfInfo>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele == null || mapInfo[i, j].ele.IsNotCombeEle)
                {
                    continue;
                }
                if (mapInfo[i, j].ele.eleInfo.eleType == "normal" || (isContainSp && eTypeList.Contains(mapInfo[i, j].ele.eleInfo.eleType)))
                {
                    arr.Add(mapInfo[i, j].ele);
                }
            }
        }
        return arr;
    }

    /// <summary>
    /// 清除当前进程中特殊元素产生的结算
    /// </summary>
    private IEnumerator ClearCurrentSpecial()
    {
        // Scans row by row and removes each element whose type is in eTypeList, 0.4 s apart,
        // through RemoveEleInfo.
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele == null)
                {
                    continue;
                }
                if (eTypeList.Contains(mapInfo[i, j].ele.eleInfo.eleType))
                {
                    RemoveEleInfo(i, j, false, 30f, false, 3);
                    yield return new WaitForSeconds(0.4f);
                }
            }
        }
        // Clearing the guard here lets the next StartSettlement call proceed.
        isSettlementing = false;
    }
    #endregion
}
