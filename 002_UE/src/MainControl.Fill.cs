/*
 * Refills empty board cells after eliminations, decides when the board has settled, arms the
 * move-hint timer and applies queued pre-level props. FillEle handles one empty target:
 * FindFillElePath walks recursively toward higher n (straight first, then one diagonal) through
 * jump and teleport cells until it reaches an occupied or producing cell. The element found there
 * is slid down, or a new one is spawned at the producer. Every exit calls OnCompleteFill, which
 * restarts StartFillEle and moves on to ToWaitCheckIsAllEnd only once fillEleList is empty.
 * StartPromptTimer reads the shared mapInfo through IsAllEndMoving and IsHaveCanCombineEle to
 * choose between refilling, a full refresh and showing a hint. RealizateTools takes props one at a
 * time from GameManager, chaining through ToShowProps timers until none are left.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using ModelCollection;
using Spine;

public partial class MainControl : MonoBehaviour {

    #region 生成单个新元素

    /// <summary>
    /// Coroutine that fills one target cell (m, n). It either pulls in a cell from another column
    /// first or moves or spawns a single element along the found path, then queues whatever cell it
    /// emptied.
    /// </summary>
    IEnumerator FillEle(int m, int n) {
        // Even the early exits go through OnCompleteFill, so the fill loop keeps draining
        // fillEleList instead of stalling on a cell that needs nothing.
        if (!mapInfo[m, n].isActive||mapInfo[m, n].isObstacle|| mapInfo[m, n].ele != null) {//如果当前不存在则不生成
            OnCompleteFill();
            yield break;
        }
        List<MapIndex> path;
        bool canFill;
        List<Vector3> transmitPoints;
        // path runs from (m, n) to the source cell, and transmitPoints holds the world positions
        // of teleport exits crossed on the way.
        FindFillElePath(m, n, out path, out canFill, out transmitPoints);
        if (!canFill) {
            OnCompleteFill();
            yield break;
        }

        #region 判断路线其他列有没有可生成的元素，有则优先生成其他列得元素
        // Path cells in a column other than m are gathered without duplicates, so each side column
        // is scanned once.
        List<MapIndex> emptyOtherL = new List<MapIndex>();
        //计算出剩下的路线中列与当前空的生成格子列不同得格子
        for (int i = 0; i < path.Count; i++) {
            if (path[i].x != m && !emptyOtherL.Contains(path[i])) {
                emptyOtherL.Add(path[i]);
            }
        }
        //寻找满足其他列可生成得格子
        for (int i = 0; i < emptyOtherL.Count; i++) {
            int fillX = -1;
            int fillY = -1;
            // Scans from the path cell toward row 0 and stops at the first inactive, obstacle,
            // isOut or isEnter cell. fillX/fillY end at the empty cell with the smallest y
            // reached. For path cell (3,5) with (3,4) empty, (3,3) filled, (3,2) empty and (3,1)
            // an obstacle, the result is (3,2).
            for (int j = 1; j <= emptyOtherL[i].y; j++) {
                if (JudgeIsWithInRange(emptyOtherL[i].x, emptyOtherL[i].y - j)) {
                    if (!mapInfo[emptyOtherL[i].x, emptyOtherL[i].y - j].isActive || mapInfo[emptyOtherL[i].x, emptyOtherL[i].y - j].isObstacle || mapInfo[emptyOtherL[i].x, emptyOtherL[i].y - j].isOut || mapInfo[emptyOtherL[i].x, emptyOtherL[i].y - j].isEnter) {
                        break;
                    } else {
                        if (mapInfo[emptyOtherL[i].x, emptyOtherL[i].y - j].ele == null) {
                            fillX = emptyOtherL[i].x;
                            fillY = emptyOtherL[i].y - j;
                        }
                    }
                }
            }
            if (fillX != -1) {
                breakList.Add(m);//防止当前点循环
                // That side-column cell is filled first by FillEleM while m sits in breakList for
                // 0.05 s. The current cell is then re-queued rather than filled now, because the
                // side fill may change which source it should use.
                StartCoroutine(FillEleM(fillX, fillY));
                yield return new WaitForSeconds(0.05f);
                breakList.Clear();
                fillEleList.Add(new MapIndex(m, n)); //其他列生成引起的空位置在重新生成
                OnCompleteFill();
                yield break;
            }
        }
        #endregion
        //当剩余的路线中没有满足的则选择当前路线中的格子
        List<MapIndex> needFillList = new List<MapIndex>();
        // After reversing, path[0] is the source. When the target is itself a producer, the path
        // is just [(m, n)], so the new element spawns right there.
        path.Reverse();
        int x = path[0].x;
        int y = path[0].y;
        // Existing element: it is moved into the target and its old cell is queued for refilling,
        // so gaps travel up the path one step per FillEle call.
        if (mapInfo[x, y].ele != null) {
            mapInfo[m, n].ele = mapInfo[x, y].ele;
            mapInfo[x, y].ele = null;
            mapInfo[m, n].ele.ResetXY(m, n);
            needFillList.Add(new MapIndex(x, y));
            mapInfo[m, n].ele.SetPath(path, mapInfo[m, n].ele.LastPoint, mapInfo[m, n].pos, moveSpeed, mapInfo, transmitPoints);
        } else if (mapInfo[x, y].isProduce) {
            BornPointInfo bpi = BornPointInfo.GetInfo(x, y, mapInfo[x, y].pos);
            Vector3 pos = bpi.GetLastPos();
            // Spawn priority is drop element, then warpInfo, then warpInfo2, then the add5
            // variant, then a random element. Each Produce call only happens when its element was
            // actually chosen.
            ElementInfo eleInfo = taskInfo.dropInfo.GetDropEleInfo();
            if (eleInfo == null) {
                eleInfo = taskInfo.warpInfo.GetWarpEleInfo();               
                if (eleInfo != null) {
                    taskInfo.warpInfo.ProduceWarp();
                } else {
                    if (eleInfo == null) {
                        eleInfo = taskInfo.warpInfo2.GetWarpEleInfo();
                    }
                    if (eleInfo != null) {
                        taskInfo.warpInfo2.ProduceWarp();
                    }
                }
            }
            if (eleInfo == null && taskInfo.addFiveInfo.IsCanProduceWarp) {
                eleInfo = GetRandomEleInfo();
                // The add5 variant keeps the random element's tag: its position in tagsDic["add5"]
                // picks the code at the same position in codesDic["add5"]. If no element has that
                // code, eleInfo becomes null and the random fallback below applies.
                int index = TaskInfo.relationInfo.tagsDic["add5"].IndexOf(eleInfo.tag);
                string code = TaskInfo.relationInfo.codesDic["add5"][index];
                eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == code);
                if (eleInfo != null) {
                    taskInfo.addFiveInfo.ProduceWarp();
                }
            }

            if (eleInfo == null) {
                eleInfo = GetRandomEleInfo();
            }
            // The element starts at the producer's last born position, with the producer cell's y
            // plus 0.5 passed along, before SetPath moves it down to the target.
            SelfInfo so = SetElementInfo(eleInfo, m, n, pos, mapInfo[x, y].pos.y + 0.5f);
            bpi.InstantiateSelfInfo(so);
            mapInfo[m, n].ele = so;
            mapInfo[m, n].ele.SetPath(path, mapInfo[m, n].ele.LastPoint, mapInfo[m, n].pos, moveSpeed, mapInfo, transmitPoints);
        }
        // The source cell is only queued after a short 0.02 s delay, once the moving element has
        // left it.
        yield return new WaitForSeconds(0.02f);
        fillEleList.AddRange(needFillList);
        OnCompleteFill();
    }

    /// <summary>
    /// Clears isFilling before restarting StartFillEle, so the next queued cell can begin. The
    /// end-of-turn check runs only when nothing is left in fillEleList.
    /// </summary>
    void OnCompleteFill() {
        isFilling = false;
        StartCoroutine(StartFillEle());
        if (fillEleList.Count == 0) {
            ToWaitCheckIsAllEnd();
        }
    }

    /// <summary>
    /// 寻找路径
    /// </summary>
    /// <param name="m">移动到的x位置</param>
    /// <param name="n">移动到的y位置</param>
    /// <param name="path">移动路线</param>
    /// <param name="canFill">能否到达目标点</param>
    /// <param name="transmitPoints">传送点</param>
    void FindFillElePath(int m, int n, out List<MapIndex> path, out bool canFill, out List<Vector3> transmitPoints) {
        path = new List<MapIndex>();
        canFill = false;
        transmitPoints = new List<Vector3>();
        if (!JudgeIsWithInRange(m, n)) {
            return;
        }
        // The current cell is always the first path entry, including for jumped cells that are
        // only passed through.
        path.Add(new MapIndex(m, n));
        // isJumped is tested before isActive, so a jumped cell is crossed even when it is
        // inactive, continuing at (m, n+1) in the same column.
        if (mapInfo[m, n].isJumped) {//如果是中断则跳到上一行的格子
            List<MapIndex> path2 = new List<MapIndex>();
            List<Vector3> transmitPoints2 = new List<Vector3>();
            FindFillElePath(m, n + 1, out path2, out canFill, out transmitPoints2);
            if (canFill) {
                path.AddRange(path2);
                transmitPoints.AddRange(transmitPoints2);
            }
            return;
        }
        if (!mapInfo[m, n].isActive || mapInfo[m, n].isObstacle) {//如果是不活跃则返回
            return;
        }
        // Stops at the first producer or occupied cell, which makes the nearest filled cell the
        // source rather than one further along.
        if (mapInfo[m, n].isProduce || mapInfo[m, n].ele != null) {//如果是产生器或存在元素则表示所有条件上满足能够到达预定目标点
            canFill = true;
            return;
        }
        // A teleport exit records its own position in transmitPoints and resumes the search at the
        // entry cell the transmit info pairs with it.
        if (mapInfo[m, n].isOut) {//如果是传送点则找出口
            MapIndex enterPoint = taskInfo.transmitInfo.GetEnterPoint(new MapIndex(m, n));
            List<MapIndex> path2 = new List<MapIndex>();
            List<Vector3> transmitPoints2 = new List<Vector3>();
            transmitPoints.Add(mapInfo[m, n].pos);
            FindFillElePath(enterPoint.x, enterPoint.y, out path2, out canFill, out transmitPoints2);
            if (canFill) {
                path.AddRange(path2);
                transmitPoints.AddRange(transmitPoints2);
            }
            return;
        }
        //默认下落规则
        int LineToFind = 1;
        int newN = n + LineToFind;

        List<MapIndex> path1 = new List<MapIndex>();
        bool canFill1;
        List<Vector3> transmitPoints1 = new List<Vector3>();

        // Straight ahead wins at every level, and diagonals are tried only when it fails. For
        // target (2,3) with (2,4) blocked and isLeftDrop true, the order is (1,4) then (3,4).
        FindFillElePath(m, newN, out path1, out canFill1, out transmitPoints1);
        if (!canFill1) {
            if (isLeftDrop) {
                FindFillElePath(m - 1, newN, out path1, out canFill1, out transmitPoints1);
                if (!canFill1) {
                    FindFillElePath(m + 1, newN, out path1, out canFill1, out transmitPoints1);
                }
            } else {
                FindFillElePath(m + 1, newN, out path1, out canFill1, out transmitPoints1);
                if (!canFill1) {
                    FindFillElePath(m - 1, newN, out path1, out canFill1, out transmitPoints1);
                }

            }
        }
        if (canFill1) {
            path.AddRange(path1);
            transmitPoints.AddRange(transmitPoints1);
        }
        canFill = canFill1;
    }
    #endregion

    #region 处理消除元素死亡后的回调
    /// <summary>
    /// Death callback for one element. It frees the cell first, then reports the element to tasks,
    /// boss, prism, skill energy and GameManager counters.
    /// </summary>
    void OnDied(SelfInfo si) {
        ElementInfo eleInfo = si.eleInfo;
        int x = si.x;
        int y = si.y;
        mapInfo[x, y].ele = null;
        // Only task elements fly to their UI icon, and types h, v, popping and paint never do.
        // Drop elements pass true as the last argument.
        if (taskInfo.IsContainTask(eleInfo) && eleInfo.eleType != "h" && eleInfo.eleType != "v" && eleInfo.eleType != "popping" && eleInfo.eleType != "paint") {
            FlyToPos(si.eleInfo.resName,si.Pos, GameUiManager.Instance.TasakVector3ForElement(si.eleInfo.resName), eleInfo.eleType == "drop");
        }

        taskInfo.SubmitTask(eleInfo);
        taskInfo.bossInfo.SetDamage(eleInfo, mapInfo[x, y].pos + Vector3.back);
        taskInfo.prismInfo.SetDamage(eleInfo, si.Pos);
        // Charges the skill only while the task is not over, for tag "f", when isCanAdd is set and
        // the role level is at least 2. The amount is the energy field, which ToolPower can raise.
        if (!taskInfo.IsOver() && eleInfo.tag == "f" && taskInfo.skillInfo.isCanAdd && GameManager.Instance.roleInfo.lvl > 1) {//卡萨斯的技能充能
            taskInfo.skillInfo.AddEnergy(energy, mapInfo[x, y].pos + Vector3.back);
        }
        // Drop elements count as ornaments and add a box key, and mask elements count nothing.
        // Other elements are counted per tag a to f only when limitType is 1, and other tags add
        // nothing.
        if (eleInfo.eleType == "drop") {
            GameManager.Instance.AddDestoryOrnamentCount(1);
            si.AddBoxKey();
        } else if (eleInfo.eleType == "mask") {
        } else {
            if (taskInfo.limitType == 1) {
                switch (eleInfo.tag) {
                    case "a":
                        GameManager.Instance.AddDestoryMarsCount(1);//增加相应的消除数
                        break;
                    case "b":
                        GameManager.Instance.AddDestoryMoonCount(1);
                        break;
                    case "c":
                        GameManager.Instance.AddDestoryJupiterCount(1);
                        break;
                    case "d":
                        GameManager.Instance.AddDestoryWaterCount(1);
                        break;
                    case "e":
                        GameManager.Instance.AddDestoryvenusCount(1);
                        break;
                    case "f":
                        GameManager.Instance.AddDestoryheartCount(1);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    #endregion

    #region 检测是否还有空位置或者能继续消除的
    /// <summary>
    /// 处理完新生成的和元素下落之后判断元素是 否可以继续生成及下落
    /// </summary>
    /// <returns>暂时没有处理掉落， true继续判断，false则重新开始滑动。</returns>
	bool IsAllEndMoving() {
        // Reset on every call so a stale gap from an earlier check is never refilled.
        emptyIndexFill = new MapIndex(-1, -1);
        for (int i = 0; i < M; i++) {
            for (int j = 0; j < N; j++) {
                if (!mapInfo[i, j].isActive||mapInfo[i,j].isObstacle) {
                    continue;
                }
                // Elements with an empty tag or tag "g" are skipped in both passes, so they
                // neither block settling nor start matches.
                if (mapInfo[i, j].ele != null && (mapInfo[i, j].ele.eleInfo.tag == string.Empty || mapInfo[i, j].ele.eleInfo.tag == "g")) {
                    continue;
                }
                if (mapInfo[i, j].ele != null && !mapInfo[i, j].ele.IsCanCombe) {//元素还在运动则直接返回
                    return false;
                }
                if (mapInfo[i, j].ele == null) {//判定是否存在可生成待计算
                    List<MapIndex> path;
                    bool canFill;
                    List<Vector3> transmitPoints;
                    // Takes the first empty cell in i-major order whose search succeeds. An empty
                    // cell with no reachable source does not block settling.
                    FindFillElePath(i, j, out path, out canFill, out transmitPoints);
                    if (canFill) {
                        emptyIndexFill = new MapIndex(i, j);
                        return false;//如果生成区域没有元素且可生成则继续下落处理
                    }
                }
            }
        }
        for (int i = 0; i < M; i++) {
            for (int j = 0; j < N; j++) {
                if (!mapInfo[i, j].isActive||mapInfo[i,j].isObstacle) {
                    continue;
                }
                if (mapInfo[i, j].ele == null || mapInfo[i, j].ele.eleInfo.tag == string.Empty || mapInfo[i, j].ele.eleInfo.tag == "g") {
                    continue;
                }
                List<SelfInfo> listS;
                // Second pass: any element that already forms a combination keeps the board from
                // counting as settled.
                IsCanCombination(i, j, mapInfo[i, j].ele.eleInfo.tag, out listS);
                if (listS.Count > 0) {//可生成可下落后可继续计算有无可消除
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 判断是否全部都有元素
    /// </summary>
    /// <returns></returns>
    bool IsHaveNull() {
        for (int i = 0; i < M; i++) {
            for (int j = 0; j < N; j++) {
                if (mapInfo[i, j].ele == null) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a possible move and leaves the cells to highlight in promptSelfs. A p or skillp
    /// element alone counts as a move.
    /// </summary>
    bool IsHaveCanCombineEle() {
        promptSelfs.Clear();
        for (int i = 0; i < M; i++) {
            for (int j = 0; j < N; j++) {
                if (!mapInfo[i, j].isActive||mapInfo[i,j].isObstacle || mapInfo[i, j].ele == null||mapInfo[i,j].ele.isChangedColor) {
                    continue;
                }
                if (mapInfo[i, j].ele.eleInfo.eleType == "p" || mapInfo[i, j].ele.eleInfo.eleType == "skillp") {
                    promptSelfs.Add(mapInfo[i, j].ele);
                    return true;
                }
                bool isSpecial = eTypeList.Contains(mapInfo[i, j].ele.eleInfo.eleType);
                // The check Abs(m) == Abs(n) drops the centre and the four diagonals, leaving the
                // four orthogonal neighbours.
                for (int m = -1; m < 2; m++) {
                    for (int n = -1; n < 2; n++) {
                        if (Math.Abs(m) == Math.Abs(n)) {
                            continue;
                        }
                        if (JudgeIsWithInRange(i + m, j + n) && mapInfo[i + m, j + n].isActive&&!mapInfo[i+m, j + n].isObstacle && mapInfo[i + m, j + n].ele != null&&!mapInfo[i+m,j+n].ele.isChangedColor) {
                            if (isSpecial) {
                                // && binds tighter than ||. So a pair counts when a rainbow or
                                // paint element meets a neighbour that is not IsNotCombeEle, or
                                // when the neighbour is also in eTypeList. Otherwise the normal
                                // swap test below still runs.
                                if ((mapInfo[i, j].ele.eleInfo.eleType == "rainbow" || mapInfo[i, j].ele.eleInfo.eleType == "paint") && !mapInfo[i + m, j + n].ele.IsNotCombeEle || eTypeList.Contains(mapInfo[i + m, j + n].ele.eleInfo.eleType)) {//至少有一个为可消除物体
                                    promptSelfs.Add(mapInfo[i, j].ele); //添加提示物体
                                    promptSelfs.Add(mapInfo[i + m, j + n].ele);
                                    return true;
                                }
                            }
                            // Simulates a swap: (i, j) is briefly marked inactive so it can't
                            // count toward a match at the neighbour's spot, then the neighbour
                            // position is tested with (i, j)'s tag and the flag is restored.
                            mapInfo[i, j].isActive = false;
                            IsCanCombination(i + m, j + n, mapInfo[i, j].ele.eleInfo.tag, out promptSelfs);
                            mapInfo[i, j].isActive = true;
                            if (promptSelfs.Count > 0) {
                                // IsCanCombination replaces promptSelfs, and its first entry is
                                // overwritten with the element that would move, so the hint shows
                                // the mover and the line it would join.
                                promptSelfs[0] = mapInfo[i, j].ele;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion

    #region 刷新所有元素

    /// <summary>
    /// 新的刷新方式
    /// </summary>
    /// <param name="type">从方式： 0 表示 从左下角往右上角方式；1 ，从右上角往左下角方式。</param>
    /// <returns></returns>
    List<List<SelfInfo>> RefreshNewFun(int type = 0) {
        List<List<SelfInfo>> result = new List<List<SelfInfo>>();
        int diagonalCount = M + N;
        if (type == 0) {
            for (int l = 0; l < diagonalCount; l++) {
                List<SelfInfo> item = new List<SelfInfo>();
                for (int i = 0; i < M; i++) {
                    for (int j = 0; j < N; j++) {
                        if (i + j != l) {
                            continue;
                        }
                        if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele == null) {
                            continue;
                        }
                        if (mapInfo[i, j].ele.eleInfo.eleType == "normal") {
                            item.Add(mapInfo[i, j].ele);
                        }
                    }
                }
                result.Add(item);
            }
        } else {
            for (int l = diagonalCount - 1; l >= 0; l--) {
                List<SelfInfo> item = new List<SelfInfo>();
                for (int i = 0; i < M; i++) {
                    for (int j = 0; j < N; j++) {
                        if (i + j != l) {
                            continue;
                        }
                        if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele == null) {
                            continue;
                        }
                        if (mapInfo[i, j].ele.eleInfo.eleType == "normal") {
                            item.Add(mapInfo[i, j].ele);
                        }
                    }
                }
                result.Add(item);
            }
        }

        return result;
    }
    #endregion

    #region Timer
    /// <summary>
    /// Each call either schedules more filling, ends the turn, reshuffles, or arms the hint. Any
    /// fill activity makes it return at once, so the hint only appears on a quiet board.
    /// </summary>
    public void StartPromptTimer() {
        if (isFilling) {
            return;
        }
        if (fillQueue.Count != 0) {
            return;
        }
        if (fillEleList.Count != 0) {
            return;
        }
        if (!IsAllEndMoving()) {
            // A reachable gap is queued and filling restarted. If the board is not settled for
            // another reason (moving elements or a pending match), the call simply returns.
            if (emptyIndexFill.x != -1) {
                Debug.Log("to fill for StartPromptTimer");
                fillEleList.Add(emptyIndexFill);
                StartCoroutine(StartFillEle());

            }
            return;
        }
        if (taskInfo.IsOver()) {
            // When the task is over, the end check runs at once, except when CurLVL_V2.x is 6,
            // where play continues to the hint logic.
            if (GameManager.Instance.CurLVL_V2.x != 6) {//十四洲关建模块
                ToWaitCheckIsAllEnd();
                return;
            }
        }
        // With no possible move, RefreshAll(0) is started unless a refresh is already running.
        if (!IsHaveCanCombineEle()) {
            if (!isRefreshingAll) {
                StartCoroutine(RefreshAll(0));
            }
            return;
        }
        if (promptTimer == null) {
            promptTimer = Timer.createTimer("promptTimer");
            // The callback reads promptSelfs when it fires after 5 s, not when armed. Each effect
            // is queued in pipei so StopPromptTimer can despawn it.
            promptTimer.startTiming(5f, () => {
                SoundControl.Instance.PlaySound(SoundInfo.prompt, 0.7f);
                for (int i = 0; i < promptSelfs.Count; i++) {
                    Transform pip = ResourceManager.Instance.GetEffect("eff-pipei");
                    pip.position = promptSelfs[i].Pos + Vector3.back * 2;
                    pipei.Enqueue(pip);
                }
            }, null, false, false, false);

        } else {
            promptTimer.reStartTimer();
        }
    }

    /// <summary>
    /// Destroys the timer and despawns every queued hint effect. Without a timer, nothing is
    /// cleared.
    /// </summary>
    void StopPromptTimer() {
        if (promptTimer == null) {
            return;
        }
        promptTimer.destory();
        while (pipei.Count != 0) {
            ResourceManager.Instance.Despawn(pipei.Dequeue());
        }
    }
    #endregion

    /// <summary>
    /// Collects normal elements by tag and calls PlayHuangDong on every element of one tag. The tag
    /// is picked uniformly among the tags present, not weighted by how many elements have it.
    /// </summary>
    void YaoHuang() {
        Dictionary<string, List<SelfInfo>> eleDic = new Dictionary<string, List<SelfInfo>>();
        for (int i = 0; i < M; i++) {
            for (int j = 0; j < N; j++) {
                if (mapInfo[i, j].isActive && !mapInfo[i, j].isObstacle && mapInfo[i, j].ele != null && mapInfo[i, j].ele.eleInfo.eleType == "normal") {
                    if (eleDic.ContainsKey(mapInfo[i, j].ele.eleInfo.tag)) {
                        eleDic[mapInfo[i, j].ele.eleInfo.tag].Add(mapInfo[i, j].ele);
                    } else {
                        eleDic.Add(mapInfo[i, j].ele.eleInfo.tag, new List<SelfInfo> { mapInfo[i, j].ele });
                    }
                }
            }
        }
        if (eleDic.Count == 0) {
            return;
        }
        List<string> keys = eleDic.Keys.ToList();
        string key = keys[UnityEngine.Random.Range(0, keys.Count)];

        foreach (SelfInfo si in eleDic[key]) {
            si.PlayHuangDong();
        }
    }

    #region 元素道具操作
    /// <summary>
    /// Handles the first queued prop and removes it. ToShowProps schedules the next call, so props
    /// run in order one at a time. An empty queue runs ac directly.
    /// </summary>
    public void RealizateTools(UnityAction ac) {
        if (GameManager.Instance.props.Count == 0) {
            ac();
            return;
        }
        PropsType pt = GameManager.Instance.props[0];
        GameManager.Instance.props.RemoveAt(0);

        switch (pt) {
            case PropsType.HVPOPPING:
                ToShowProps(pt, ToolChangeHVPopping, ac);
                DataEyeStatistics.UseTools(pt, 1, "关卡前使用");
                break;
            case PropsType.P:
                ToShowProps(pt, () => {
                    ToolRunaP(2);
                }, ac);
                DataEyeStatistics.UseTools(pt, 1, "关卡前使用");
                break;
            case PropsType.RAINBOW_:
                ToShowProps(pt, ToolChangeRainbow, ac);
                DataEyeStatistics.UseTools(pt, 1, "关卡前使用");
                break;
            case PropsType.SCOREP:
                ToShowProps(pt, ToolChangeScoreP, ac);
                DataEyeStatistics.UseTools(pt, 1, "关卡前使用");
                break;
            case PropsType.POWER:
                ToShowProps(pt, ToolPower, ac);
                DataEyeStatistics.UseTools(pt, 1, "关卡前使用");
                break;
        }

    }

    /// <summary>
    /// For most props, the tool action runs once the usage dialog calls back, and the next prop
    /// follows 1 s later. POWER instead runs its action on a separate 0.8 s timer started
    /// immediately, independent of the dialog.
    /// </summary>
    void ToShowProps(PropsType pt, UnityAction toolAc, UnityAction ac) {
        ToolsButtonManager.Instance.ShowTheToolsUseOnReadyUi(pt, () => {//显示道具详细使用说明框
            if (pt != PropsType.POWER) {
                toolAc();
            }
            Timer.createTimer("tools").startTiming(1, () => {
                RealizateTools(ac);
            });
        });
        if (pt == PropsType.POWER) {
            Timer.createTimer("tools").startTiming(0.8f, toolAc);
        }
        if (pt == PropsType.SCOREP) {
            Timer.createTimer("tools").startTiming(1.2f, () => {
                ResourceManager.Instance.GetEffect("eff_yinfu", null, Vector3.zero);
                SoundControl.Instance.PlaySound(SoundInfo.tool_bayinhe, 0.7f);
            });
        }
    }

    /// <summary>
    /// Converts two distinct random normal elements: the first into popping, the second into h or v
    /// with equal odds. With a single candidate, only popping is applied.
    /// </summary>
    public void ToolChangeHVPopping() {
        List<SelfInfo> sis = FindAllNormalEle(false);
        if (sis.Count < 1) {
            return;
        }
        SoundControl.Instance.PlaySound(SoundInfo.tool_xuanyuezuhe, 0.7f);
        int r = UnityEngine.Random.Range(0, sis.Count);
        SelfInfo si = sis[r];
        sis.RemoveAt(r);
        // The trail effect removes itself at 1.1 times the flight time, so it outlives the tween
        // that triggers the conversion on completion.
        Transform particle = ResourceManager.Instance.GetEffect("eff-fentuowei").gameObject.AddComponent<SelfDestroy>().SetDestoryTime(flyToChangeToolTime * 1.1f).transform;
        particle.DOPath(ToolPath(particle.position, si.Pos + Vector3.back), flyToChangeToolTime, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
            ChangeSpeical("popping", si.eleInfo, si.x, si.y, true);
            ResourceManager.Instance.GetEffect("eff_daojufankui", null, si.Pos + Vector3.back);
        });

        if (sis.Count < 1) {
            return;
        }
        r = UnityEngine.Random.Range(0, sis.Count);
        SelfInfo si2 = sis[r];
        Transform particle2 = ResourceManager.Instance.GetEffect("eff-fentuowei").gameObject.AddComponent<SelfDestroy>().SetDestoryTime(flyToChangeToolTime * 1.1f).transform;
        particle2.DOPath(ToolPath(particle2.position, si2.Pos + Vector3.back), flyToChangeToolTime, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
            ChangeSpeical(UnityEngine.Random.Range(0, 2) == 0 ? "h" : "v", si2.eleInfo, si2.x, si2.y, true);
            ResourceManager.Instance.GetEffect("eff_daojufankui", null, si2.Pos + Vector3.back);
        });
    }

    /// <summary>
    /// Converts one random normal element into rainbow once its flying trail arrives.
    /// </summary>
    public void ToolChangeRainbow() {
        List<SelfInfo> sis = FindAllNormalEle(false);
        if (sis.Count < 1) {
            return;
        }
        SoundControl.Instance.PlaySound(SoundInfo.tool_manyueshuijing, 0.7f);
        int r = UnityEngine.Random.Range(0, sis.Count);
        SelfInfo si = sis[r];
        sis.RemoveAt(r);
        Transform particle = ResourceManager.Instance.GetEffect("eff-fentuowei").gameObject.AddComponent<SelfDestroy>().SetDestoryTime(flyToChangeToolTime * 1.1f).transform;
        particle.DOPath(ToolPath(particle.position, si.Pos + Vector3.back), flyToChangeToolTime, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
            ChangeSpeical("rainbow", si.eleInfo, si.x, si.y, true);
            ResourceManager.Instance.GetEffect("eff_daojufankui", null, si.Pos + Vector3.back);
        });
    }

    /// <summary>
    /// Plays the same effect and sound as the delayed SCOREP branch in ToShowProps, then applies
    /// the score bonus.
    /// </summary>
    public void ToolsShowTheChangeScore() {
        ResourceManager.Instance.GetEffect("eff_yinfu", null, Vector3.zero);
        SoundControl.Instance.PlaySound(SoundInfo.tool_bayinhe, 0.7f);

        ToolChangeScoreP();
    }

    void ToolChangeScoreP() {
        // Assigns 1.1 rather than multiplying, so applying it again does not stack.
        taskInfo.P_Integeral = 1.1f;
        ResourceManager.Instance.GetEffect("eff_bayinhestar", null, new Vector3(2.16f, 2.66f, -1f));

    }

    /// <summary>
    /// Needs role level 2 or more, the same threshold OnDied uses for charging. It sets the shared
    /// energy field to 30, which also raises the charge later "f" eliminations give in OnDied.
    /// </summary>
    public void ToolPower() {
        if (GameManager.Instance.roleInfo.lvl < 2) {
            return;
        }
        SoundControl.Instance.PlaySound(SoundInfo.tool_bingqiling, 0.7f);
        energy = 30;
        float ti = 0f;
        Timer.createTimer("addpower").startTiming(1, () => {
        }, (t) => {
            SoundControl.Instance.PlaySound(SoundInfo.skillCharge, 0.7f);
            ResourceManager.Instance.GetEffect("eff_bingqilingcast", null, Vector3.zero);

            Transform particle = ResourceManager.Instance.GetEffect("eff_shipping3");
            // ti toggles between 0 and 1.5 on each run of the second callback, so successive
            // particles start alternately at x = -0.6 and x = 0.6.
            particle.position = ti < 1.5f ? new Vector3(-0.6f, 4.7f) : new Vector3(0.6f, 4.7f);
            ti = ti < 1.5f ? 1.5f : 0f;
            particle.DOPath(ToolPath(particle.position, new Vector3(1.26f, 1.5f) + Vector3.back * 5), 1f, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
                taskInfo.skillInfo.AddEnergy(energy, particle.position);
                ResourceManager.Instance.Despawn(particle);
            });
        }, false, false, true);
    }

    /// <summary>
    /// Three-point path for Catmull-Rom tweens. The middle point sits 0.5 to 1.5 left of start and
    /// 0 to 0.5 below it, at start's z. Start (0,0,0) gives a middle point between (-1.5,-0.5,0)
    /// and (-0.5,0,0).
    /// </summary>
    Vector3[] ToolPath(Vector3 start, Vector3 end) {
        Vector3[] path = new Vector3[3];
        path[0] = start;
        path[1] = new Vector3(start.x - UnityEngine.Random.Range(0.5f, 1.5f), start.y - UnityEngine.Random.Range(0f, 0.5f), start.z);
        path[2] = end;
        return path;
    }

    //月亮
    public void ToolRunaP(int number = 2) {//number-》产生P的个数
        SoundControl.Instance.PlaySound(SoundInfo.tool_lunaP, 0.7f);

        List<SelfInfo> sis = FindAllNormalEle(false);

        for (int i = 0; i < number && sis.Count > 0; i++) {
            int r = UnityEngine.Random.Range(0, sis.Count);
            SelfInfo si = sis[r];
            sis.RemoveAt(r);
            Transform particle = ResourceManager.Instance.GetEffect("eff-fentuowei").gameObject.AddComponent<SelfDestroy>().SetDestoryTime(flyToChangeToolTime * 1.1f).transform;
            particle.DOPath(ToolPath(particle.position, si.Pos + Vector3.back), flyToChangeToolTime, PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
                // Unlike the other tools, this passes false as the last argument. The returned
                // element is used to parent the tap-skill effect, whose second child is hidden.
                SelfInfo s = ChangeSpeical("p", si.eleInfo, si.x, si.y, false);
                Transform tapSkill = ResourceManager.Instance.GetEffect("eff_tapskill", null, s.Pos + Vector3.back);
                tapSkill.SetParent(s.tran);
                tapSkill.GetChild(1).gameObject.SetActive(false);
                ResourceManager.Instance.GetEffect("eff_daojufankui", null, si.Pos + Vector3.back);
            });
        }
    }

    /// <summary>
    /// Converts one random normal element into p at once, without a trail, sound or delay.
    /// </summary>
    public void ManYueXingChen() {//满月星辰
        List<SelfInfo> sis = FindAllNormalEle(false);
        int tempLength = sis.Count;
        if (tempLength == 0) {
            return;
        }
        int index = UnityEngine.Random.Range(0, tempLength);
        ChangeSpeical("p", sis[index].eleInfo, sis[index].x, sis[index].y, true);
    }

    #endregion
}
