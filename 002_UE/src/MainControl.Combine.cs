/*
 * Resolves a matched group of tiles on the mapInfo grid, then clears the board around special
 * elements and queues the emptied cells for refilling. ToCombine scores the group and sends each
 * cell through RemoveEleInfo, which hands obstacles to RemoveUpObs and elements to CombineSelf.
 * CombineSelf starts the matching coroutine for special types such as RemoveH, RemoveV,
 * RemovePopping, RemovePaint or RemoveRainbow. Groups of four or more also place a new special
 * through ChangeSpeical. Cleared cells end up in the shared fillEleList before StartFillEle runs.
 * fillQueue holds an entry while a special's clearing is still pending, and FillQCount lets only
 * one WaitToFill pass run at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class MainControl : MonoBehaviour
{
    /// <summary>
    /// Coroutine run for one matched group; isAutoAddLink controls whether the match adds one step
    /// to the combo chain.
    /// </summary>
    private IEnumerator ToCombine(List<SelfInfo> tarList, bool isAutoAddLink = true)
    {
        int count = tarList.Count;
        if (count == 0)
        {
            yield break;
        }

        // Nulls are stripped only when the first slot is null, because tarList[0] supplies the
        // element info and coordinates below; later null slots are skipped in the main loop
        // instead.
        if (tarList[0] == null)
        {
            Debug.LogWarning("ToCombine : 0 index is null !");

            for (int i = 0; i < tarList.Count; i++)
            {
                if (tarList[i] == null)
                {
                    tarList.RemoveAt(i);
                    // Stepping i back after RemoveAt keeps the next item, which has shifted into
                    // slot i, from being skipped.
                    i--;
                }
            }

            count = tarList.Count;
            if (count == 0)
            {
                yield break;
            }
        }

        if (isAutoAddLink)
        {
            linkInfo.Add(1, false);
        }

        // The combo label is shown only from the second chained match onward.
        if (linkInfo.linkCount > 1)
        {
            ToShowComboText(GetLinkCountLimit() + 1);
        }
        

        // The per-cell score comes from the RemoveScores row chosen by the group size, plus the
        // value from GetScoreP.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(count)].singlescore + GetScoreP();

        // The sound index is the chain length minus one, capped at 11, so linkCount 1 plays entry
        // 0 and linkCount 15 plays entry 11; this assumes linkCount is at least 1 after the Add
        // above.
        SoundControl.Instance.PlayCombeSound(SoundInfo.comb1_12[linkInfo.linkCount < 12 ? linkInfo.linkCount - 1 : 11]);

        ElementInfo eleInfo = tarList[0].eleInfo;
        int x = tarList[0].x;
        int y = tarList[0].y;
        // type 0 means every cell shares x, type 1 means every cell shares y, and type 2 means the
        // cells are not in one line.
        int type = 2; // 逻辑上水平垂直

        // For groups larger than five, type only separates straight lines (1) from other shapes
        // (2), so ChangeSpeical below chooses between rainbow and paint from it.
        if (count > 5)
        {
            if (tarList.All(item => item.x == x) || tarList.All(item => item.y == y))
            {
                type = 1;
            }
        }
        else
        {
            if (tarList.All(item => item.x == x))
            {
                type = 0;
            }
            else if (tarList.All(item => item.y == y))
            {
                type = 1;
            }
        }
        
        // needfillList gathers cells left empty by this match; vQueue records the column of each
        // vertical special in the group, and WaitToFill strips those columns because RemoveV
        // schedules their refill itself.
        List<MapIndex> needfillList = new List<MapIndex>();
        Queue<int> vQueue = new Queue<int>();

        // isFi is cleared when the group holds a non-obstacle "h" element, so WaitToFill does not
        // queue these cells and RemoveH fills its own row instead.
        bool isFi = true; // 是否在去除特殊的时候立即生成新的元素
        float waitT = 0.15f;

        for (int i = 0; i < count; i++)
        {
            if (tarList[i] == null)
            {
                continue;
            }
            tarList[i].isWillCombe = false;

            x = tarList[i].x;
            y = tarList[i].y;


            
            // The element type check runs before RemoveEleInfo, because removal can kill the
            // element and start its special coroutine.
            bool isv = false; // 垂直元素判定
            if (tarList[i].eleInfo.eleType == "v")
            {
                // 垂直元素
                isv = true;
                vQueue.Enqueue(x);
            }
            else if (isFi)
            {
                // Only while isFi is still set can a popping element stretch the wait to
                // waitFillOnRemoveSpe; after an "h" has been seen, later popping elements leave
                // waitT unchanged.
                if (!mapInfo[x, y].isObstacle)
                {
                    if (tarList[i].eleInfo.eleType == "h")
                    {
                        isFi = false;
                    }
                    else if (tarList[i].eleInfo.eleType == "popping")
                    {
                        waitT = waitFillOnRemoveSpe;
                    }
                }
            }
            
            // The group size goes through as removeCount, so obstacle cells lose layers in
            // proportion to the match size.
            RemoveEleInfo(x, y, true, score, true, count);

            // The new special replaces the first cell after its element is removed; its colour
            // comes from eleInfo, captured before the loop. Example: four cells sharing x give
            // type 0 and an "h"; four cells in any other arrangement give "v"; five in a line give
            // "rainbow", five otherwise give "popping".
            if (i == 0 && eleInfo.eleType != "popping")
            {
                if (count == 4)
                {
                    ChangeSpeical(type == 0 ? "h" : "v", eleInfo, x, y);
                }
                else if (count == 5)
                {
                    ChangeSpeical(type != 2 ? "rainbow" : "popping", eleInfo, x, y);
                }
                else if (count >= 6)
                {
                    ChangeSpeical(type != 2 ? "rainbow" : "paint", eleInfo, x, y);
                }
            }

            // When a vertical special survives removal, one queued column is dropped from vQueue
            // so that cells are not withheld from refilling for a line clear that never started.
            if (isv && tarList[i] != null && !tarList[i].isDied)
            {
                vQueue.Dequeue();
            }

            MapIndex mi = new MapIndex(x, y);
            // A cell is queued only if removal left it empty; the Contains check keeps duplicate
            // coordinates out of the list.
            if (mapInfo[x, y].ele == null && !needfillList.Contains(new MapIndex(x, y)))
            {
                needfillList.Add(mi);
            }
        }

        // This delay gives special clears started above time to begin before the fill pass runs.
        yield return new WaitForSeconds(waitT);

        StartCoroutine(WaitToFill(needfillList, vQueue, isFi));
    }

    /// <summary>
    /// 检测是否可以开始生成元素
    /// </summary>
    private IEnumerator WaitToFill(List<MapIndex> needfillList, Queue<int> vQueue, bool isFi = true)
    {
        if (FillQCount != 0)
        {
            if (isFi)
            {
                yield return new WaitForSeconds(0.02f);
                StartCoroutine(WaitToFill(needfillList, vQueue, true));
            }
            yield break;
        }
        FillQCount++;

        // Every cell in a column that a vertical special is clearing is removed from the list,
        // because RemoveV adds that column's cells to fillEleList itself.
        while (vQueue.Count > 0)
        {
            int index = vQueue.Dequeue();

            for (int j = 0; j < needfillList.Count; j++)
            {
                if (needfillList[j].x == index)
                {
                    needfillList.RemoveAt(j);
                    j--;
                }
            }
        }

        // When isFi is false nothing is queued here; the hit animation still plays and the gate is
        // still held for 0.05 s.
        if (isFi)
        {
            fillEleList.AddRange(needfillList);
            StartCoroutine(StartFillEle());
        }
        
        roleC.PlayHitUI();
        yield return new WaitForSeconds(0.05f);

        FillQCount--;
    }

    /// <summary>
    /// Puts a special of eleType at (x, y) and returns it, or returns null when no element matches
    /// the resolved code or the cell's current element is active but not viewed. For colour-bound
    /// types the code is looked up by the position of eleInfo.tag in the "normal" tag list, so the
    /// special keeps the matched colour; rainbow always takes the first code in its list.
    /// </summary>
    private SelfInfo ChangeSpeical(string eleType, ElementInfo eleInfo, int x, int y, bool isCheck = true)
    {
        string code;
        if (eleType == "rainbow")
        {
            code = TaskInfo.relationInfo.codesDic[eleType][0];
        }
        else if (eleType == "skillp")
        {
            code = "67";
        }
        else if (eleType == "p")
        {
            code = "66";
        }
        else if (eleType == "demon")
        {
            code = "121";
        }
        else
        {
            int colorIndex = TaskInfo.relationInfo.tagsDic["normal"].IndexOf(eleInfo.tag);
            code = TaskInfo.relationInfo.codesDic[eleType][colorIndex];
            // isCheck false marks a direct conversion; for the listed colour-bound types it also
            // plays a conversion effect at the cell.
            if (!isCheck)
            {
                if (eleType == "h" || eleType == "v" || eleType == "popping" || eleType == "paint" || eleType == "rainbow")
                {
                    // special effect
                    InstantiateEffect("eff-bianse", null, mapInfo[x, y].pos + Vector3.back);
                }
            }
        }

        ElementInfo tempEle = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == code);

        if (tempEle == null)
        {
            return null;
        }

        // The old element is despawned only when it is active and viewed; an inactive one is
        // simply overwritten in mapInfo.
        SelfInfo tempSelf = mapInfo[x, y].ele;
        if (tempSelf != null && tempSelf.gameObject.activeSelf)
        {
            if (!tempSelf.IsViewed)
            {
                return null;
            }
            ResourceManager.Instance.DespawnEle(tempSelf.tran);
        }
        mapInfo[x, y].ele = SetElementInfo(tempEle, x, y, mapInfo[x, y].pos, 2);
        SetSpecialLogo(mapInfo[x, y].ele, true);
        // The new special is handed to DelayToCheckSpecialSelf, which calls its move-complete
        // check after a short delay.
        StartCoroutine(DelayToCheckSpecialSelf(mapInfo[x, y].ele, isCheck));
        return mapInfo[x, y].ele;
    }

    /// <summary>
    /// Attaches the idle effect for a special's type; isChange adds a grow-in animation only for
    /// popping, "h" and "v", and any other type gets no effect.
    /// </summary>
    private void SetSpecialLogo(SelfInfo si, bool isChange=false)
    {
        if (si == null)
        {
            return;
        }

        if (si.eleInfo.eleType == "rainbow")
        {
            InstantiateEffect("eff-daqiudengdai", si.tran, Vector3.back);
        }
        else if (si.eleInfo.eleType == "popping")
        {
            InstantiateEffect("eff-sifangdengdai", si.tran, Vector3.back);
            if (isChange)
                ChangeScaleSpecial(si.tran);
        }
        else if (si.eleInfo.eleType == "h")
        {
            InstantiateEffect("eff-zuoyou", si.tran, Vector3.back);
            if (isChange)
                ChangeScaleSpecial(si.tran);
        }
        else if (si.eleInfo.eleType == "v")
        {
            InstantiateEffect("eff-shangxia", si.tran, Vector3.back);
            if (isChange)
                ChangeScaleSpecial(si.tran);
        }
        else if (si.eleInfo.eleType == "paint")
        {
            InstantiateEffect("eff-xingdengdai", si.tran, Vector3.back);
        }
    }

    /// <summary>
    /// Shrinks the transform to a tenth of its scale and then tweens it back over 0.3 s; for
    /// example, a scale of 1 drops to 0.1 and returns to 1.
    /// </summary>
    private void ChangeScaleSpecial(Transform tran)
    {
        Vector3 scale = tran.localScale;
        tran.localScale = scale * 0.1f;
        tran.DOScale(scale, 0.3f);
    }

    /// <summary>
    /// Nothing is checked when isCheck is false or while LeaderPlayer is leading; otherwise, after
    /// 0.1 s, a special that still exists runs CheckOnCompleteMoveEvent(0).
    /// </summary>
    private IEnumerator DelayToCheckSpecialSelf(SelfInfo si, bool isCheck=true)
    {
        if (!isCheck || LeaderPlayer.instance.isLeading)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.1f);
        if (si != null)
        {
            si.CheckOnCompleteMoveEvent(0);
        }
    }

    #region RemoveSpecial
    /// <summary>
    /// 设置坐标消除逻辑,被判定加进组合队列后的立即消除逻辑
    /// </summary>
    /// <param name="x">        The x coordinate. </param>
    /// <param name="y">        The y coordinate. </param>
    /// <param name="isRemoveRoundObs"> (Optional) the is remove round obs. </param>
    /// <param name="score">    (Optional) The score. </param>
    /// <param name="isRemovePowerCrystal"> (Optional) the is remove power crystal. </param>
    private void RemoveEleInfo(int x, int y, bool isRemoveRoundObs = false, float score = 30,
        bool isRemovePowerCrystal = false, int removeCount = 3)
    {
        // Inactive cells are ignored completely: no score, no obstacle change and no fill.
        if (!mapInfo[x, y].isActive)
        {
            return;
        }

        // Obstacles lose layers based on the match size: removeCount 3 removes 1 layer, 5 removes
        // 3, and 6 or more is capped at 4. The default of 3 means a single layer for callers that
        // pass no count.
        if (mapInfo[x, y].isObstacle)
        {
            // 除特异点消除方式，对障碍物，需要根据当前消除数量而进行消除
            // 方块障碍自带削1层基础的消除层，非障碍物的消除点数计算不增加

            if (removeCount >= 6)
                removeCount = 4;
            else
                removeCount -= 2;

            RemoveUpObs(x, y, isRemovePowerCrystal, removeCount, false);
        }
        else
        {
            CombineSelf(x, y, isRemoveRoundObs, score);
        }

    }

    /// <summary>
    /// Removes the element at a cell by type: normal elements die and score at once, while special
    /// types start their own coroutine. A missing or unviewed element skips this step, but
    /// obstacles below and around the cell are still processed.
    /// </summary>
    private void CombineSelf(int x, int y, bool isRemoveRoundObs, float score)
    {
        SelfInfo tempSi = mapInfo[x, y].ele;
        bool isNormal = true;  // 一般消除

        if (tempSi != null && tempSi.IsViewed)
        {
            switch (tempSi.eleInfo.eleType)
            {
                case "normal":
                    ResourceManager.Instance.GetEffect("eff-zhengchangxiaochu", null, tempSi.Pos + Vector3.back);
                    tempSi.Died();
                    AddIntegeral(score, mapInfo[x, y].pos);
                    break;
                case "h":
                    StartCoroutine(RemoveH(tempSi));
                    break;
                case "v":
                    StartCoroutine(RemoveV(tempSi));
                    break;
                case "popping":
                    StartCoroutine(RemovePopping(tempSi));
                    break;
                case "paint":
                    StartCoroutine(RemovePaint(tempSi));
                    break;
                case "add5":
                    AddIntegeral(score, mapInfo[x, y].pos);
                    StartCoroutine(RemoveAdd5(tempSi));
                    ResourceManager.Instance.GetEffect("eff-zhengchangxiaochu", null, tempSi.Pos + Vector3.back);
                    break;
                case "rainbow":
                    StartCoroutine(RemoveRainbow(tempSi));
                    break;
                case "warp":
                    StartCoroutine(RemoveWarp(x, y, false));
                    break;
                case "p":
                case "skillp":
                case "drop":
                    // "p", "skillp" and "drop" elements are not removed by matching, and the
                    // cell's lower and surrounding obstacles are left untouched.
                    isNormal = false;
                    break;
                case "mask":
                    StartCoroutine(RemoveMask(x, y, false));
                    break;
                case "demon":
                    StartCoroutine(RemoveDemon(x, y, false));
                    break;
            }
        }

        if (!isNormal)
        {
            return;
        }

        RemoveLowerObs(x, y);

        if (isRemoveRoundObs)
        {
            // Only a direct match passes isRemoveRoundObs as true; the line and area clears below
            // pass false, so neighbouring obstacles are not hit again by every cell they remove.
            StartCoroutine(RemoveRoundObstacle(x, y));
        }

    }

    /// <summary>
    /// 增加积分
    /// </summary>
    /// <param name="score">积分值</param>
    /// <param name="pos">显示text的世界坐标位置</param>
    private void AddIntegeral(float score, Vector3 pos)
    {
        // Zero scores are skipped, so callers such as TapRunaP can clear cells without awarding
        // points.
        if (score == 0)
        {
            return;
        }
        // 积分变化倍率
        score *= taskInfo.P_Integeral;

        taskInfo.AddIntegeral(score);

        ToShowText(score.ToString(), pos + Vector3.back);
    }

    private void ToShowText(string textShow, Vector3 pos)
    {
    }

    /// <summary>
    /// The combo label is spawned once from the pool, kept in comboText and placed at a fixed world
    /// position; a value of 0 shows an empty label and plays no burst effect.
    /// </summary>
    private void ToShowComboText(int text)
    {
        if (comboText == null)
        {
            comboText =
                ResourceManager.Instance.pool.Spawn(ResourceManager.CreateAndSetTheUi(null, "UITextCombo"))
                    .GetComponent<ScoreText>();

            comboText.transform.position = new Vector3(1.85f, 2f, -3f);
        }
        comboText.ShowCombo(text == 0 ? string.Empty : text.ToString());

        if (text != 0)
        {
            ResourceManager.Instance.GetEffect("eff_combo", null, comboText.transform.position + Vector3.forward * 0.1f);
        }
    }

    // 是否是传送点2
    private bool IsWarp2(int x, int y)
    {
        //传送2
        return taskInfo.warpInfo2.isWarp && mapInfo[x, y].ele != null && mapInfo[x, y].ele.IsWarp2;
    }

    #region RemoveH
    /// <summary>
    /// 消除横排
    /// </summary>
    /// <returns>An IEnumerator. </returns>
    private IEnumerator RemoveH(SelfInfo si)
    {
        if (si == null || si.isWaitRemoveHV || si.eleInfo.eleType != "h")
        {
            yield break;
        }
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.hv_remove, 0.7f);

        List<MapIndex> needFillList = new List<MapIndex>();
        int x = si.x;
        int y = si.y;
        InstantiateEffect("eff-hengxiaoF", null, mapInfo[x, y].pos + Vector3.back);

        needFillList.Add(new MapIndex(x, y));
        int count = 1;
        si.Died();

        // The "h" entry stays in fillQueue until this row's cells have been handed to the fill.
        fillQueue.Enqueue("h");

        bool isLeftC = true;
        bool isRightC = true;
        while (true)
        {
            bool isBreak = true;
            if (JudgeIsWithInRange(x - count, y) && isLeftC)
            {
                isBreak = false;
                if (IsWarp2(x - count, y))
                {
                    isLeftC = false;
                }
                if (mapInfo[x - count, y].isActive)
                {
                    RemoveEleInfo(x - count, y, false, score, false);
                }
                // Inactive cells in range are still added to the fill list even though nothing is
                // removed from them.
                needFillList.Add(new MapIndex(x - count, y));
            }

            if (JudgeIsWithInRange(x + count, y) && isRightC)
            {
                isBreak = false;
                if (IsWarp2(x + count, y))
                {
                    isRightC = false;
                }
                if (mapInfo[x + count, y].isActive)
                {
                    RemoveEleInfo(x + count, y, false, score, false);
                }
                needFillList.Add(new MapIndex(x + count, y));
            }

            if (isBreak)
            {
                break;
            }
            count++;
            yield return null;
        }

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }
    #endregion

    #region RemoveV
    /// <summary>
    /// 消除竖排
    /// </summary>
    /// <returns>An IEnumerator. </returns>
    private IEnumerator RemoveV(SelfInfo si)
    {
        if (si == null || si.isWaitRemoveHV || si.eleInfo.eleType != "v")
        {
            yield break;
        }

        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.hv_remove, 0.7f);

        List<MapIndex> needFillList = new List<MapIndex>();
        int x = si.x;
        int y = si.y;
        InstantiateEffect("eff-shuxiaoF", null, mapInfo[x, y].pos + Vector3.back);


        int count = 1;
        si.Died();

        fillQueue.Enqueue("v");
        removeQueueV.Enqueue(x);

        bool isUpC = true;
        bool isDownC = true;
        while (true)
        {
            bool isBreak = true;
            if (JudgeIsWithInRange(x, y - count) && isUpC)
            {
                isBreak = false;

                if (IsWarp2(x, y - count))
                {
                    isUpC = false;
                }
                if (mapInfo[x, y - count].isActive)
                {
                    RemoveEleInfo(x, y - count, false, score, false);
                }
                needFillList.Add(new MapIndex(x, y - count));
            }

            if (JudgeIsWithInRange(x, y + count) && isDownC)
            {
                isBreak = false;
                if (IsWarp2(x, y + count))
                {
                    isDownC = false;
                }
                if (mapInfo[x, y + count].isActive)
                {
                    RemoveEleInfo(x, y + count, false, score, false);
                }
                needFillList.Add(new MapIndex(x, y + count));
            }

            if (isBreak)
            {
                break;
            }
            count++;
            yield return null;
        }

        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        removeQueueV.Dequeue();

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }
    #endregion

    #region RemovePopping
    /// <summary>
    /// 消除四方
    /// </summary>
    /// <returns>An IEnumerator. </returns>
    private IEnumerator RemovePopping(SelfInfo si)
    {
        if (si == null || si.eleInfo.eleType != "popping" || si.isWatiRemove)
        {
            yield break;
        }
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.t_remove, 0.7f);

        List<MapIndex> needFillList = new List<MapIndex>();
        int x = si.x;
        int y = si.y;


        fillQueue.Enqueue("popping");
        if (si.removeType == 0)
        {
            //需要在两层特效之间切换，0=目前停留在起始点。1=等待二次触发中

            Transform tranfm = InstantiateEffect("eff-sifangxiaochu", si.tran, Vector3.back);
            si.removeType = 1;
            si.isWatiRemove = true;
            // Any previous effect on the element is destroyed so that only one stays attached.
            if (si.poppingEff != null)
            {
                Destroy(si.poppingEff.gameObject);
            }
            si.poppingEff = tranfm;
            si.gameObject.AddComponent<SelfScale>();

            yield return null;
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {

                    if (JudgeIsWithInRange(x + i, y + j))
                    {
                        // The element itself is skipped in stage 0 because it stays on the board
                        // for its second trigger.
                        if (mapInfo[x + i, y + j].ele == si)
                        {
                            continue;
                        }

                        if (mapInfo[x + i, y + j].isActive)
                        {
                            RemoveEleInfo(x + i, y + j, false, score, false);
                        }
                        needFillList.Add(new MapIndex(x + i, y + j));
                    }

                }
            }

            StartCoroutine(DelayRemovePopping(si, 1.8f));

        }
        else if (si.removeType == 1)
        {
            // 第二次被触发

            InstantiateEffect("eff-sifangxiaochu", null, mapInfo[x, y].pos + Vector3.back);

            si.Died();

            yield return null;
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {

                    if (JudgeIsWithInRange(x + i, y + j))
                    {
                        if (mapInfo[x + i, y + j].isActive)
                        {
                            RemoveEleInfo(x + i, y + j, false, score, false);
                        }
                        needFillList.Add(new MapIndex(x + i, y + j));
                    }

                }
            }
        }
        else if (si.removeType == 2)
        {
            // 通过3方块特效消除
            si.Died();
            InstantiateEffect("eff-sifangxiaochuD", null, mapInfo[x, y].pos + Vector3.back);
            yield return null;

            for (int i = -2; i < 3; i++)
            {
                for (int j = -2; j < 3; j++)
                {
                    if (JudgeIsWithInRange(x + i, y + j))
                    {
                        if (mapInfo[x + i, y + j].isActive)
                        {
                            RemoveEleInfo(x + i, y + j, false, score, false);
                        }
                        needFillList.Add(new MapIndex(x + i, y + j));
                    }
                }
            }
        }

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }

    /// <summary>
    /// The waiting flag is cleared even if the second trigger does not fire; the second stage
    /// starts only if the element still exists and IsEndMoving reports true.
    /// </summary>
    private IEnumerator DelayRemovePopping(SelfInfo si, float time)
    {
        yield return new WaitForSeconds(time);
        
        if (si != null)
        {
            si.isWatiRemove = false;
        }

        if (si == null || !si.IsEndMoving)
        {
            yield break;
        }

        StartCoroutine(RemovePopping(si));
    }
    #endregion

    #region RemovePaint
    /// <summary>
    /// Finds the most common colour among removable normal elements and, one by one with tailTime
    /// between them, draws a tail to each and hands it to DelayChangePP with the paint element's
    /// info.
    /// </summary>
    private IEnumerator RemovePaint(SelfInfo si)
    {
        if (si == null || si.eleInfo.eleType != "paint")
        {
            Debug.Log("error ! paint");
            yield break;
        }

        SoundControl.Instance.PlaySpecSound(SoundInfo.ranbow_remove, 0.7f);
        
        List<MapIndex> needFillList = new List<MapIndex>();
        ElementInfo eleInfo = si.eleInfo;

        int x = si.x;
        int y = si.y;

        needFillList.Add(new MapIndex(x, y));
        //此处引发消除
        InstantiateEffect("eff_daqiuchufa1", null, si.Pos + Vector3.back);
        si.Died();

        // 需要染色的方块需要延时染色
        fillQueue.Enqueue("paint");

        // Elements are grouped by tag; empty slots, inactive cells, code "-1", non-normal types
        // and elements that cannot be removed or combined are left out.
        Dictionary<string, List<SelfInfo>> dic = new Dictionary<string, List<SelfInfo>>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (mapInfo[i, j].ele == null ||
                    !mapInfo[i, j].isActive || mapInfo[i, j].ele.eleInfo.code == "-1" ||
                    mapInfo[i, j].ele.eleInfo.eleType != "normal" || !mapInfo[i, j].ele.IsCanRemoved ||
                    mapInfo[i, j].ele.IsNotCombeEle)
                {
                    continue;
                }

                if (!dic.ContainsKey(mapInfo[i, j].ele.eleInfo.tag))
                {
                    dic.Add(mapInfo[i, j].ele.eleInfo.tag, new List<SelfInfo>() { mapInfo[i, j].ele });
                }
                else
                {
                    dic[mapInfo[i, j].ele.eleInfo.tag].Add(mapInfo[i, j].ele);
                }
            }
        }

        int count = 0;
        List<SelfInfo> tars = new List<SelfInfo>();
        // Where is evaluated lazily while count changes, so each yielded group is strictly larger
        // than the previous best and tars ends as the largest group. Example: sizes 3, 5, 4, 2
        // yield 3 and then 5, giving the group of 5. When sizes tie, the first group in the
        // dictionary's enumeration order wins.
        foreach (var item in dic.Where(item => { return count < item.Value.Count; }))
        {
            count = item.Value.Count;
            tars = item.Value;
        }

        Color color = GetColor(eleInfo.tag, 1f);
        for (int i = 0; i < tars.Count; i++)
        {
            if (tars[i] == null)
            {
                continue;
            }
            needFillList.Add(new MapIndex(tars[i].x, tars[i].y));
            StartCoroutine(SetTail(mapInfo[x, y].pos, tars[i].Pos, rainbowTailTime * 1.4f, color));
            StartCoroutine(DelayChangePP(tars[i], "normal", eleInfo, rainbowTailTime * 1.5f));
            yield return new WaitForSeconds(tailTime);
        }

        // The extra waits let the last tail and its delayed change finish before the targeted
        // cells are filled.
        yield return new WaitForSeconds(rainbowTailTime);

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }
    #endregion

    /// <summary>
    /// While the board is not in its clear-up phase, the element adds 5 through ChangeLimitNum and
    /// cancels the warp; its own cell is refilled right away.
    /// </summary>
    private IEnumerator RemoveAdd5(SelfInfo si)
    {
        if (si == null || si.eleInfo.eleType != "add5")
        {
            Debug.Log("error ! add5");
            yield break;
        }

        if (!isClearUp)
        {
            taskInfo.ChangeLimitNum(5);
            //消除时，取消传送
            taskInfo.addFiveInfo.RemoveWarp();
        }

        int x = si.x;
        int y = si.y;
        si.Died();
        fillEleList.Add(new MapIndex(x, y));
        StartCoroutine(StartFillEle());

        yield return null;
    }

    #region RemoveRainbow
    /// <summary>
    /// Waits rainbowWaitTime after the element dies, then removes every element of the most common
    /// tag, one by one with tailTime between them, each through DelayRemoveRR. Unlike RemovePaint,
    /// every element type counts towards the largest group here.
    /// </summary>
    private IEnumerator RemoveRainbow(SelfInfo si)
    {
        if (si == null || si.eleInfo.eleType != "rainbow")
        {
            Debug.Log("error ! rainbow");
            yield break;
        }
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySpecSound(SoundInfo.ranbow_remove, 0.7f);

        List<MapIndex> needFillList = new List<MapIndex>();

        int x = si.x;
        int y = si.y;

        needFillList.Add(new MapIndex(x, y));
        //此处引发消除
        InstantiateEffect("eff_daqiuchufa1", null, si.Pos + Vector3.back);
        si.Died();

        yield return new WaitForSeconds(rainbowWaitTime);
        fillQueue.Enqueue("rainbow");
        Dictionary<string, List<SelfInfo>> dic = GetAllEle();


        int count = 0;
        List<SelfInfo> tars = new List<SelfInfo>();
        foreach (var item in dic.Where(item => { return count < item.Value.Count; }))
        {
            count = item.Value.Count;
            tars = item.Value;
        }

        // 此处需要更改数据,涉及遮挡问题
        if (tars.Count != 0)
        {
            // The tail colour comes from the chosen group's tag, not from the rainbow element.
            Color color = GetColor(tars[0].eleInfo.tag, 1f);
            for (int i = 0; i < tars.Count; i++)
            {
                if (tars[i] == null)
                {
                    continue;
                }
                StartCoroutine(SetTail(mapInfo[x, y].pos, tars[i].Pos, rainbowTailTime * 1.4f, color));
                needFillList.Add(new MapIndex(tars[i].x, tars[i].y));
                StartCoroutine(DelayRemoveRR(tars[i], rainbowTailTime * 1.5f, score));
                yield return new WaitForSeconds(tailTime);
            }
        }


        yield return new WaitForSeconds(rainbowTailTime);

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }

    /// <summary>
    /// Groups every countable element on the board by tag, applying the RemovePaint filter without
    /// its normal-type check.
    /// </summary>
    private Dictionary<string, List<SelfInfo>> GetAllEle()
    {
        Dictionary<string, List<SelfInfo>> dic = new Dictionary<string, List<SelfInfo>>();

        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (mapInfo[i, j].ele == null ||
                    !mapInfo[i, j].isActive || mapInfo[i, j].ele.eleInfo.code == "-1" || !mapInfo[i, j].ele.IsCanRemoved ||
                    mapInfo[i, j].ele.IsNotCombeEle)
                {
                    continue;
                }

                if (!dic.ContainsKey(mapInfo[i, j].ele.eleInfo.tag))
                {
                    dic.Add(mapInfo[i, j].ele.eleInfo.tag, new List<SelfInfo>() { mapInfo[i, j].ele });
                }
                else
                {
                    dic[mapInfo[i, j].ele.eleInfo.tag].Add(mapInfo[i, j].ele);
                }
            }
        }

        return dic;
    }

    /// <summary>
    /// Clears the eight neighbours with a score of zero, so nothing is awarded; RemoveEleInfo
    /// itself skips inactive cells. This path does not touch fillQueue.
    /// </summary>
    private IEnumerator TapRunaP(SelfInfo si)
    {
        Debug.Log("tap runa !");
        int x = si.x;
        int y = si.y;
        si.Died();
        SoundControl.Instance.PlaySound("SM01_063_SE", 0.7f);
        List<MapIndex> needFillList = new List<MapIndex>();
        InstantiateEffect("eff_lunapqiu", null, mapInfo[x, y].pos + Vector3.back);

        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                if (i == 0 && j == 0)
                {
                    continue;
                }
                if (JudgeIsWithInRange(i + x, j + y))
                {
                    RemoveEleInfo(i + x, j + y, false, 0f);
                    needFillList.Add(new MapIndex(i + x, j + y));
                }
            }
        }

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }

    /// <summary>
    /// A drop element is collected only when its cell is marked isDropEnter. Collecting it reports
    /// to dropInfo, awards the bowknot score from the first RemoveScores row and refills the cell;
    /// otherwise nothing happens.
    /// </summary>
    private void RemoveDropEle(SelfInfo si)
    {
        if (si == null || si.eleInfo.eleType != "drop")
        {
            return;
        }
        int x = si.x;
        int y = si.y;

        if (mapInfo[x, y].isDropEnter)
        {
            si.Died();

            taskInfo.dropInfo.RemoveOne();
            AddIntegeral(CSVDataInfo.RemoveScores[0].bowknot, mapInfo[x, y].pos + Vector3.back);
            SoundControl.Instance.PlaySound(SoundInfo.dropS, 0.7f);
            fillEleList.Add(new MapIndex(x, y));
            StartCoroutine(StartFillEle());
        }
    }

    #endregion

    #endregion
}
