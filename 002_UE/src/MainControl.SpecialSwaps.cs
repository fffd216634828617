/*
 * Runs the player's active skill tap and the board effects for swaps that involve special
 * elements. TapSkillP works in two stages: the first tap marks a SelfInfo, shows range markers and
 * a tip panel whose confirm action re-enters TapSkillP, and the second tap plays the role skill
 * and starts the matching per-role skill coroutine. Each Remove coroutine pushes a marker onto the
 * shared fillQueue (and sometimes columns onto removeQueueV), clears cells through RemoveEleInfo
 * while collecting their positions, waits waitFillOnRemoveSpe, and dequeues what it pushed. It
 * then appends the positions to fillEleList and starts StartFillEle. Because the queues are
 * shared, every enqueue needs one matching dequeue.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public partial class MainControl : MonoBehaviour
{
    /// <summary>
    /// 点击技能
    /// </summary>
    private IEnumerator TapSkillP(SelfInfo si)
    {
        Debug.Log("tap skillp !");
        // The flag is set before the frame yield below. The PlaySkill callback or CancelTapSkillP
        // clears it again, and CancelTapSkillP does nothing while it is false.
        isTapingSkillP = true;
        // Everything after this line runs one frame later than the tap that started the coroutine.
        yield return null;
        if (LeaderPlayer.instance.isLeading)
        {
            LeaderPlayer.instance.SetMiss();//如果处于点击状态可以直接miss,第二次点击技能时再亮起来
        }
        // The idle prompt timer stays stopped for the whole skill flow. CancelTapSkillP restarts
        // it only when no leader guidance is active.
        StopPromptTimer();
        // The level is read once and reused for the marker range, the tip text and the skill
        // coroutines. A level of 5 switches both the text and the effect strength.
        int lvl = roleC.rbUI.HeroLevel;
        // The first-stage branch. isTaped is false until this tap, so the confirm action below
        // re-enters the coroutine and falls through to the second stage.
        if (si.isTaped == false)
        {
            // skillPSelf is stored so that CancelTapSkillP can undo the tap on the same element
            // later.
            skillPSelf = si;
            si.isTaped = true;
            SetSkillPrompting(true, si.x, si.y, lvl, roleC.rbUI.roleName);//选择技能提示区域
            // The confirm action starts a new TapSkillP on the same si. Because si.isTaped is
            // already true by then, that run skips this branch and plays the skill. It also resets
            // IndexNow to NONO.
            UnityAction ua = () =>
              {
                  StartCoroutine(TapSkillP(si));
                  ToolsButtonManager.Instance.IndexNow = (int)ToolsButtonManager.ExpToolsType.NONO;
              };
            // The text row is looked up by the GameManager role name, while the range markers use
            // roleC.rbUI.roleName. FirstOrDefault returns null when no row matches, so the table
            // needs a row for every role that can reach this point.
            ExplainSkills eSkillsInfo = CSVDataInfo.skillsDoc.FirstOrDefault(item => item.roleName == GameManager.Instance.roleInfo.roleName);
            string skillE = eSkillsInfo.skill2;
            string skillName = eSkillsInfo.skillName;
            // For example, a level-5 hero shows skill5 under skillName2, while levels 1 to 4 show
            // skill2 under skillName.
            if (lvl == 5)
            {
                skillE = eSkillsInfo.skill5;
                skillName = eSkillsInfo.skillName2;
            }
            Debug.Log("name = " + GameManager.Instance.roleInfo.roleName + ",show = " + skillE);
            ToolsButtonManager.Instance.IndexNow = (int)ToolsButtonManager.ExpToolsType.SKILL;
            // The panel receives the confirm action and CancelTapSkillP as its two callbacks. The
            // last argument is true only when leader guidance is off.
            CommonTools.ShowTheTipsOfButton(CommonTools.ToolsUseTipsVector3, skillName, skillE, CSVDataInfo.Language(86), ua, CancelTapSkillP, !LeaderPlayer.instance.isLeading);
            // Child 1 of the element stays hidden while the panel is open. CancelTapSkillP turns
            // it back on.
            skillPSelf.tran.GetChild(1).gameObject.SetActive(false);
            if (LeaderPlayer.instance.isLeading)
            {
                LeaderPlayer.instance.Lead(true);
            }
            // The first stage ends here. The code below runs only on a re-entry in which
            // si.isTaped is already true.
            yield break;
        }
        // Second stage: the panel is closed before the skill plays.
        CommonTools.CloseTheTipsOfButtonOnUiManager();
        // PlaySkill calls back with a role name string. The callback hides the markers, starts the
        // coroutine that matches the name, and only then clears isTapingSkillP and allows skill
        // charge to be added again.
        roleC.PlaySkill((r) =>
           {
               Debug.Log("remove name === " + r + " , lvl = " + lvl);
               SetSkillPrompting(false, si.x, si.y, lvl, roleC.rbUI.roleName);
               // A name with no matching case starts no skill coroutine, but the flags below are
               // still cleared.
               switch (r)
               {
                   case "01_SailorMoon":
                       SoundControl.Instance.PlaySound("SM01_103_SE", 0.7f);
                       StartCoroutine(Skill_ShuiBingYue(si, lvl));
                       break;
                   case "02_SailorMercury":
                       SoundControl.Instance.PlaySound("SM01_060_SE", 0.7f);
                       StartCoroutine(Skill_ShuiBingShuiXing(si, lvl));
                       break;
                   case "03_SailorMars":
                       SoundControl.Instance.PlaySound("SM01_060_SE", 0.7f);
                       StartCoroutine(Skill_ShuiBingHuoXing(si, lvl));
                       break;
                   case "04_SailorJupiter":
                       SoundControl.Instance.PlaySound("SM01_082_SE", 0.7f);
                       StartCoroutine(Skill_ShuiBingMuXing(si, lvl));
                       break;
                   case "05_SailorVenus":
                       // This role plays a different sound at level 5 than at lower levels.
                       SoundControl.Instance.PlaySound(lvl == 5 ? "SM01_066_SE" : "SM01_063_SE", 0.7f);
                       StartCoroutine(Skill_ShuiBingJinXing(si, lvl));
                       break;

                   case "07_SailorMoon2":
                       StartCoroutine(Skill_YueYeTu(si, lvl));
                       break;
                   case "24_SailorMercury2":
                       StartCoroutine(Skill_ShuiYeNaMei(si, lvl));
                       break;
                   case "08_SailorMars2":
                       StartCoroutine(Skill_HuoYeLi(si, lvl));
                       break;
                   case "09_SailorJupiter2":
                       StartCoroutine(Skill_MuYeZhenQin(si, lvl));
                       break;
                   case "10_SailorVenus2":
                       StartCoroutine(Skill_AiYeMeiNaiZi(si, lvl));
                       break;
                   case "17_PrincessSerenity":
                       StartCoroutine(Skill_YueYeTu_BianZhuang(si, lvl));
                       break;
                   case "25_SailorMercury3":
                       StartCoroutine(Skill_ShuiYeYaMei_BianZhuang(si, lvl));
                       break;
               }
               isTapingSkillP = false;
               taskInfo.skillInfo.isCanAdd = true;
           });

    }
    /// <summary>
    /// 设置技能施放提示
    /// </summary>
    private void SetSkillPrompting(bool state, int x, int y, int lvl, string roleName)
    {
        // Hiding ignores every other argument. That is why CancelTapSkillP can pass 0 and an empty
        // role name.
        if (state == false)
        {
            foreach (GameObject item in skillPromGObj)
            {
                item.SetActive(false);
            }
            return;
        }
        List<MapIndex> rangIndex = new List<MapIndex>();
        // Only three role names have a computed multi-cell range. Every other role falls through
        // with an empty list.
        switch (roleName)
        {
            case "01_SailorMoon":
                rangIndex = RangeShuiBingYue(x, y, lvl);
                break;
            case "05_SailorVenus":
                // Two roles share the same range routine and differ only in the final boolean
                // flag.
                rangIndex = RangeShuiBingJinXing(x, y, lvl, true);
                break;
            case "08_SailorMars2":
                rangIndex = RangeShuiBingJinXing(x, y, lvl, false);
                break;
        }
        // An empty range still shows one marker, on the tapped cell itself.
        if (rangIndex.Count == 0)
        {
            rangIndex.Add(new MapIndex(x, y));
        }
        // Markers are pooled. The pool only grows, by one effect instance per missing marker, and
        // existing instances are reused on later taps.
        while (skillPromGObj.Count < rangIndex.Count)
        {
            GameObject item = ResourceManager.Instance.GetEffect("eff_xinhuan").gameObject;
            skillPromGObj.Add(item);
        }
        for (int i = 0; i < rangIndex.Count; i++)
        {
            // Each marker is placed at its cell's world position, offset by -0.1 on the z axis.
            skillPromGObj[i].transform.position = mapInfo[rangIndex[i].x, rangIndex[i].y].pos + Vector3.back * 0.1f;
            skillPromGObj[i].SetActive(true);
        }
    }
    /// <summary>
    /// 取消轻触技能
    /// </summary>
    private void CancelTapSkillP()
    {
        // IndexNow is reset even when there is no tap in progress to cancel.
        ToolsButtonManager.Instance.IndexNow = (int)ToolsButtonManager.ExpToolsType.NONO;
        // The guard stops a second cancel, or a cancel with no stored element, from touching
        // state.
        if (isTapingSkillP == false || skillPSelf == null)
        {
            return;
        }
        isTapingSkillP = false;
        // Clearing isTaped means the next tap on this element starts again from the first stage.
        skillPSelf.isTaped = false;
        SetSkillPrompting(false, skillPSelf.x, skillPSelf.y, 0, string.Empty);
        CommonTools.CloseTheTipsOfButtonOnUiManager();
        skillPSelf.tran.GetChild(1).gameObject.SetActive(true);
        // Leader guidance resumes if it is active. Otherwise the idle prompt timer is restarted,
        // matching the StopPromptTimer call made on the first tap.
        if (LeaderPlayer.instance.isLeading)
        {
            LeaderPlayer.instance.Lead(true);
        }
        else
        {
            StartPromptTimer();
        }
    }
    /// <summary>
    /// hv消除 
    /// </summary>
    private IEnumerator RemoveHV(SelfInfo sia, SelfInfo sib)//被拖动的 、被拖动到的
    {
        // Every cell this combination clears scores the same single-removal value.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.hv_hv, 0.7f);
        // The cross is centred on the dragged-to element, not on the dragged one.
        int x = sib.x; int y = sib.y;
        InstantiateEffect("eff-hengxiaoF", null, sib.Pos + Vector3.back);
        InstantiateEffect("eff-shuxiaoF", null, sib.Pos + Vector3.back);
        InstantiateEffect("eff-zhengchangxiaochu", null, sia.Pos + Vector3.back);
        sia.Died();
        sib.Died();
        RemoveLowerObs(x, y);
        // One marker on fillQueue and column x on removeQueueV are pushed here. Both are popped
        // once at the end.
        fillQueue.Enqueue("exchange");
        removeQueueV.Enqueue(x);
        List<MapIndex> needFillList = new List<MapIndex>();
        int count = 1;
        // Each arm grows one cell per pass. When IsWarp2 is true for a cell, that cell is still
        // cleared, but the arm stops growing after it.
        bool isLeftC = true, isRightC = true, isUpC = true, isDownC = true;
        while (true)
        {
            bool isBreak = true;
            // Example: with a centre at (3,5), pass 1 visits (2,5), (4,5), (3,4) and (3,6), and
            // pass 2 visits (1,5), (5,5), (3,3) and (3,7).
            if (JudgeIsWithInRange(x - count, y) && isLeftC)
            {
                if (IsWarp2(x - count, y))
                {
                    isLeftC = false;
                }
                if (mapInfo[x - count, y].isActive)
                {
                    RemoveEleInfo(x - count, y, false, score, false, 3);
                }
                // The cell is queued for refill even when it is inactive, so refill receives every
                // visited position.
                needFillList.Add(new MapIndex(x - count, y));
                isBreak = false;
            }
            if (JudgeIsWithInRange(x + count, y) && isRightC)
            {
                if (IsWarp2(x + count, y))
                {
                    isRightC = false;
                }
                if (mapInfo[x + count, y].isActive)
                {
                    RemoveEleInfo(x + count, y, false, score, false, 3);
                }
                needFillList.Add(new MapIndex(x + count, y));
                isBreak = false;
            }
            if (JudgeIsWithInRange(x, y - count) && isDownC)
            {
                if (IsWarp2(x, y - count))
                {
                    isDownC = false;
                }
                if (mapInfo[x, y - count].isActive)
                {
                    RemoveEleInfo(x, y - count, false, score, false, 3);
                }
                needFillList.Add(new MapIndex(x, y - count));
                isBreak = false;
            }
            if (JudgeIsWithInRange(x, y + count) && isUpC)
            {
                if (IsWarp2(x, y + count))
                {
                    isUpC = false;
                }
                if (mapInfo[x, y + count].isActive)
                {
                    RemoveEleInfo(x, y + count, false, score, false, 3);
                }
                needFillList.Add(new MapIndex(x, y + count));
                isBreak = false;
            }
            // The loop ends once all four arms are either out of range or stopped by IsWarp2.
            if (isBreak)
            {
                break;
            }
            count++;
            // A 0.02 s pause between passes makes the cross spread outward visibly.
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        removeQueueV.Dequeue();
        fillQueue.Dequeue();
        // Refill starts only after the queue markers are popped. It receives every visited
        // position at once.
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    private IEnumerator RemoveHVPoping(SelfInfo sia, SelfInfo sib)//被拖动的 、被拖动到的
    {
        // This combination clears three rows, then three columns, all centred on the dragged-to
        // cell.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.hv_t, 0.7f);
        int x = sib.x; int y = sib.y;
        InstantiateEffect("eff-3hengxiaoF", null, mapInfo[x, y].pos + Vector3.back);
        InstantiateEffect("eff-zhengchangxiaochu", null, sia.Pos + Vector3.back);
        sia.Died();
        sib.Died();
        RemoveLowerObs(x, y);
        List<MapIndex> needFillList = new List<MapIndex>();
        // Count starts at 0, so the first pass clears column x itself. At that count the left and
        // right checks hit the same cell, so those cells go into needFillList twice.
        int count = 0;
        fillQueue.Enqueue("exchange");
        // Index i+1 maps the row offsets -1, 0 and 1 to array slots 0, 1 and 2. Each row stops on
        // its own when it reaches a cell where IsWarp2 is true.
        bool[] isLeftCs = { true, true, true };
        bool[] isRightCs = { true, true, true };
        while (true)
        {
            bool isBreak = true;
            for (int i = -1; i < 2; i++)
            {
                if (JudgeIsWithInRange(x - count, y + i) && isLeftCs[i + 1])
                {
                    if (IsWarp2(x - count, y + i))
                    {
                        isLeftCs[i + 1] = false;
                    }
                    if (mapInfo[x - count, y + i].isActive)
                    {
                        RemoveEleInfo(x - count, y + i, false, score, false, 3);
                    }
                    needFillList.Add(new MapIndex(x - count, y + i));
                    isBreak = false;
                }
                if (JudgeIsWithInRange(x + count, y + i) && isRightCs[i + 1])
                {
                    if (IsWarp2(x + count, y + i))
                    {
                        isRightCs[i + 1] = false;
                    }
                    if (mapInfo[x + count, y + i].isActive)
                    {
                        RemoveEleInfo(x + count, y + i, false, score, false, 3);
                    }
                    needFillList.Add(new MapIndex(x + count, y + i));
                    isBreak = false;
                }
            }
            if (isBreak)
            {
                break;
            }
            count++;
            yield return new WaitForSeconds(0.02f);
        }
        // There is a 0.3 s pause between the horizontal and vertical sweeps.
        yield return new WaitForSeconds(0.3f);
        // The three columns x-1, x and x+1 are pushed only now. The three Dequeue calls at the end
        // match them.
        removeQueueV.Enqueue(x);
        removeQueueV.Enqueue(x - 1);
        removeQueueV.Enqueue(x + 1);
        InstantiateEffect("eff-3shuxiaoF", null, mapInfo[x, y].pos + Vector3.back);
        // The vertical sweep starts again from 0, so row y cells in the three columns are visited
        // twice, as the centre column was above.
        count = 0;
        bool[] isUpCs = { true, true, true };
        bool[] isDownCs = { true, true, true };
        while (true)
        {
            bool isBreak = true;
            for (int i = -1; i < 2; i++)
            {
                if (JudgeIsWithInRange(x + i, y - count) && isDownCs[i + 1])
                {
                    if (IsWarp2(x + i, y - count))
                    {
                        isDownCs[i + 1] = false;
                    }
                    if (mapInfo[x + i, y - count].isActive)
                    {
                        RemoveEleInfo(x + i, y - count, false, score, false, 3);
                    }
                    needFillList.Add(new MapIndex(x + i, y - count));
                    isBreak = false;
                }
                if (JudgeIsWithInRange(x + i, y + count) && isUpCs[i + 1])
                {
                    if (IsWarp2(x + i, y + count))
                    {
                        isUpCs[i + 1] = false;
                    }
                    if (mapInfo[x + i, y + count].isActive)
                    {
                        RemoveEleInfo(x + i, y + count, false, score, false, 3);
                    }
                    needFillList.Add(new MapIndex(x + i, y + count));
                    isBreak = false;
                }
            }
            if (isBreak)
            {
                break;
            }
            count++;
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        // Three pops undo the three column pushes, and a single pop undoes the one fillQueue
        // marker.
        for (int i = 0; i < 3; i++)
        {
            removeQueueV.Dequeue();
        }
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    ///HV、popping与彩虹组合
    /// </summary>
    private IEnumerator RemovePopingOrHVAndRainbow(SelfInfo sia, SelfInfo sib)//sia为彩虹,sib为HV或popping
    {

        // The element tagged "g" is consumed. The other element supplies the colour tag and the
        // special type to spread, and it is removed after the converted cells.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        Vector3 oriPos = sia.Pos;
        string tag_ = string.Empty;
        string eleType = string.Empty;
        SelfInfo tempS = null;
        List<MapIndex> needFillList = new List<MapIndex>();
        Vector3 effpos = sia.Pos;
        if (sia.eleInfo.tag == "g")
        {
            needFillList.Add(new MapIndex(sia.x, sia.y));
            sia.Died();
            tag_ = sib.eleInfo.tag;
            eleType = sib.eleInfo.eleType;
            tempS = sib;
        }
        else if (sib.eleInfo.tag == "g")
        {
            oriPos = sib.Pos;
            needFillList.Add(new MapIndex(sib.x, sib.y));
            effpos = sib.Pos;
            sib.Died();
            tag_ = sia.eleInfo.tag;
            eleType = sia.eleInfo.eleType;
            tempS = sia;
        }
        InstantiateEffect("eff-zhengchangxiaochu", null, effpos + Vector3.back);
        yield return new WaitForSeconds(rainbowWaitTime);
        if (tempS != null)
        {
            RemoveLowerObs(tempS.x, tempS.y);
        }
        // When neither element has tag "g", tag_ and eleType stay empty and tempS stays null.
        // Conversion then targets tag "a" with an empty type.
        if (string.IsNullOrEmpty(tag_))
        {
            tag_ = "a";
        }
        if (eleType == "popping")
        {
            SoundControl.Instance.PlaySpecSound(SoundInfo.rainbow_t, 0.7f);
        }
        else
        {
            SoundControl.Instance.PlaySpecSound(SoundInfo.rainbow_hv, 0.7f);
        }
        fillQueue.Enqueue("exchange");
        List<SelfInfo> allSelfs = new List<SelfInfo>();
        bool isPop = true;
        string type = eleType;
        // Random.Range(0, 2) on integers returns 0 or 1, so a line element picks horizontal or
        // vertical with even odds. The choice is made again for each converted cell.
        if (eleType == "h" || eleType == "v")
        {
            type = UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v";
        }
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Only active, removable, normal-type elements of the matching tag qualify. Those
                // on obstacle cells are removed at once instead of being converted.
                if (mapInfo[i, j].isActive && mapInfo[i, j].ele != null && mapInfo[i, j].ele.eleInfo.eleType == "normal" &&
                    mapInfo[i, j].ele.eleInfo.tag == tag_ && mapInfo[i, j].ele.IsCanRemoved)
                    if (mapInfo[i, j].isObstacle)
                    {
                        RemoveEleInfo(i, j, false, score, false, 3);
                    }
                    else
                    {
                        if (eleType == "h" || eleType == "v")
                        {
                            type = UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v";
                        }
                        mapInfo[i, j].ele = ChangeSpeical(type, mapInfo[i, j].ele.eleInfo, i, j, false);
                        if (mapInfo[i, j].ele == null)
                        {
                            // A null result from ChangeSpeical leaves nothing to trigger, so the
                            // cell is skipped.
                            continue;
                        }
                        // Converted elements are flagged as waiting. Popping elements also get
                        // removeType 1 before they are triggered one at a time below.
                        if (type == "popping" || (mapInfo[i, j].ele != null && mapInfo[i, j].ele.eleInfo.eleType == "popping"))
                        {
                            mapInfo[i, j].ele.removeType = 1;
                            mapInfo[i, j].ele.isWatiRemove = true;
                        }
                        else
                        {
                            mapInfo[i, j].ele.isWaitRemoveHV = true;
                        }
                        allSelfs.Add(mapInfo[i, j].ele);
                    }
            }
        }
        yield return new WaitForSeconds(0.3f);
        // The source element is added last, even when it is null. The loop skips null entries.
        allSelfs.Add(tempS);
        if (tempS != null && tempS.eleInfo.eleType == "popping")
        {
            tempS.removeType = 1;
        }
        int popCount = 0;
        // Elements are triggered in random order. Because isPop is always true here, two removals
        // take one frame each and every third waits rainbowPaintForSpeTime * 0.8. For example,
        // seven elements give the longer wait after the 3rd and 6th.
        while (allSelfs.Count != 0)
        {
            int i = UnityEngine.Random.Range(0, allSelfs.Count);
            SelfInfo sir = allSelfs[i];
            allSelfs.RemoveAt(i);
            if (sir == null)
            {
                continue;
            }
            needFillList.Add(new MapIndex(sir.x, sir.y));
            // The wait flags set during conversion are cleared just before RemoveEleInfo triggers
            // the element.
            sir.isWatiRemove = false;
            sir.isWaitRemoveHV = false;
            RemoveEleInfo(sir.x, sir.y, false, score, false, 3);
            if (isPop)
            {
                popCount++;
                if (popCount % 3 != 0)
                {
                    yield return null;
                    continue;
                }
            }
            yield return new WaitForSeconds(rainbowPaintForSpeTime * 0.8f);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    /// popping与popping组合
    /// </summary>
    private  IEnumerator RemovePoppingPopping(SelfInfo sia, SelfInfo sib)
    {
        // Unlike the rainbow-with-special case, this score adds GetScoreP to the base removal
        // value.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore + GetScoreP();
        SoundControl.Instance.PlaySpecSound(SoundInfo.t_t, 0.7f);
        // Only the dragged element dies now. The dragged-to element stays in place with removeType
        // 2, grows through SelfScale, and is removed by DelayRemovePopping 2 s later.
        int x = sib.x; int y = sib.y;
        sia.Died();
        RemoveLowerObs(x, y);
        sib.removeType = 2;
        sib.isWatiRemove = true;
        fillQueue.Enqueue("exchange");
        InstantiateEffect("eff-sifangxiaochuD", null, mapInfo[x, y].pos);
        List<MapIndex> needFillList = new List<MapIndex>();
        // Offsets -2 to 2 on both axes cover a 5x5 square, up to 25 cells. The surviving element's
        // cell is skipped, so at most 24 are cleared here.
        for (int i = -2; i < 3; i++)
        {
            for (int j = -2; j < 3; j++)
            {
                if (JudgeIsWithInRange(x + i, y + j) && mapInfo[x + i, y + j].isActive)
                {
                    if (mapInfo[x + i, y + j].ele == sib)
                    {
                        continue;
                    }
                    RemoveEleInfo(x + i, y + j, false, score, false, 3);
                    needFillList.Add(new MapIndex(x + i, y + j));
                }
            }
        }
        if (sib != null)
        {
            sib.gameObject.AddComponent<SelfScale>();
        }
        StartCoroutine(DelayRemovePopping(sib, 2.0f));
        // Refill starts after waitFillOnRemoveSpe, independently of the 2 s delayed removal. The
        // surviving element's cell is not in the refill list.
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    /// 彩虹 与 彩虹特效
    /// </summary>
    private IEnumerator RemoveRainbowRainbow(SelfInfo sia, SelfInfo sib)
    {
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore + GetScoreP();
        SoundControl.Instance.PlaySpecSound(SoundInfo.rainbow_rainbow, 0.7f);
        Vector3 oriPos = sib.Pos;
        // The cells beneath both elements are cleared before the two elements die.
        RemoveLowerObs(sia.x, sia.y);
        RemoveLowerObs(sib.x, sib.y);
        InstantiateEffect("eff_daqiuchufa", null, oriPos + Vector3.back);
        sia.Died();
        sib.Died();
        yield return new WaitForSeconds(rainbowWaitTime);
        fillQueue.Enqueue("exchange");
        List<MapIndex> needFillList = new List<MapIndex>();
        List<SelfInfo> tars = new List<SelfInfo>();
        // Targets are scanned column by column (i outer). Each target gets a tail and a removal
        // delayed by rainbowTailTime * 1.5, and launches are spaced 0.03 s apart.
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (mapInfo[i, j].isActive && mapInfo[i, j].ele != null && mapInfo[i, j].ele.IsCanRemoved && !mapInfo[i, j].ele.IsNotCombeEle)
                {
                    StartCoroutine(SetTail(oriPos, mapInfo[i, j].pos, rainbowTailTime * 1.4f, GetColor(mapInfo[i, j].ele.eleInfo.tag, 1)));
                    needFillList.Add(new MapIndex(i, j));
                    StartCoroutine(DelayRemoveRR(mapInfo[i, j].ele, rainbowTailTime * 1.5f, score));
                    yield return new WaitForSeconds(0.03f);
                }
            }
        }
        // The extra rainbowTailTime * 1.5 wait lets the removal delay of the last launched target
        // finish before refill starts.
        yield return new WaitForSeconds(rainbowTailTime * 1.5f);
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    /// 彩虹散放
    /// </summary>
    private IEnumerator DelayRemoveRR(SelfInfo si, float time, float score)
    {
        // The element is checked after the wait because it may already have been destroyed.
        // Unity's overloaded == treats a destroyed component as null.
        yield return new WaitForSeconds(time);
        if (si == null)
        {
            yield break;
        }
        // The removal uses the element's coordinates at fire time, not those it had when the tail
        // was launched.
        RemoveEleInfo(si.x, si.y, false, score, false, 3);
    }
    /// <summary>
    ///  普通方块与彩虹组合
    /// </summary>
    private IEnumerator RemoveRainbowNormal(SelfInfo sia, SelfInfo sib)//sia为彩虹,sib为普通
    {
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore + GetScoreP();
        SoundControl.Instance.PlaySpecSound(SoundInfo.ranbow_remove, 0.7f);
        string tag_ = string.Empty;
        Vector3 oriPos = sia.Pos;
        List<MapIndex> needFillList = new List<MapIndex>();
        Vector3 effpos = sia.Pos;
        // As in the rainbow-with-special case, the "g"-tagged element dies and the other element's
        // tag picks the colour to clear.
        if (sia.eleInfo.tag == "g")
        {
            needFillList.Add(new MapIndex(sia.x, sia.y));
            RemoveLowerObs(sia.x, sia.y);
            sia.Died();
            tag_ = sib.eleInfo.tag;
        }
        else if (sib.eleInfo.tag == "g")
        {
            oriPos = sib.Pos;
            needFillList.Add(new MapIndex(sib.x, sib.y));
            RemoveLowerObs(sib.x, sib.y);
            effpos = sib.Pos;
            sib.Died();
            tag_ = sia.eleInfo.tag;
        }
        InstantiateEffect("eff_daqiuchufa1", null, effpos + Vector3.back);
        yield return new WaitForSeconds(rainbowWaitTime);
        // This exit happens before fillQueue.Enqueue, so the shared queue stays balanced. No
        // refill is started either.
        if (string.IsNullOrEmpty(tag_))
        {
            Debug.Log("tag_ error = " + tag_);
            yield break;
        }
        fillQueue.Enqueue("exchange");
        Color color = GetColor(tag_, 1);
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Every active, removable element with the chosen tag gets a tail and a delayed
                // removal. Launches are spaced by tailTime.
                if (mapInfo[i, j].isActive && mapInfo[i, j].ele != null && mapInfo[i, j].ele.IsCanRemoved && mapInfo[i, j].ele.eleInfo.tag == tag_)
                {
                    StartCoroutine(SetTail(oriPos, mapInfo[i, j].pos, rainbowTailTime * 1.4f, color));
                    needFillList.Add(new MapIndex(i, j));
                    StartCoroutine(DelayRemoveRR(mapInfo[i, j].ele, rainbowTailTime * 1.5f, score));
                    yield return new WaitForSeconds(tailTime);
                }
            }
        }
        yield return new WaitForSeconds(rainbowTailTime * 1.5f);
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    ///  染料与普通组合
    /// </summary>
    private IEnumerator RemovePaintNormal(SelfInfo sia, SelfInfo sib)//sia为染料,sib为普通
    {
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore + GetScoreP();
        SoundControl.Instance.PlaySpecSound(SoundInfo.ranbow_remove, 0.7f);
        string tag_ = string.Empty;
        string all = "all";
        bool isTail = true;
        List<MapIndex> needFillList = new List<MapIndex>();
        ElementInfo eleInfoTar = new ElementInfo();
        ElementInfo eleInfoCha = new ElementInfo();
        Vector3 oriPos = sia.Pos;
        Color col = GetColor(sia.eleInfo.tag, 1);
        // There are four outcomes. Paint with paint, or paint with rainbow, sets tag_ to "all"
        // with a normal changer, and both elements die. Paint with anything else targets that
        // element's tag, kills only the paint, and uses the other element's info as the changer.
        if (sia.eleInfo.eleType == "paint" )
        {
            if (sib.eleInfo.eleType== "paint" || sib.eleInfo.eleType == "rainbow")//如果是染料，那么会颜色变成一样的，B方块会被吃掉
            {
                tag_ = all;
                // When both elements are paint, the dragged-to one sets the target look. When the
                // second element is a rainbow, the paint's own info is used.
                eleInfoTar = sib.eleInfo.eleType == "paint" ? sib.eleInfo : sia.eleInfo;
                eleInfoCha.eleType = "normal";
                RemoveLowerObs(sib.x, sib.y);
                col = GetColor(sib.eleInfo.tag, 1);
                sib.Died();
            }
            else
            {
                needFillList.Add(new MapIndex(sia.x, sia.y));
                eleInfoTar = sia.eleInfo;
                eleInfoCha = sib.eleInfo;
                tag_ = sib.eleInfo.tag;
            }
            RemoveLowerObs(sia.x, sia.y);
            sia.Died();
        }
        else if (sib.eleInfo.eleType == "paint")
        {
            if (sia.eleInfo.eleType== "rainbow")
            {
                tag_ = all;
                eleInfoTar = sib.eleInfo;
                eleInfoCha.eleType = "normal";
                RemoveLowerObs(sia.x, sia.y);
                sia.Died();
            }
            else
            {
                needFillList.Add(new MapIndex(sib.x, sib.y));
                eleInfoTar = sib.eleInfo;
                eleInfoCha = sia.eleInfo;
                tag_ = sia.eleInfo.tag;
                col = GetColor(sib.eleInfo.tag, 1);
            }
            oriPos = sib.Pos;
            RemoveLowerObs(sib.x, sib.y);
            sib.Died();
        }
        // Neither element was paint. The coroutine exits before touching fillQueue.
        if (string.IsNullOrEmpty(tag_))
        {
            Debug.Log("tag_ error = " + tag_);
            yield break;
        }
        // A normal changer takes the tail path, which recolours cells after a delay. Any other
        // changer converts cells at once and triggers them afterwards.
        if (eleInfoCha.eleType != "normal")
        {
            isTail = false;
        }
        if (isTail)
        {
            InstantiateEffect("eff_daqiuchufa1", null, oriPos + Vector3.back);
        }
        else
        {
            InstantiateEffect("eff-zhengchangxiaochu", null, oriPos + Vector3.back);
        }
        fillQueue.Enqueue("exchange");
        // For popping and line changers, two of every three removals wait only one frame. Any
        // other changer waits the full interval after each removal.
        bool isPop = eleInfoCha.eleType == "popping" || eleInfoCha.eleType == "h" || eleInfoCha.eleType == "v";
        Color color = GetColor(eleInfoTar.tag, 1);
        List<SelfInfo> tars = new List<SelfInfo>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Example: a red paint swapped with a blue normal targets both red and blue cells.
                // With "all", every removable cell matches.
                if (mapInfo[i, j].isActive && mapInfo[i, j].ele != null && mapInfo[i, j].ele.IsCanRemoved && (tag_ == all || mapInfo[i, j].ele.eleInfo.tag == tag_ || mapInfo[i, j].ele.eleInfo.tag == eleInfoTar.tag))
                {
                    if (!mapInfo[i, j].ele.IsNotCombeEle)
                    {
                        // Line changers re-roll horizontal or vertical per cell. Normal and add5
                        // changers keep each cell's own type, and any other changer forces its own
                        // type.
                        string type = eleInfoCha.eleType;
                        if (eleInfoCha.eleType == "h" || eleInfoCha.eleType == "v")
                        {
                            type = UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v";
                        }
                        else if (eleInfoCha.eleType == "normal"|| eleInfoCha.eleType== "add5")
                        {
                            type = mapInfo[i, j].ele.eleInfo.eleType;
                        }
                        if (isTail)
                        {
                            // On the tail path, cells are only recoloured through DelayChangePP
                            // and are not added to tars. They still go into the refill list.
                            needFillList.Add(new MapIndex(i, j));
                            StartCoroutine(SetTail(oriPos, mapInfo[i, j].pos, rainbowTailTime * 1.4f, color));
                            StartCoroutine(DelayChangePP(mapInfo[i, j].ele, type, eleInfoTar, rainbowTailTime * 1.5f));
                            yield return new WaitForSeconds(tailTime);
                        }
                        else
                        {
                            // Immediate conversion takes the paint's colour info. The element is
                            // then flagged to wait, as in the rainbow-with-special combination.
                            SelfInfo si = ChangeSpeical(type, eleInfoTar, i, j, false);
                            if (si == null)
                            {
                                continue;
                            }
                            if (type == "popping" || (si.eleInfo.eleType == "popping"))
                            {
                                si.removeType = 1;
                                si.isWatiRemove = true;
                            }
                            else
                            {
                                si.isWaitRemoveHV = true;
                            }
                            tars.Add(si);
                        }
                    }
                }
            }

        }
        // A single wait covers the delayed recolouring of every tail target before the triggering
        // loop runs.
        yield return new WaitForSeconds(rainbowTailTime * 1.5f);
        int popCount = 0;
        // Tars is empty on the tail path, so this loop runs only for converted special elements.
        // Their order is random, as in the rainbow-with-special combination.
        while (tars.Count != 0)
        {
            int i = UnityEngine.Random.Range(0, tars.Count);
            SelfInfo sir = tars[i];
            tars.RemoveAt(i);
            if (sir == null)
            {
                continue;
            }
            needFillList.Add(new MapIndex(sir.x, sir.y));
            sir.isWatiRemove = false;
            sir.isWaitRemoveHV = false;
            RemoveEleInfo(sir.x, sir.y, false, score, false, 3);
            if (isPop)
            {
                popCount++;
                if (popCount % 3 != 0)
                {
                    yield return null;
                    continue;
                }
            }
            yield return new WaitForSeconds(rainbowPaintForSpeTime * 0.8f);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillQueue.Dequeue();
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    ///  延时替换 染料与彩虹的颜色一样
    /// </summary>
    private IEnumerator DelayChangePP(SelfInfo si, string type, ElementInfo eleInfoTar, float time)
    {
        // The conversion happens once the tail arrives. The null check skips elements destroyed
        // during the wait.
        yield return new WaitForSeconds(time);
        if (si == null)
        {
            yield break;
        }
        // The element is rebuilt at its current cell with the requested type and the paint's
        // colour info. It is not removed.
        SelfInfo si0 = ChangeSpeical(type, eleInfoTar, si.x, si.y, false);
        // After one frame the new element runs CheckOnCompleteMoveEvent(0), the same check used
        // after a move finishes.
        yield return null;
        if (si0 != null)
        {
            si0.CheckOnCompleteMoveEvent(0);
        }
    }
}
