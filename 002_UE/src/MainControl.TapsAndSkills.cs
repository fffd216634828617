/*
 * Turns taps, long taps and skill activations into board changes on the shared mapInfo grid. A tap
 * either hands off to the tap coroutines for "p" and "skillp" tiles or applies the currently
 * selected prop, usually through a confirm UI whose callback plays an effect and then clears
 * tiles. Each skill coroutine removes, recolours or converts tiles. It then adds the freed cells
 * to fillEleList and starts StartFillEle so the board refills. Several coroutines push a marker
 * onto fillQueue while they work and pop it at the end, and prop effects hold isPlayTools true
 * until their delayed callback finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System.Linq;
using LitJson;
using UnityEngine.UI;
public partial class MainControl : MonoBehaviour
{
    void OnTap(SelfInfo si)
    {
        // Taps on a tile that is still sliding are ignored, so a prop or skill never acts on a
        // cell whose coordinates are about to change.
        if (!IsCanInput()) { return; }
        if (!si.IsEndMoving)
        {
            return;
        }
        // Tapping anything except a skill tile cancels a pending skill tile tap. Tapping a skill
        // tile while a prop is selected is ignored, so the two modes never run together.
        if (si.eleInfo.eleType != "skillp")
        {
            CancelTapSkillP();
        }
        else if (PropsManager.instance.propsType != PropsType.NONE)
        {
            return;
        }

        if (si.eleInfo.eleType == "p")
        {
            StartCoroutine(TapRunaP(si));
            return;
        }
        if (si.eleInfo.eleType == "skillp")
        {
            StartCoroutine(TapSkillP(si));
            return;
        }
        // Ordinary tiles only react from here on, when a prop is selected and usable; otherwise
        // the tap does nothing.
        if (!PropsManager.instance.IsCanUseProps)
        {
            return;
        }
        switch (PropsManager.instance.propsType)
        {
            case PropsType.DROPBOX:
                {
                    // This prop works only on "drop" tiles. Returning here skips PropsManager.Init
                    // at the end, so the prop stays selected for another tap.
                    if (si.eleInfo.eleType != "drop")
                    {
                        return;
                    }
                    // isPlayTools stays true from confirmation until the delayed callback below
                    // clears it, covering the whole effect.
                    isPlayTools = true;
                    UnityAction act = new UnityAction(() =>
                        {
                            SoundControl.Instance.PlaySound(SoundInfo.tool_wannengjia, 0.7f);
                            Transform tm = ResourceManager.Instance.GetEffect("eff_wannengjia");
                            // After the 2 second effect the drop tile is killed and counted
                            // against the drop task. Its score goes to the cell's position, and
                            // its cell is queued for refill. OnClickProps with false then hides
                            // the black overlays shown while choosing a target.
                            Timer.createTimer("dropbox").startTiming(2, () =>
                            {
                                Destroy(tm.gameObject);
                                MapIndex mi = new MapIndex(si.x, si.y);
                                si.Died();

                                taskInfo.dropInfo.RemoveOne();
                                AddIntegeral(CSVDataInfo.RemoveScores[0].bowknot, mapInfo[mi.x, mi.y].pos + Vector3.back);
                                fillEleList.Add(mi);
                                StartCoroutine(StartFillEle());
                                OnClickProps(PropsType.DROPBOX, false);
                                isPlayTools = false;
                            }, null, false, false, true);
                        });
                    ToolsButtonManager.Instance.ShowTheToolsUseOnReadyUi(PropsManager.instance.propsType, act);
                }
                break;
            case PropsType.REMOVEONEKIND:
                {
                    // Tiles flagged IsNotCombeEle are rejected and the prop stays selected.
                    if (si.IsNotCombeEle)
                    {
                        return;
                    }
                    isPlayTools = true;
                    UnityAction act = new UnityAction(() =>
                        {
                            SoundControl.Instance.PlaySound(SoundInfo.tool_xuancaiguangshu, 0.7f);
                            Transform tm = ResourceManager.Instance.GetEffect("eff_xuancaiguangshu");
                            Timer.createTimer("REMOVEONEKIND").startTiming(1.6f, () =>
                            {
                                Destroy(tm.gameObject);
                            // The removal runs only after the 1.6 second effect, so every matching
                            // tile disappears after the animation.
                            StartCoroutine(ToolRemoveOneKind(si));
                            isPlayTools = false;
                            }, null, false, false, true);
                        });
                    ToolsButtonManager.Instance.ShowTheToolsUseOnReadyUi(PropsManager.instance.propsType, act);
                }
                break;
            case PropsType.DESTORYELE:
                {
                    MapIndex mi = new MapIndex(si.x, si.y);
                    switch (si.eleInfo.eleType)
                    {
                        // Drop and mask tiles cannot be destroyed by this prop, and neither can
                        // any cell holding a cristal. All of these return early and keep the prop
                        // selected.
                        case "drop":
                        case "mask":
                            return;
                        default:
                            {
                                if (mapInfo[mi.x, mi.y].cristal != null)
                                {
                                    return;
                                }
                                isPlayTools = true;
                                UnityAction act = new UnityAction(() =>
                                    {
                                        SoundControl.Instance.PlaySound(SoundInfo.tool_nouqiuzhua, 0.7f);
                                        Transform tm = ResourceManager.Instance.GetEffect("eff_rouqiuzhuayin");
                                        // The removal is split over two timers: after 1 s a second
                                        // effect appears 0.7 above the tile, and 0.6 s later the
                                        // tile is removed and its cell queued for refill.
                                        Timer.createTimer("destoryele").startTiming(1, () =>
                                        {
                                            ResourceManager.Instance.GetEffect("eff_zhuanyin", null, si.Pos + new Vector3(0, 0.7f, -1));
                                            Destroy(tm.gameObject);

                                            Timer.createTimer("destoryele").startTiming(0.6f, () =>
                                            {
                                                RemoveEleInfo(si.x, si.y, false, 30, false, 3);
                                                fillEleList.Add(mi);
                                                StartCoroutine(StartFillEle());
                                                isPlayTools = false;
                                            }, null, false, false, true);
                                        }, null, false, false, true);
                                    });
                                ToolsButtonManager.Instance.ShowTheToolsUseOnReadyUi(PropsManager.instance.propsType, act);
                            }
                            break;
                    }
                }
                break;
            case PropsType.REFRESH:
                {
                    // The refresh starts only if none is running, but Init below still runs either
                    // way and consumes the selection.
                    if (!isRefreshingAll)
                    {
                        StartCoroutine(RefreshAll(0));
                    }

                }
                break;
            default:
                {
                    if (si.IsNotCombeEle)
                    {
                        return;
                    }
                    // Any other prop turns the tapped tile into the special named by propsName,
                    // keeping its element info.
                    ChangeSpeical(PropsManager.instance.propsName, si.eleInfo, si.x, si.y);
                }
                break;
        }
        // Reached only when a case did not return early, so a prop is reset only after it was
        // accepted for a target.
        PropsManager.instance.Init();
    }
    /// <summary>
    /// Unlike OnTap this skips the IsEndMoving check. Each long tap upgrades a tile one step along
    /// normal, h, v, popping, paint, rainbow; rainbow and all other types are left unchanged.
    /// </summary>
    void OnLongTap(SelfInfo si)
    {
        if (!IsCanInput() || si == null)
        {
            return;
        }
        switch (si.eleInfo.eleType)
        {
            case "normal":
                ChangeSpeical("h", si.eleInfo, si.x, si.y);
                break;
            case "h":
                ChangeSpeical("v", si.eleInfo, si.x, si.y);
                break;
            case "v":
                ChangeSpeical("popping", si.eleInfo, si.x, si.y);
                break;
            case "popping":
                ChangeSpeical("paint", si.eleInfo, si.x, si.y);
                break;
            case "paint":
                ChangeSpeical("rainbow", si.eleInfo, si.x, si.y);
                break;
        }
    }

    /// <summary>
    /// Flying sprites come from the collGobjs pool: the first pooled object is reused, or a new one
    /// with a SpriteRenderer is made when the pool is empty.
    /// </summary>
    void FlyToPos(string resName, Vector3 startPos, Vector3 endPos, bool isDown = false)
    {
        GameObject gob = null;
        SpriteRenderer spr = null;
        if (collGobjs.Count == 0)
        {
            gob = new GameObject();
            spr = gob.AddComponent<SpriteRenderer>();
        }
        else
        {
            gob = collGobjs[0];
            collGobjs.RemoveAt(0);
            spr = gob.GetComponent<SpriteRenderer>();
        }
        // A reused object may still carry a tween, and its scale may be 1.5 from the last flight,
        // so both are reset before it is shown again.
        gob.transform.DOKill(false);
        gob.transform.localScale = Vector3.one;
        gob.SetActive(true);
        spr.sprite = ResourceManager.Instance.GetDorpSprit(resName);
        spr.sortingOrder = 15;

        gob.transform.position = startPos;
        // The target is raised 0.1 upward. The coroutine returns the object to the pool after the
        // flight.
        StartCoroutine(DesCollObjs(gob, endPos + Vector3.up * 0.1f, isDown));
    }
    private IEnumerator DesCollObjs(GameObject gob, Vector3 pos, bool isDown)
    {
        // An upward flight also grows to 1.5 times its size over the same 0.2 s; a downward one
        // only moves.
        if (!isDown)
        {
            gob.transform.DOLocalMove(pos, 0.2f);
            gob.transform.DOScale(1.5f, 0.2f);
        }
        else
        {
            gob.transform.DOLocalMove(pos, 0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        // After the 0.2 s tweens the object goes back into the pool and is hidden, ready for the
        // next FlyToPos.
        collGobjs.Add(gob);
        gob.SetActive(false);
    }

    /// <summary>
    /// Clears every tile that shares the tapped tile's tag. Tails are drawn first, and the targets
    /// are removed once rainbowTailTime has passed.
    /// </summary>
    IEnumerator ToolRemoveOneKind(SelfInfo si)
    {
        if (si == null)
        {
            Debug.Log("error ! ToolRemoveOneKind");
            yield break;
        }

        // Each matched tile scores the single score at GetSocreIndex(3) plus GetScoreP; the tapped
        // tile itself is removed with a fixed 30.
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(3)].singlescore + GetScoreP();
        List<MapIndex> needFillList = new List<MapIndex>();

        int x = si.x;
        int y = si.y;
        // The tapped tile's info is kept before removal because the tag comparison below needs it
        // after the tile is gone.
        var info = si.eleInfo;
        needFillList.Add(new MapIndex(x, y));
        RemoveEleInfo(x, y, false, 30, false, 3);
        yield return new WaitForSeconds(0.1f);
        // The "rainbow" marker stays in fillQueue until the refill has started at the end of this
        // coroutine.
        fillQueue.Enqueue("rainbow");
        List<SelfInfo> tars = new List<SelfInfo>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Inactive cells, empty cells and tiles whose code is "-1" never match.
                if (mapInfo[i, j].ele == null || !mapInfo[i, j].isActive || mapInfo[i, j].ele.eleInfo.code == "-1")
                {
                    continue;
                }
                if (mapInfo[i, j].ele.eleInfo.tag == info.tag)
                {
                    tars.Add(mapInfo[i, j].ele);
                }
            }
        }
        if (tars.Count != 0)
        {
            // All tails use the colour of the first target's tag, and they all start at the tapped
            // cell.
            Color color = GetColor(tars[0].eleInfo.tag, 1f);
            for (int i = 0; i < tars.Count; i++)
            {
                // A target destroyed while waiting compares equal to null under Unity and is
                // skipped, here and in the removal loop.
                if (tars[i] == null)
                {
                    continue;
                }
                StartCoroutine(SetTail(mapInfo[x, y].pos, tars[i].Pos, rainbowTailTime, color));
            }
        }
        yield return new WaitForSeconds(rainbowTailTime);
        for (int i = 0; i < tars.Count; i++)
        {
            if (tars[i] == null)
            {
                continue;
            }
            needFillList.Add(new MapIndex(tars[i].x, tars[i].y));
            RemoveEleInfo(tars[i].x, tars[i].y, false, score, false, 3);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }


    /// <summary>
    /// Deselecting hides every overlay in blackList. Selecting draws overlays only for DROPBOX;
    /// other prop types show nothing here.
    /// </summary>
    void OnClickProps(PropsType pt, bool isOnSelect)
    {
        if (!isOnSelect)
        {
            for (int i = 0; i < blackList.Count; i++)
            {
                blackList[i].SetActive(false);
            }
            return;
        }
        if (!IsCanInput())
        {
            return;
        }

        int count = 0;
        if (pt == PropsType.DROPBOX)
        {
            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    // Every active cell that is empty or not a "drop" tile gets an overlay,
                    // leaving the valid drop targets uncovered.
                    if (mapInfo[i, j].isActive)
                    {
                        if (mapInfo[i, j].ele == null || mapInfo[i, j].ele.eleInfo.eleType != "drop")
                        {
                            count++;
                            // blackList grows only when more overlays are needed than exist; count
                            // doubles as the index, so overlay k covers the k-th darkened cell.
                            if (blackList.Count < count)
                            {
                                blackList.Add(ResourceManager.Instance.GetSmallBg("black"));
                            }
                            blackList[count - 1].SetActive(true);
                            // The overlay sits 3 units toward the camera from the cell so it draws
                            // above the tile.
                            blackList[count - 1].transform.position = mapInfo[i, j].pos + Vector3.back * 3;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns one random normal tile into a skill tile while the task is paused. callBack runs
    /// exactly once, whether or not a tile was found.
    /// </summary>
    void ChangeSkillP(UnityAction callBack)
    {
        taskInfo.PasueTask();
        isChangingSkillP = true;
        List<SelfInfo> allInfo = FindAllNormalEle(false);
        // With no normal tiles there is no candidate, so the flow ends at once and the task
        // resumes.
        if (allInfo.Count == 0)
        {
            isChangingSkillP = false;
            callBack();
            taskInfo.ContinueTask();
            return;
        }
        int r = UnityEngine.Random.Range(0, allInfo.Count);
        SelfInfo s = allInfo[r];
        // During the leader flow the tile at (4,4) is used in place of the random pick.
        if (LeaderPlayer.instance.isLeading) { s = mapInfo[4, 4].ele; }
        allInfo.RemoveAt(r);
        // Candidates that are null, still moving or not viewed are discarded and redrawn without
        // replacement. When the list runs out, the flow ends the same way as with an empty board.
        while (s == null || (!s.IsEndMoving || !s.IsViewed))
        {
            if (allInfo.Count == 0)
            {
                isChangingSkillP = false;
                callBack();
                taskInfo.ContinueTask();
                return;
            }
            r = UnityEngine.Random.Range(0, allInfo.Count);
            s = allInfo[r];
            allInfo.RemoveAt(r);
        }
        // Energy gain stays blocked until the button callback below either converts the tile or
        // turns gain back on.
        taskInfo.skillInfo.isCanAdd = false;

        //变身
        int x = s.x;
        int y = s.y;
        SoundControl.Instance.PlaySound("SM01_075_SE", 0.7f);
        // The conversion waits for this skill button callback, but the energy is cleared right
        // after scheduling it, on the next line past the call.
        GameUiManager.Instance.SetTheSkillButton(1, s.Pos, () =>
        {
            if (s != null && s.IsEndMoving)
            {
                // Coordinates are read again because the tile may have moved while the button was
                // showing.
                x = s.x;
                y = s.y;
                // The tile becomes a "skillp" special built from the element info with code "67".
                // The effect is parented to the new tile so it moves with it.
                mapInfo[x, y].ele = ChangeSpeical("skillp", CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "67"), s.x, s.y);
                Transform tm = ResourceManager.Instance.GetEffect("eff_tapskill", null, mapInfo[x, y].pos + Vector3.back);
                tm.SetParent(mapInfo[x, y].ele.tran);
            }
            else
            {
                // If the chosen tile is gone or moving, nothing is converted and energy gain is
                // allowed again.
                taskInfo.skillInfo.isCanAdd = true;
            }
            taskInfo.ContinueTask();
            isChangingSkillP = false;
            callBack();
        }, true);
        taskInfo.skillInfo.ClearEnergy();
    }
    /// <summary>
    /// True when the tile at (4,4) is a skill tile. A missing tile or out-of-range cell is caught,
    /// logged and reported as false.
    /// </summary>
    public bool IsSkillPLeader()
    {
        try
        {
            return mapInfo[4, 4].ele.eleInfo.eleType == "skillp";
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return false;
    }

    IEnumerator Skill_ShuiBingYue(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        // Every cleared cell scores the single score at GetSocreIndex(0).
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        List<MapIndex> needFillList = new List<MapIndex>();

        // The skill tile dies first. Its cell is inside the range below, so it is also passed to
        // RemoveEleInfo and refilled with the rest.
        si.Died();
        fillQueue.Enqueue("popping");
        List<MapIndex> mixs = RangeShuiBingYue(si.x, si.y, lvl);
        for (int i = 0; i < mixs.Count; i++)
        {
            RemoveEleInfo(mixs[i].x, mixs[i].y, false, score, false, 3);
            needFillList.Add(mixs[i]);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }
    /// <summary>
    /// Below level 5 the area is the 3x3 square around (x, y). From level 5 it is a cross reaching
    /// 3 cells in each direction plus the four diagonal neighbours. Both keep only active cells
    /// inside the board.
    /// </summary>
    List<MapIndex> RangeShuiBingYue(int x, int y, int lvl)
    {
        List<MapIndex> mixs = new List<MapIndex>();
        if (lvl < 5)
        {
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    if (!JudgeIsWithInRange(x + i, y + j))
                    {
                        continue;
                    }
                    if (mapInfo[x + i, y + j].isActive)
                    {
                        mixs.Add(new MapIndex(x + i, y + j));
                    }
                }
            }
        }
        else
        {
            for (int i = -3; i < 4; i++)
            {
                for (int j = -3; j < 4; j++)
                {
                    // A cell is kept when it lies on the row or column through the centre, or when
                    // |i| and |j| are both 1. For example (2,1) is skipped and (1,-1) is kept,
                    // which gives 17 cells on an open board.
                    if (i != 0 && j != 0 && (Mathf.Abs(i) != Mathf.Abs(j) || Mathf.Abs(i) != 1))
                    {
                        continue;
                    }
                    if (!JudgeIsWithInRange(x + i, y + j))
                    {
                        continue;
                    }
                    if (mapInfo[x + i, y + j].isActive)
                    {
                        mixs.Add(new MapIndex(x + i, y + j));
                    }
                }
            }
        }
        return mixs;
    }
    IEnumerator Skill_ShuiBingShuiXing(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        // The skill tile becomes a popping special with a random element info. Level 5 also turns
        // one random normal tile into a popping special and keeps that tile's own info.
        ChangeSpeical("popping", GetRandomEleInfo(), si.x, si.y, true);
        if (lvl == 5)
        {
            List<SelfInfo> allInfos = FindAllNormalEle();
            if (allInfos.Count == 0)
            {
                yield break;
            }
            int index = UnityEngine.Random.Range(0, allInfos.Count);
            SelfInfo so = allInfos[index];
            ChangeSpeical("popping", so.eleInfo, so.x, so.y, true);
        }
    }
    IEnumerator Skill_ShuiBingHuoXing(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        // Range(0, 2) returns 0 or 1, so the new special is h or v with equal chance; level 5 adds
        // one more on a random normal tile.
        ChangeSpeical(UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v", GetRandomEleInfo(), si.x, si.y, true);
        if (lvl == 5)
        {
            List<SelfInfo> allInfos = FindAllNormalEle();
            if (allInfos.Count == 0)
            {
                yield break;
            }
            int index = UnityEngine.Random.Range(0, allInfos.Count);
            SelfInfo so = allInfos[index];
            ChangeSpeical(UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v", so.eleInfo, so.x, so.y, true);
        }
    }
    IEnumerator Skill_ShuiBingMuXing(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        List<MapIndex> needFilList = new List<MapIndex>();
        needFilList.Add(new MapIndex(si.x, si.y));
        si.Died();
        // Integer Range excludes its upper bound, so level 5 removes 7 to 9 random normal tiles
        // and lower levels 4 to 6. Fewer go when the board runs out.
        int rCount = lvl == 5 ? UnityEngine.Random.Range(7, 10) : UnityEngine.Random.Range(4, 7);
        List<SelfInfo> allInfos = FindAllNormalEle();
        while (rCount > 0 && allInfos.Count > 0)
        {
            rCount--;
            int index = UnityEngine.Random.Range(0, allInfos.Count);
            SelfInfo so = allInfos[index];
            // Each picked tile is taken out of the list, so no tile is removed twice.
            allInfos.RemoveAt(index);
            needFilList.Add(new MapIndex(so.x, so.y));
            RemoveEleInfo(so.x, so.y, false, 30, false, 3);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillEleList.AddRange(needFilList);
        StartCoroutine(StartFillEle());
    }
    IEnumerator Skill_ShuiBingJinXing(SelfInfo si, int lvl)
    {
        StartCoroutine(Remove_H_V_HV(si, lvl, true));
        yield return null;
    }
    /// <summary>
    /// Clears the row (isH true) or the column through the skill tile, and both at level 5. Tiles
    /// go one at a time, 0.02 s apart.
    /// </summary>
    IEnumerator Remove_H_V_HV(SelfInfo si, int lvl, bool isH)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            yield break;
        }
        float score = CSVDataInfo.RemoveScores[GetSocreIndex(0)].singlescore;
        SoundControl.Instance.PlaySound(SoundInfo.hv_remove, 0.7f);
        List<MapIndex> needFillList = new List<MapIndex>();
        int x = si.x;
        int y = si.y;
        InstantiateEffect(isH ? "eff-hengxiaoF" : "eff-shuxiaoF", null, mapInfo[x, y].pos + Vector3.back);
        if (lvl == 5)
        {
            InstantiateEffect(!isH ? "eff-hengxiaoF" : "eff-shuxiaoF", null, mapInfo[x, y].pos + Vector3.back);
        }
        needFillList.Add(new MapIndex(x, y));
        si.Died();
        fillQueue.Enqueue("h");
        List<MapIndex> mixs = RangeShuiBingJinXing(si.x, si.y, lvl, isH);
        // The loop starts at 1 because entry 0 is the skill tile's own cell, which already died
        // and was added to the fill list.
        for (int i = 1; i < mixs.Count; i++)
        {
            RemoveEleInfo(mixs[i].x, mixs[i].y, false, score, false, 3);
            needFillList.Add(mixs[i]);
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(waitFillOnRemoveSpe);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
        fillQueue.Dequeue();
    }
    /// <summary>
    /// Walks outward one step per pass along each enabled direction, adding active cells. Inactive
    /// cells are passed over without stopping the arm.
    /// </summary>
    List<MapIndex> RangeShuiBingJinXing(int x, int y, int lvl, bool isH)
    {
        List<MapIndex> mixs = new List<MapIndex>();
        mixs.Add(new MapIndex(x, y));
        int i = 1;
        // Each flag closes its arm once it meets a cell where IsWarp2 is true. That cell is still
        // added if active, but the arm goes no further. With centre (3,y) and IsWarp2 at (1,y),
        // pass 2 adds (1,y) and pass 3 goes no further left.
        bool L = true, R = true, U = true, D = true;
        while (true)
        {
            bool isEnd = true;
            if (isH || lvl == 5)
            {
                if (JudgeIsWithInRange(x - i, y) && L)
                {
                    if (IsWarp2(x - i, y))
                    {
                        L = false;
                    }
                    if (mapInfo[x - i, y].isActive)
                    {
                        mixs.Add(new MapIndex(x - i, y));
                    }
                    isEnd = false;
                }
                if (JudgeIsWithInRange(x + i, y) && R)
                {
                    if (IsWarp2(x + i, y))
                    {
                        R = false;
                    }
                    if (mapInfo[x + i, y].isActive)
                    {
                        mixs.Add(new MapIndex(x + i, y));
                    }
                    isEnd = false;
                }
            }
            if (!isH || lvl == 5)
            {
                if (JudgeIsWithInRange(x, y - i) && D)
                {
                    if (IsWarp2(x, y - i))
                    {
                        D = false;
                    }
                    if (mapInfo[x, y - i].isActive)
                    {
                        mixs.Add(new MapIndex(x, y - i));
                    }
                    isEnd = false;
                }
                if (JudgeIsWithInRange(x, y + i) && U)
                {
                    if (IsWarp2(x, y + i))
                    {
                        U = false;
                    }
                    if (mapInfo[x, y + i].isActive)
                    {
                        mixs.Add(new MapIndex(x, y + i));
                    }
                    isEnd = false;
                }
            }
            // The walk ends on the first pass where no arm is still inside the board and open.
            if (isEnd)
            {
                break;
            }
            i++;
        }
        return mixs;
    }

    IEnumerator Skill_YueYeTu(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        int x = si.x;
        int y = si.y;
        si.Died();
        // One group from GetAllEle is picked at random. Level 5 recolours every member, and lower
        // levels recolour half, truncated (7 members give 3).
        Dictionary<string, List<SelfInfo>> dic = GetAllEle();
        int secondIndex = UnityEngine.Random.Range(0, dic.Count);
        string key = dic.Keys.ToList()[secondIndex];
        List<SelfInfo> all = dic[key];

        int count = lvl == 5 ? all.Count : (int)(all.Count * 0.5f);
        ElementInfo info = GetRandomEleInfo();
        // The new element info is redrawn until its tag is neither "f" nor the group's own tag, so
        // each recoloured tile really changes.
        while (info.tag == "f" || info.tag == all[0].eleInfo.tag)
        {
            info = GetRandomEleInfo();
        }
        while (count != 0)
        {
            count--;
            int r = UnityEngine.Random.Range(0, all.Count);
            // Each member keeps its eleType but takes the new info. Picked members are removed
            // from the list, so none is changed twice.
            ChangeSpeical(all[r].eleInfo.eleType, info, all[r].x, all[r].y, true).CheckOnCompleteMoveEvent(0);
            all.RemoveAt(r);
        }

        yield return new WaitForSeconds(skillWaitFillTime);
        // Only the skill tile's cell is queued for refill; recoloured tiles keep their cells.
        fillEleList.Add(new MapIndex(x, y));
        StartCoroutine(StartFillEle());
    }
    IEnumerator Skill_YueYeTu_BianZhuang(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        int x = si.x;
        int y = si.y;
        si.Died();
        int num = 0;
        // limitType 0 adds 6 at level 2 and 3 otherwise. Other limit types add 2 at level 5 and 1
        // otherwise.
        if (taskInfo.limitType == 0)
        {
            num = lvl == 2 ? 6 : 3;
        }
        else
        {
            num = lvl == 5 ? 2 : 1;
        }
        taskInfo.ChangeLimitNum(num);
        fillEleList.Add(new MapIndex(x, y));
        StartCoroutine(StartFillEle());
    }
    IEnumerator Skill_ShuiYeNaMei(SelfInfo si, int lvl)
    {
        if (si == null || si.eleInfo.eleType != "skillp")
        {
            Debug.Log("error ! skillp");
            yield break;
        }
        int x = si.x;
        int y = si.y;

        si.Died();
        // At level 2 the cell gets a new element with its sprite hidden, so it is occupied when
        // RefreshAll(0, false) rearranges the board.
        if (lvl == 2)
        {
            mapInfo[x, y].ele = SetElementInfo(RandomEleInfoStart(x, y), x, y, mapInfo[x, y].pos);
            mapInfo[x, y].ele.spr.enabled = false;
            StartCoroutine(RefreshAll(0, false));
        }
        else
        {
            // Otherwise every normal tile and the skill cell are despawned and cleared. After 0.5
            // s each of those cells gets a new element from RandomEleInfoStart, while other tiles
            // stay in place.
            List<SelfInfo> all = FindAllNormalEle(false);
            List<MapIndex> allMapIndex = all.Select(t => new MapIndex(t.x, t.y)).ToList();
            allMapIndex.Add(new MapIndex(x, y));
            for (int i = 0; i < allMapIndex.Count; i++)
            {
                if (mapInfo[allMapIndex[i].x, allMapIndex[i].y].ele != null)
                {
                    ResourceManager.Instance.DespawnEle(mapInfo[allMapIndex[i].x, allMapIndex[i].y].ele.tran);
                    mapInfo[allMapIndex[i].x, allMapIndex[i].y].ele = null;
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < allMapIndex.Count; i++)
            {
                mapInfo[allMapIndex[i].x, allMapIndex[i].y].ele = SetElementInfo(RandomEleInfoStart(allMapIndex[i].x, allMapIndex[i].y), allMapIndex[i].x, allMapIndex[i].y, mapInfo[allMapIndex[i].x, allMapIndex[i].y].pos);

            }
        }
    }
    IEnumerator Skill_HuoYeLi(SelfInfo si, int lvl)
    {
        StartCoroutine(Remove_H_V_HV(si, lvl, false));
        yield return null;
    }
    IEnumerator Skill_MuYeZhenQin(SelfInfo si, int lvl)
    {
        List<MapIndex> needFillList = new List<MapIndex>();
        needFillList.Add(new MapIndex(si.x, si.y));
        si.Died();
        // Targets are active obstacle cells holding a fence, baffle or blackFog, and non-obstacle
        // cells holding a "warp" tile.
        List<MapIndex> obsMIs = new List<MapIndex>();
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (mapInfo[i, j].isActive)
                {
                    if (mapInfo[i, j].isObstacle)
                    {
                        if (mapInfo[i, j].fence != null || mapInfo[i, j].baffle != null || mapInfo[i, j].blackFog != null)
                        {
                            obsMIs.Add(new MapIndex(i, j));
                        }
                    }
                    else if (mapInfo[i, j].ele != null && mapInfo[i, j].ele.eleInfo.eleType == "warp")
                    {
                        obsMIs.Add(new MapIndex(i, j));
                    }
                }
            }
        }
        // Level 5 clears 2 to 5 random targets and lower levels 1 to 3, one per frame. The loop
        // stops early when no targets remain.
        int count = lvl == 5 ? UnityEngine.Random.Range(2, 6) : UnityEngine.Random.Range(1, 4);
        while (count != 0)
        {
            if (obsMIs.Count == 0)
            {
                break;
            }
            int index = UnityEngine.Random.Range(0, obsMIs.Count);
            MapIndex mi = obsMIs[index];
            obsMIs.RemoveAt(index);
            RemoveEleInfo(mi.x, mi.y, false, 30, false, 3);
            needFillList.Add(mi);
            count--;
            yield return null;
        }
        yield return new WaitForSeconds(skillWaitFillTime);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());

    }

    IEnumerator Skill_AiYeMeiNaiZi(SelfInfo si, int lvl)
    {
        List<MapIndex> needFillList = new List<MapIndex>();
        needFillList.Add(new MapIndex(si.x, si.y));
        si.Died();
        List<SelfInfo> all = FindAllSpecial();
        int totalCount = all.Count;
        // Level 5 removes every special tile and lower levels half, truncated; one special at a
        // lower level gives 0, so nothing is removed.
        int count = lvl == 5 ? totalCount : (int)(totalCount * 0.5f);
        float waitTime = 0.4f;
        // Equal counts mean all specials go in board order, 0.4 s apart. Otherwise that many are
        // picked at random without repeats.
        if (count == totalCount)
        {
            for (int i = 0; i < totalCount; i++)
            {
                RemoveEleInfo(all[i].x, all[i].y, false, 30, false, 3);
                yield return new WaitForSeconds(waitTime);
            }
        }
        else
        {
            while (count != 0)
            {
                int index = UnityEngine.Random.Range(0, all.Count);
                SelfInfo so = all[index];
                all.RemoveAt(index);
                if (so != null)
                {
                    RemoveEleInfo(so.x, so.y, false, 30, false, 3);
                }
                count--;
                yield return new WaitForSeconds(waitTime);
            }
        }
        yield return new WaitForSeconds(skillWaitFillTime);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }

    /// <summary>
    /// Collects tiles on active, non-obstacle cells whose eleType appears in eTypeList, scanning
    /// column index i outer and j inner.
    /// </summary>
    List<SelfInfo> FindAllSpecial()
    {
        List<SelfInfo> all = new List<SelfInfo>();

        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isActive)
                {
                    continue;
                }
                if (mapInfo[i, j].isObstacle)
                {
                    continue;
                }
                if (mapInfo[i, j].ele == null)
                {
                    continue;
                }
                if (eTypeList.Contains(mapInfo[i, j].ele.eleInfo.eleType))
                {
                    all.Add(mapInfo[i, j].ele);
                }
            }
        }
        return all;
    }
    IEnumerator Skill_ShuiYeYaMei_BianZhuang(SelfInfo si, int lvl)
    {
        List<MapIndex> needFillList = new List<MapIndex>();
        needFillList.Add(new MapIndex(si.x, si.y));
        si.Died();
        // startNum is taken on every call, so a later call restarts the limit count without
        // multiplying P_Integeral again while the boost is on.
        startNum = taskInfo.limitNum;
        if (!isShuiYeYaMei)
        {
            isShuiYeYaMei = true;
            // Level 2 raises P_Integeral by 1.5 and subscribes OnChangeLimitNum. Other levels
            // double it without subscribing, so only the level-2 boost is undone by that handler.
            if (lvl == 2)
            {
                taskInfo.P_Integeral *= 1.5f;
                taskInfo.OnRefreshLimit.AddListener(OnChangeLimitNum);
                p_change = 1.5f;
            }
            else
            {
                taskInfo.P_Integeral *= 2;
                p_change = 2f;
            }
        }
        yield return new WaitForSeconds(skillWaitFillTime);
        fillEleList.AddRange(needFillList);
        StartCoroutine(StartFillEle());
    }
    /// <summary>
    /// Ends the score boost once the limit has dropped enough since startNum: 20 for limitType 0,
    /// otherwise 10. With startNum 30 and limitType 0, num 10 gives 20 and finishes.
    /// </summary>
    private void OnChangeLimitNum(int num)
    {
        bool isfinish = false;
        if (taskInfo.limitType == 0)
        {
            if ((startNum - num) >= 20)
            {
                isfinish = true;
            }
        }
        else if ((startNum - num) >= 10)
        {
            isfinish = true;
        }
        if (isfinish)
        {
            isShuiYeYaMei = false;
            // Dividing by p_change undoes the multiplier from the skill. Removing the listener
            // keeps it from dividing again on later limit changes.
            taskInfo.P_Integeral /= p_change;
            taskInfo.OnRefreshLimit.RemoveListener(OnChangeLimitNum);
        }
    }
}
