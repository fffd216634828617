/*
 * Resolves a player swap, reshuffles the board when needed, and runs several timed effects for
 * obstacles and collected items. ExchangeEnum waits out the swap animation, then sends a
 * special-piece pairing to its removal coroutine, starts normal match removal, or swaps the two
 * pieces back; each path that gets past the wait dequeues exactly one entry from exchageQueue.
 * RefreshAll shuffles the elements over their own cells and restarts itself until the layout has
 * no ready match but at least one possible move, pausing the task meanwhile. The remaining
 * coroutines animate an effect and then despawn or release objects. SpreadObstacleCoro counts
 * in-flight spreads in JLMFcount so the mask callback fires only after the last one lands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class MainControl : MonoBehaviour
{
    IEnumerator ExchangeEnum(int x_a, int y_a, int x_b, int y_b, float time)
    {
        var spawned = new List<SelfInfo> { mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele };

        {
            yield return new WaitForSeconds(time);
            for (int i = 0; i < jiaohuanEff.Length; i++)
            {
                jiaohuanEff[i].SetActive(false);
            }

            // GetCombineType returns -1 for a pair that cannot combine, 1 to 7 for a special
            // pairing with its own removal coroutine, and any other value falls through to the
            // normal match check below.
            int type = GetCombineType(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele);
            switch (type)
            {
                case -1: //不是可消除状态 换回
                    {
                        if (mapInfo[x_a, y_a].ele != null)
                            StartCoroutine(DelayAutoCombine(mapInfo[x_a, y_a].ele));
                        if (mapInfo[x_b, y_b].ele != null)
                            StartCoroutine(DelayAutoCombine(mapInfo[x_b, y_b].ele));
                        // This path leaves through yield break, so it must dequeue here; the
                        // shared dequeue further down is never reached.
                        exchageQueue.Dequeue();
                        yield break;
                    }
                case 1://横行或竖行
                    StartCoroutine(RemoveHV(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 2://横行或竖行+爆炸
                    StartCoroutine(RemoveHVPoping(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 3://爆炸加横竖或者横竖加彩虹
                    StartCoroutine(RemovePopingOrHVAndRainbow(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 4://立即 爆炸爆炸
                    StartCoroutine(RemovePoppingPopping(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 5://彩虹彩虹
                    StartCoroutine(RemoveRainbowRainbow(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 6://彩虹和普通消除块
                    StartCoroutine(RemoveRainbowNormal(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
                case 7://颜料
                    StartCoroutine(RemovePaintNormal(mapInfo[x_a, y_a].ele, mapInfo[x_b, y_b].ele));
                    break;
            }

            // Only values 1 to 7 count as a special move; -1 has already returned, so any other
            // value, such as 0, takes the else branch.
            if (type >= 1 && type <= 7)
            {
                linkInfo.Add(1, true);
                taskInfo.MoveOneStep();
                exchageQueue.Dequeue();
                roleC.PlayHitUI();
                if (LeaderPlayer.instance.isLeading) LeaderPlayer.instance.SetMiss();
            }
            else
            {
                List<SelfInfo> points1, points2;

                // Each swapped cell is tested on its own, so a swap that completes two separate
                // lines starts two ToCombine runs.
                IsCanCombination(x_a, y_a, mapInfo[x_a, y_a].ele.eleInfo.tag, out points1);
                IsCanCombination(x_b, y_b, mapInfo[x_b, y_b].ele.eleInfo.tag, out points2);



                if (points1.Count > 0 || points2.Count > 0)
                {
                    linkInfo.Add(1, true);
                    if (points1.Count > 0)
                    {
                        StartCoroutine(ToCombine(points1,false));
                    }

                    if (points2.Count > 0)
                    {
                        StartCoroutine(ToCombine(points2,false));
                    }

                    RemoveDropEle(mapInfo[x_a, y_a].ele);
                    RemoveDropEle(mapInfo[x_b, y_b].ele);
                    taskInfo.MoveOneStep();
                    if (LeaderPlayer.instance.isLeading) LeaderPlayer.instance.SetMiss();
                }
                //交换失败
                else
                {
                    // If either cell now holds a piece other than the two swapped in, the pieces
                    // are left where they are and only the queue entry is released.
                    if (!spawned.Contains(mapInfo[x_a, y_a].ele) || !spawned.Contains(mapInfo[x_b, y_b].ele))
                    {
                        exchageQueue.Dequeue();
                        yield break;
                    }

                    // ExchangeEle only restores the grid references; the two DOMove tweens then
                    // slide each piece back to its cell over exchangeTime.
                    ExchangeEle(x_a, y_a, x_b, y_b);

                    mapInfo[x_a, y_a].ele.tran.DOMove(mapInfo[x_a, y_a].pos, exchangeTime).OnComplete(() => mapInfo[x_a, y_a].ele.CheckOnCompleteMoveEvent(0));
                    mapInfo[x_b, y_b].ele.tran.DOMove(mapInfo[x_b, y_b].pos, exchangeTime).OnComplete(() => mapInfo[x_b, y_b].ele.CheckOnCompleteMoveEvent(0));

		    		SoundControl.Instance.PlaySound(SoundInfo.exchangeFail, 0.7f);
                }

                exchageQueue.Dequeue();
            }

        }

    }

    /// <summary>
    /// Stretches a pooled trail effect from start to end. Its right axis points along the line, and
    /// its X scale grows to 1.25 times the distance, so a distance of 4 gives scale 5 after
    /// destroyTime, when it is despawned.
    /// </summary>
    IEnumerator TuoweiCoro(Vector3 start, Vector3 end, float destroyTime)
    {
        var tuowei = ResourceManager.Instance.GetEffect("eff-tuowei2");

		tuowei.localScale = Vector3.one * 0.3f;
        // Vector3.back places the trail one unit toward the camera, in front of the board pieces.
        tuowei.position = start + Vector3.back;
        tuowei.right = Vector3.Normalize(end - start);
        tuowei.DOScaleX(Vector3.Distance(end, start) * 1.25f, destroyTime).SetEase(Ease.Linear);

        yield return new WaitForSeconds(destroyTime);

        ResourceManager.Instance.Despawn(tuowei);
    }




    /// <summary>
    /// 根据障碍物生成器消除元素
    /// </summary>
    IEnumerator RemoveElementByCreatBaffle(int x, int y, bool isRound)
    {
        if (mapInfo[x, y].baffle != null)
        {
            PlayObsSound(SoundInfo.baffle);
            AddIntegeral(CSVDataInfo.RemoveScores[0].baffle, mapInfo[x, y].pos);
            InstantiateEffect("eff_huikuang", null, mapInfo[x, y].pos + Vector3.back);
            // Each level steps down by one: level 1 clears the obstacle and frees the cell, while
            // levels 2 and 3 are replaced with a new obstacle of level 1 and 2. Sound, score and
            // effect play for every level.
            switch (mapInfo[x, y].baffle.level)
            {
                case 1:

                    taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);
                    ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);
                    mapInfo[x, y].baffle = null;
                    SetMapObstacleInfo(x, y, true, false);
                    CheckRuna(x, y);
                    if (mapInfo[x, y].ele != null && mapInfo[x, y].ele.eleInfo.eleType == "mask")
                    {
                        mapInfo[x, y].ele.tran.DOMove(mapInfo[x, y].pos + Vector3.back * 0.5f, 0.1f);
                        mapInfo[x, y].ele.Play(Venus.HeroState.DiaoLuo);
						SoundControl.Instance.PlaySound(SoundInfo.gr_fall, 0.7f);
                    }



                    // Only on this path does the coroutine wait obsWaitFillTime and then queue the
                    // freed cell for refilling.
                    if (isRound)//是由largeBomb里的RoundRemoveBaffle调用
                    {
                        yield return new WaitForSeconds(obsWaitFillTime);
                        fillEleList.Add(new MapIndex(x, y));
                        StartCoroutine(StartFillEle());
                    }

                    GameManager.Instance.AddDestoryboardCount(1);//落石或者冰消除数量
                    break;
                case 2:
                    taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);
                    ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);
                    mapInfo[x, y].baffle = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "42"), x, y, mapInfo[x, y].pos, 1, false);

                    break;

                case 3:

                    taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);
                    ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);
                    mapInfo[x, y].baffle = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "43"), x, y, mapInfo[x, y].pos, 2, false);

                    break;

            }
        }

    }



    /// <summary>
    /// refreshCount is 0 only on the first call; every recursive restart passes a count of 1 or
    /// more. That is why the banner and the isChangingSkillP and isRefreshingAll guard apply only
    /// to the first call.
    /// </summary>
    IEnumerator RefreshAll(int refreshCount, bool isShow = true)
    {
        if (exchageQueue.Count != 0 || (refreshCount == 0 && (isChangingSkillP || isRefreshingAll)))
            yield break;
        isRefreshingAll = true;
        if (refreshCount == 0 && isShow)
        {
            refreshTran.DOKill();
            refreshTran.localPosition = new Vector3(0, 600, 0);
            refreshTran.gameObject.SetActive(true);
            refreshTran.DOLocalMoveY(-50, 0.3f);
            yield return new WaitForSeconds(0.5f);
			SoundControl.Instance.PlaySound (SoundInfo.refresh, 0.7f);
        }
        // Caps the attempts: after 400 failed shuffles the game is ended instead of trying again.
        if (refreshCount >= 400)
        {
            Debug.Log("重新排列次数 ： " + refreshCount);
            taskInfo.OnEndGame.Invoke(taskInfo);
            isRefreshingAll = false;
            yield break;
        }

        refreshCount++;



        taskInfo.PasueTask();

        var arys = RefreshNewFun(0);

        var allElements = new List<SelfInfo>();
        var poses = new List<MapIndex>();


        for (int i = 0; i < arys.Count; i++)
            for (int j = 0; j < arys[i].Count; j++)
            {
                poses.Add(new MapIndex(arys[i][j].x, arys[i][j].y));
                arys[i][j].ClearPathInfo();
                allElements.Add(arys[i][j]);
            }

        for (int i = 0; i < arys.Count; i++)
        {
            // After the increment, the count is 1 only on the first pass, so the shrink effect
            // plays once. Later retries only hide the sprites again.
            if (refreshCount == 1)
            {
                for (int j = 0; j < arys[i].Count; j++)
                {
                    ResourceManager.Instance.GetEffect("eff-zhengchangxiaochu", null, arys[i][j].Pos + Vector3.back);
                    arys[i][j].tran.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.3f);
                }
                yield return new WaitForSeconds(0.05f);
            }

            for (int j = 0; j < arys[i].Count; j++)
            {

                arys[i][j].spr.enabled = false;
            }

        }

        //乱排
        int elementCount = allElements.Count;

        // Every tenth attempt (10, 20, …) yields a frame so repeated restarts do not stall a
        // single frame.
        if (refreshCount != 0 && refreshCount % 10 == 0)
        {
            yield return null;
        }

        // Draws without replacement: position i gets a random element still left in allElements.
        // The elements end up over the same set of cells, each cell getting exactly one.
        for (int i = 0; i < elementCount; i++)
        {
            int randomIndex = Random.Range(0, allElements.Count);
            SelfInfo si = allElements[randomIndex];
            allElements.RemoveAt(randomIndex);

            si.tran.position = mapInfo[poses[i].x, poses[i].y].pos;
            mapInfo[poses[i].x, poses[i].y].ele = si.ClearPathInfo().ResetXY(poses[i].x, poses[i].y);
            si.tran.position = mapInfo[poses[i].x, poses[i].y].pos;
        }
        for (int x = 0; x < M; x++)
            for (int y = 0; y < N; y++)
            {

                // Inactive cells, obstacle cells, empty cells and drop elements are skipped when
                // looking for ready-made matches.
                if (!mapInfo[x, y].isActive || mapInfo[x, y].isObstacle || mapInfo[x, y].ele == null || mapInfo[x, y].ele.eleInfo.eleType == "drop")
                    continue;

                List<SelfInfo> points;
                IsCanCombination(x, y, mapInfo[x, y].ele.eleInfo.tag, out points);

                // A shuffle that already contains a match is thrown away, and the coroutine
                // restarts itself with the raised count.
                if (points.Count > 0)
                {
                    if (refreshCount != 0 && refreshCount % 10 == 0)
                    {
                        yield return null;
                    }
                    StartCoroutine(RefreshAll(refreshCount, true));
                    yield break;
                }
            }



        yield return null;

        // The layout must also offer at least one possible move; otherwise the board is shuffled
        // again.
        if (!IsHaveCanCombineEle())
        {
            StartCoroutine(RefreshAll(refreshCount, true));
            yield break;
        }

        yield return null;

        // The groups are fetched again with RefreshNewFun(1) for the reveal, which turns the
        // sprites back on and scales the pieces up, one group every 0.05 seconds.
        arys = RefreshNewFun(1);

        yield return null;

        for (int i = 0; i < arys.Count; i++)
        {
            for (int j = 0; j < arys[i].Count; j++)
            {
                arys[i][j].spr.enabled = true;
                ResourceManager.Instance.GetEffect("eff-zhengchangxiaochu", null, arys[i][j].Pos + Vector3.back);
                arys[i][j].tran.DOScale(new Vector3(0.8f, 0.8f, 0.1f), 0.3f);
            }
            yield return new WaitForSeconds(0.05f);
        }

        taskInfo.ContinueTask();

        isRefreshingAll = false;

        // Only the successful pass reaches this point: it resumes the task, clears
        // isRefreshingAll, restarts the prompt timer and slides the banner away.
        StartPromptTimer();
        refreshTran.DOLocalMoveY(-600, 0.3f).OnComplete(() => { refreshTran.gameObject.SetActive(false); });
    }





    #region 道具延迟回收

    /// <summary>
    /// When isDown is set, the object first drops 0.5 units over 0.2 seconds. It then moves to pos
    /// while shrinking over 0.5 seconds, is hidden after 0.6 seconds, and is added to collGobjs.
    /// </summary>
    IEnumerator CollectCoro(GameObject gob, bool isDown, Vector3 pos)
    {
        if (isDown)
        {
            gob.transform.DOMove(gob.transform.position + Vector3.down * 0.5f, 0.2f);
            yield return new WaitForSeconds(0.2f);
        }

        gob.transform.DOMove(pos, 0.5f);
        gob.transform.DOScale(Vector3.one * 0.6f, 0.5f);
        yield return new WaitForSeconds(0.6f);
        gob.SetActive(false);

        collGobjs.Add(gob);
    }
    #endregion

    IEnumerator SpreadObstacleCoro(ElementInfo info, int x, int y, int m, int n, BlackMaskInfo bInfo)
    {
        // The counter goes up before the 0.7 second wait, so spreads started together are all
        // counted before any of them can finish.
        JLMFcount++;
        yield return new WaitForSeconds(0.7f);

        var obstacle = SetObstacleType(info, x, y, mapInfo[x, y].pos + Vector3.back, 1, false);
        obstacle.transform.DOMove(mapInfo[m, n].pos + Vector3.back, 0.2f);
        // SetLoops(-1) spins the object without end, so the DOKill and the angle reset below are
        // needed before it returns to the pool.
        obstacle.transform.DORotate(new Vector3(0, 0, 90), 0.2f).SetLoops(-1);
        yield return new WaitForSeconds(0.2f);

        obstacle.transform.DOKill();
        obstacle.transform.localEulerAngles = Vector3.zero;
        ResourceManager.Instance.Despawn(obstacle.transform);
        // The spread only takes hold on a target cell that has a combinable element and is not
        // already an obstacle.
        if (mapInfo[m, n].ele != null && !mapInfo[m, n].ele.IsNotCombeEle && !mapInfo[m, n].isObstacle)
        {
            SetPartObs(m, n, info);
        }

        // When the last pending spread finishes, the mask's actionCallBack is invoked.
        JLMFcount--;
        if (JLMFcount == 0)
        {
            bInfo.actionCallBack();
        }
    }
}
