using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Venus;

public partial class MainControl : MonoBehaviour
{
    /// <summary>
    /// Only computes a per-frame slice of destroyTime (for example 1.2 seconds gives 0.02) and
    /// waits one frame; no tail is drawn and time is not used.
    /// </summary>
    IEnumerator SetTail(Vector3 start, Vector3 end, float destroyTime, Color color)
    {
        float time = destroyTime / 60;

        yield return null;
    }

    /// <summary>
    /// Always returns opaque white; neither the tag nor the alpha argument affects the result.
    /// </summary>
    Color GetColor(string tag_, float a_ = 1f)
    {
        return Color.white;
    }

    /// <summary>
    /// 获取一个在列队中是否存在
    /// </summary>
    bool IsCanRemoveObs(int x, int y)
    {
        if (obsMIsRemove.Any(item => item.x == x && item.y == y))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 添加一个到列表，并设定延迟到了在移除该id
    /// 避免删了这行
    /// </summary>
    void AddRemoveObs(int x, int y)
    {
        obsMIsRemove.Add(new MapIndex(x, y));

        StartCoroutine(DeleRemoveObs(x, y));
    }

    IEnumerator DeleRemoveObs(int x, int y)
    {
        //等个几帧后，就能移除该id
        yield return new WaitForSeconds(timeCanRemoveAgain);

        // List.Remove relies on MapIndex equality. If MapIndex does not compare by x and y, the
        // entry stays in the list and the cell stays locked for good.
        obsMIsRemove.Remove(new MapIndex(x, y));
    }

    /// <summary>
    /// Sounds arriving within timeCanRemoveAgain of the last one are dropped rather than queued, so
    /// only the first obstacle in a burst is heard.
    /// </summary>
    void PlayObsSound(string soundName)
    {
        //同一时间内只允许播放一次
        if (obsSoundCount > 0)
        {
            return;
        }

        obsSoundCount += 1;

        // Invoke finds InitObsSound by its name as a string, so renaming that method silently
        // stops the counter from resetting and mutes every later obstacle sound.
        Invoke("InitObsSound", timeCanRemoveAgain);

        SoundControl.Instance.PlaySound(soundName, 0.7f);
    }

    void InitObsSound()
    {
        obsSoundCount = 0;
    }

    /// <summary>
    /// Lower layer: only the fudge (ice) under a tile is handled here. Cage, baffle and crystal go
    /// through RemoveUpObs.
    /// </summary>
    void RemoveLowerObs(int x, int y)
    {
        //是否在列队中存在
        if (!IsCanRemoveObs(x, y))
        {
            return;
        }

        if (mapInfo[x, y].fudge != null)
        {
            RemoveFudge(x, y);

            AddRemoveObs(x, y);
        }
    }

    /// <summary>
    /// Each hit lowers the fudge by one level: 3 becomes code "40" at level 2, 2 becomes code "39"
    /// at level 1, and 1 clears the cell. The task is credited at every level, and score and sound
    /// play on every hit.
    /// </summary>
    void RemoveFudge(int x, int y)
    {
        if (mapInfo[x, y].fudge == null)
        {
            return;
        }

        PlayObsSound(SoundInfo.ice);

        AddIntegeral(CSVDataInfo.RemoveScores[0].candy, mapInfo[x, y].pos);

        InstantiateEffect("eff-bingkuaixiaorong", null, mapInfo[x, y].pos + Vector3.back);

        switch (mapInfo[x, y].fudge.level)
        {
            case 1:
                // The task is submitted before Despawn, because Despawn hands the transform back
                // to the pool and the fudge reference must still be readable at that point.
                taskInfo.SubmitTask(mapInfo[x, y].fudge.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].fudge.transform);
                mapInfo[x, y].fudge = null;

                // CheckRuna has to run after fudge is set to null, because it returns early while
                // a fudge is still present.
                CheckRuna(x, y);
                break;
            case 2:
                taskInfo.SubmitTask(mapInfo[x, y].fudge.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].fudge.transform);

                // FirstOrDefault returns null if code "39" is missing from EleInfo, and that null
                // goes straight into SetObstacleType.
                mapInfo[x, y].fudge = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "39")
                    , x, y, mapInfo[x, y].pos + Vector3.forward, 1);
                break;
            case 3:
                taskInfo.SubmitTask(mapInfo[x, y].fudge.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].fudge.transform);

                mapInfo[x, y].fudge = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "40")
                    , x, y, mapInfo[x, y].pos + Vector3.forward, 2);
                break;
        }
    }

    //检查是否有露娜 是否需要移除
    void CheckRuna(int x, int y)
    {
        if (!mapInfo[x, y].isActive || mapInfo[x, y].isObstacle || mapInfo[x, y].fudge != null)
        {
            return;
        }

        taskInfo.runaInfo.RemoveRuna(x, y);
    }

    //移除露娜
    void OnRemoveRuna(MapIndex mi)
    {
        int x = mi.x;
        int y = mi.y;

        if (mapInfo[x, y].isRuna)
        {
            if (mapInfo[x, y].luna != null)
            {
                AddIntegeral(CSVDataInfo.RemoveScores[0].Luna, mapInfo[x, y].pos);

                var lnTran = mapInfo[x, y].luna.transform;

                // The field is cleared first, and the transform is kept in lnTran so the
                // fly-to-goal animation can still move it.
                mapInfo[x, y].luna = null;

                taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "54"));

                // Checks whether the level is won straight after the Luna is counted, before its
                // move animation finishes. The completion callback is empty.
                if (taskInfo.IsOver())
                {
                    ToWaitCheckIsAllEnd();
                }

                taskInfo.runaInfo.ToMoveComplete(lnTran, () => { });

                GameManager.Instance.AddLookLuNaCount(1);
            }

            mapInfo[x, y].isRuna = false;
        }
    }

    /// <summary>
    /// 移除一个障碍
    /// </summary>
    void RemoveUpObs(int x, int y, bool isRemovePowerCrystal = false, int removeCount = 1, bool isRound = false)
    {
        //障碍物列表没有，那么就添加一个进去，removeTime秒后，看看能不能再移除一次 ，防止同帧移除
        if (IsCanRemoveObs(x, y))
        {
            if (mapInfo[x, y].fence != null)
            {
                StartCoroutine(RemoveFence(x, y));

                AddRemoveObs(x, y);
            }
            else if (mapInfo[x, y].baffle != null)
            {
                StartCoroutine(RemoveElementByCreatBaffle(x, y, isRound));

                AddRemoveObs(x, y);
            }
            else if (mapInfo[x, y].cristal != null)
            {
                StartCoroutine(RemoveCrystal(x, y, isRound));

                AddRemoveObs(x, y);
            }
        }

        if (mapInfo[x, y].blackFog != null)
        {
            StartCoroutine(RemoveFog(x, y));
        }
        else if (mapInfo[x, y].ele != null && mapInfo[x, y].ele.powerCrystalInfo != null)
        {
            // A special (isRemovePowerCrystal) releases the crystal's power at once. Otherwise it
            // charges by removeCount.
            if (isRemovePowerCrystal)
            {
                mapInfo[x, y].ele.powerCrystalInfo.ToReleasePower();
            }
            else
            {
                mapInfo[x, y].ele.powerCrystalInfo.AddPower(removeCount);
            }
        }
    }

    /// <summary>
    /// 移除一个类型为something的东西
    /// </summary>
    void RemoveEleObs(int x, int y, bool isRound = false)
    {
        string eleType = mapInfo[x, y].ele.eleInfo.eleType;

        if (eleType == "warp")
        {
            StartCoroutine(RemoveWarp(x, y, isRound));
        }
        else if (eleType == "mask")
        {
            StartCoroutine(RemoveMask(x, y, isRound));
        }
        else if (eleType == "demon")
        {
            StartCoroutine(RemoveDemon(x, y, isRound));
        }
    }

    /// <summary>
    /// A level 2 fence drops to code "48" at level 1. A level 1 fence frees the cell and then
    /// either lets the element already there settle or refills the cell.
    /// </summary>
    IEnumerator RemoveFence(int x, int y)
    {
        if (mapInfo[x, y].fence == null)
        {
            yield break;
        }

        PlayObsSound(SoundInfo.fence);

        AddIntegeral(CSVDataInfo.RemoveScores[0].fence, mapInfo[x, y].pos);

        InstantiateEffect("eff_laolong", null, mapInfo[x, y].pos + Vector3.back);

        switch (mapInfo[x, y].fence.level)
        {
            case 1:
                taskInfo.SubmitTask(mapInfo[x, y].fence.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].fence.transform);

                mapInfo[x, y].fence = null;

                // The cell is marked passable before CheckRuna runs, so that the Luna check sees
                // no obstacle.
                SetMapObstacleInfo(x, y, true, false);

                CheckRuna(x, y);

                //等下一帧检测完x,y位置该怎么落下
                yield return null;

                if (mapInfo[x, y].ele != null)
                {
                    mapInfo[x, y].ele.CheckOnCompleteMoveEvent(0);
                }
                else
                {
                    yield return new WaitForSeconds(obsWaitFillTime);

                    fillEleList.Add(new MapIndex(x, y));

                    StartCoroutine(StartFillEle());
                }

                break;
            case 2:
                taskInfo.SubmitTask(mapInfo[x, y].fence.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].fence.transform);

                mapInfo[x, y].fence = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "48")
                , x, y, mapInfo[x, y].pos + Vector3.back, 1);

                break;
        }
    }

    //掉落出的空挡道具,那个冰封的东西
#if FOREIGN_TEMPLATE // leans on names this project never had; RemoveElementByCreatBaffle (MainControl.SwapAndShuffle.cs) removes baffles
    IEnumerator RemoveBaffle(int x, int y, bool isRound = false)
    {
        switch (CSVDataInfo.LeavelInfo[LeavelInfo.CurLeaval - 1].leavelType)
        {
            case XmlData.GameType.darkSpace:
                // This reads baffle.level without a null check, because RemoveUpObs only calls
                // this when baffle is not null.
                int level = mapInfo[x, y].baffle.level;

                switch (level)
                {
                    case 1:
                        taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);

                        ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);
                        mapInfo[x, y].baffle = null;
                        break;
                    case 2:
                        //冰阻碍，需要转变了
                        ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);

                        taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);


                        mapInfo[x, y].baffle = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "49")
                        , x, y, mapInfo[x, y].pos + Vector3.back, 1);
                        break;
                }
                break;
            case XmlData.GameType.collectInfo:
            case XmlData.GameType.animalInfo:
            case XmlData.GameType.cakeInfo:
                if (!isRound)
                {
                    yield break;
                }

                SoundControl.Instance.PlaySound(SoundInfo.bingkuai3, 0.6f);

                taskInfo.SubmitTask(mapInfo[x, y].baffle.eleInfo);

                ResourceManager.Instance.Despawn(mapInfo[x, y].baffle.transform);
                mapInfo[x, y].baffle = null;

                break;
        }
    }
#endif

    //掉落出的进度激活道具
    IEnumerator RemoveCrystal(int x, int y, bool isRound = false)
    {
        if (mapInfo[x, y].cristal == null)
        {
            yield break;
        }

        PlayObsSound(SoundInfo.cristal);

        string code = mapInfo[x, y].cristal.eleInfo.code;

        taskInfo.SubmitTask(mapInfo[x, y].cristal.eleInfo);

        ResourceManager.Instance.DespawnEle(mapInfo[x, y].cristal.transform);

        InstantiateEffect("eff_biansexiaochu", null, mapInfo[x, y].pos + Vector3.back);

        switch (code)
        {
            case "45":
                mapInfo[x, y].cristal = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "46")
                , x, y, mapInfo[x, y].pos, 2).SetBG();
                break;
            case "46":
                mapInfo[x, y].cristal = SetObstacleType(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "47")
                , x, y, mapInfo[x, y].pos, 3).SetBG();
                break;
            case "47":
                mapInfo[x, y].cristal = null;

                mapInfo[x, y].isObstacle = false;

                AddIntegeral(CSVDataInfo.RemoveScores[0].crystal, mapInfo[x, y].pos);


                //线condy 嘻哈小怪 正常宝石波及的嘻哈小怪的血量
                taskInfo.bossInfo.SetDamage(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "47")
                    , mapInfo[x, y].pos + Vector3.back);

                //延迟下落
                if (isRound)
                {
                    yield return new WaitForSeconds(obsWaitFillTime);

                    fillEleList.Add(new MapIndex(x, y));

                    StartCoroutine(StartFillEle());
                }

                GameManager.Instance.AddDestoryCrystalCount(1);

                break;
        }
    }


    /// <summary>
    /// Only fog with code "62" clears the cell and triggers a refill. Other codes are scored,
    /// credited and despawned, but blackFog stays set.
    /// </summary>
    IEnumerator RemoveFog(int x, int y)
    {
        if (mapInfo[x, y].blackFog == null)
        {
            yield break;
        }

        AddIntegeral(CSVDataInfo.RemoveScores[0].blackFog, mapInfo[x, y].pos);

        string code = mapInfo[x, y].blackFog.eleInfo.code;

        taskInfo.SubmitTask(mapInfo[x, y].blackFog.eleInfo);

        ResourceManager.Instance.DespawnEle(mapInfo[x, y].blackFog.transform);

        InstantiateEffect("eff_huikuang", null, mapInfo[x, y].pos + Vector3.back);

        // This count goes up for every fog hit, whatever its code.
        GameManager.Instance.AddDestoryPoisonousMonsterCount(1);

        switch (code)
        {
            case "62":
                mapInfo[x, y].blackFog = null;

                mapInfo[x, y].isObstacle = false;

                taskInfo.fogInfo.RemoveFog(x, y);
                //延迟下落
                yield return new WaitForSeconds(obsWaitFillTime);

                fillEleList.Add(new MapIndex(x, y));

                StartCoroutine(StartFillEle());
                break;
        }
    }

    IEnumerator RemoveMask(int x, int y, bool isRound = false)
    {
        // isDiedZB filters out code-103 monsters that have already been killed but whose coroutine
        // is still waiting.
        if (mapInfo[x, y].ele == null || mapInfo[x, y].ele.eleInfo.eleType != "mask" || mapInfo[x, y].ele.isDiedZB)
        {
            yield break;
        }

        // The lock is skipped only for code "64" on a direct hit, so a shielded monster can still
        // be killed directly even while an adjacent hit holds the lock.
        if (!IsCanRemoveObs(x, y))
        {
            if (mapInfo[x, y].ele.eleInfo.code != "64" || isRound)
            {
                yield break;
            }
        }

        AddRemoveObs(x, y);

        string code = mapInfo[x, y].ele.eleInfo.code;

        int state = mapInfo[x, y].ele.maskState;

        switch (code)
        {
            // Codes 63 and 101 take two hits: state 0 is stunned and becomes state 1, and state 1
            // dies.
            case "101":
            case "63":
                if (state == 0)
                {
                    mapInfo[x, y].ele.Play(HeroState.YUN);

                    mapInfo[x, y].ele.maskState = 1;

                    SoundControl.Instance.PlaySound(SoundInfo.gr_yun, 0.7f);
                }
                else if (state == 1)
                {
                    AddIntegeral(CSVDataInfo.RemoveScores[0].mask, mapInfo[x, y].pos);

                    taskInfo.maskInfo.RemoveMask(mapInfo[x, y].ele);

                    taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "63"));

                    SelfInfo sifo = mapInfo[x, y].ele;

                    InstantiateEffect("xiaoguaidead1", null, mapInfo[x, y].pos + Vector3.back);

                    mapInfo[x, y].ele = null;

                    GameManager.Instance.AddDestoryMonsterCount(1);

                    SoundControl.Instance.PlaySound(SoundInfo.gr_died, 0.7f);

                    ResourceManager.Instance.DespawnEle(sifo.tran);

                    // After the death the refill waits three times obsWaitFillTime. It is skipped
                    // during the guided tutorial and on direct hits.
                    yield return new WaitForSeconds(obsWaitFillTime * 3);

                    if (!LeaderPlayer.instance.isLeading && isRound)
                    {
                        fillEleList.Add(new MapIndex(x, y));

                        StartCoroutine(StartFillEle());
                    }
                }
                break;
            // Adjacent hits only play the defend animation. A direct hit kills it in one go and
            // always refills, tutorial or not.
            case "64": //两步移除-保护罩
                SelfInfo sifo64 = mapInfo[x, y].ele;

                if (isRound)
                {
                    sifo64.Play(HeroState.FangYu);
                    SoundControl.Instance.PlaySound(SoundInfo.gr_def, 0.7f);
                    yield break;
                }

                AddIntegeral(CSVDataInfo.RemoveScores[0].mask, mapInfo[x, y].pos);

                taskInfo.maskInfo.RemoveMask(mapInfo[x, y].ele);

                taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "63"));

                InstantiateEffect("xiaoguaidead1", null, mapInfo[x, y].pos + Vector3.back);

                mapInfo[x, y].ele = null;

                GameManager.Instance.AddDestoryMonsterCount(1);

                SoundControl.Instance.PlaySound(SoundInfo.gr_died, 0.7f);

                ResourceManager.Instance.DespawnEle(sifo64.tran);

                yield return new WaitForSeconds(obsWaitFillTime * 3);

                fillEleList.Add(new MapIndex(x, y));

                StartCoroutine(StartFillEle());

                break;
            // Code 102 takes three hits: state 0 goes to 2 silently, 2 is stunned and becomes 1,
            // and 1 dies.
            case "102": //两步移除--喷气
                if (state == 0)
                {
                    mapInfo[x, y].ele.maskState = 2;
                }
                else if (state == 2)
                {
                    mapInfo[x, y].ele.Play(HeroState.YUN);

                    mapInfo[x, y].ele.maskState = 1;

                    SoundControl.Instance.PlaySound(SoundInfo.gr_yun, 0.7f);
                }
                else if (state == 1)
                {
                    AddIntegeral(CSVDataInfo.RemoveScores[0].mask, mapInfo[x, y].pos);

                    taskInfo.maskInfo.RemoveMask(mapInfo[x, y].ele);

                    taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "63"));

                    SelfInfo sifo = mapInfo[x, y].ele;

                    InstantiateEffect("xiaoguaidead1", null, mapInfo[x, y].pos + Vector3.back);

                    mapInfo[x, y].ele = null;

                    sifo.OnMaskCHBack();

                    GameManager.Instance.AddDestoryMonsterCount(1);

                    SoundControl.Instance.PlaySound(SoundInfo.gr_died, 0.7f);

                    ResourceManager.Instance.DespawnEle(sifo.tran);

                    yield return new WaitForSeconds(obsWaitFillTime * 3);

                    if (!LeaderPlayer.instance.isLeading && isRound)
                    {
                        fillEleList.Add(new MapIndex(x, y));

                        StartCoroutine(StartFillEle());
                    }
                }
                break;
            // Code 103: an adjacent hit on a fresh monster (state 0) standing on fudge, with fudge
            // cells free elsewhere, makes it vanish and reappear later through MaskZBFuc instead
            // of taking damage.
            case "103": //两步移除--毒雾
                            
                var fudges = FindAllFudgeMaskZB();

                if (!isRound || mapInfo[x, y].ele.maskState != 0 || mapInfo[x, y].fudge == null || fudges.Count == 0)
                {
                    if (state == 0)
                    {
                        mapInfo[x, y].ele.Play(HeroState.YUN_3);

                        mapInfo[x, y].ele.maskState = 1;

                        SoundControl.Instance.PlaySound(SoundInfo.gr_yun, 0.7f);
                    }
                    else if (state == 1)
                    {
                        AddIntegeral(CSVDataInfo.RemoveScores[0].mask, mapInfo[x, y].pos);

                        taskInfo.maskInfo.RemoveMask(mapInfo[x, y].ele);

                        taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "63"));

                        SelfInfo sifo = mapInfo[x, y].ele;

                        InstantiateEffect("xiaoguaidead1", null, mapInfo[x, y].pos + Vector3.back);

                        sifo.isDiedZB = true;

                        GameManager.Instance.AddDestoryMonsterCount(1);

                        SoundControl.Instance.PlaySound(SoundInfo.gr_died, 0.7f);

                        ResourceManager.Instance.DespawnEle(sifo.tran);

                        mapInfo[x, y].ele = null;

                        yield return new WaitForSeconds(obsWaitFillTime * 5);

                        // After the wait, the monster may have been moved by ResetXY, so its
                        // current x and y are read again and that cell is cleared.
                        if (sifo != null)
                        {
                            x = sifo.x;
                            y = sifo.y;

                            mapInfo[x, y].ele = null;
                        }

                        if (!LeaderPlayer.instance.isLeading && isRound)
                        {
                            fillEleList.Add(new MapIndex(x, y));

                            StartCoroutine(StartFillEle());
                        }
                    }
                }
                else
                {
                    mapInfo[x, y].ele.Play(HeroState.IN);

                    // isZBMiss marks the monster as hidden. The object is kept, not despawned, so
                    // MaskZBFuc can bring it back.
                    mapInfo[x, y].ele.isZBMiss = true;

                    SelfInfo sifo = mapInfo[x, y].ele;

                    mapInfo[x, y].ele = null;

                    yield return new WaitForSeconds(obsWaitFillTime * 3);

                    sifo.gameObject.SetActive(false);

                    fillEleList.Add(new MapIndex(x, y));

                    StartCoroutine(StartFillEle());
                }
                break;
        }
    }

    /// <summary>
    /// Tries random fudge cells until it finds one with no obstacle and no combinable element
    /// there, moves si into that cell and refills. If no cell qualifies, si counts as killed and is
    /// despawned.
    /// </summary>
    void MaskZBFuc(SelfInfo si)
    {
        var fudges = FindAllFudgeMaskZB();

        while (fudges.Count > 0)
        {
            int index = Random.Range(0, fudges.Count);

            MapIndex fudgeIndex = fudges[index];

            if (!mapInfo[fudgeIndex.x, fudgeIndex.y].isObstacle && mapInfo[fudgeIndex.x, fudgeIndex.y].fudge != null)
            {
                if (mapInfo[fudgeIndex.x, fudgeIndex.y].ele == null || !mapInfo[fudgeIndex.x, fudgeIndex.y].ele.IsNotCombeEle)
                {
                    SelfInfo oldEle = mapInfo[fudgeIndex.x, fudgeIndex.y].ele;

                    mapInfo[fudgeIndex.x, fudgeIndex.y].ele = si;
                    mapInfo[fudgeIndex.x, fudgeIndex.y].ele.tran.position = mapInfo[fudgeIndex.x, fudgeIndex.y].pos;
                    si.ResetXY(fudgeIndex.x, fudgeIndex.y);

                    si.gameObject.SetActive(true);

                    si.isZBMiss = false;
                    si.Play(HeroState.OUT);

                    if (oldEle != null)
                    {
                        ResourceManager.Instance.DespawnEle(oldEle.tran);
                    }

                    fillEleList.Add(new MapIndex(si.x, si.y));

                    StartCoroutine(StartFillEle());
                    break;
                }
            }

            // Only reached when a candidate fails. A success breaks out before this line, so
            // fudges is never empty after a success.
            fudges.RemoveAt(index);
        }
        if (fudges.Count == 0)
        {
            taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "63"));

            GameManager.Instance.AddDestoryMonsterCount(1);

            ResourceManager.Instance.DespawnEle(si.tran);
        }
    }

    List<MapIndex> FindAllFudgeMaskZB()
    {
        List<MapIndex> listout = new List<MapIndex>();

        for (int m = 0; m < M; m++)
        {
            for (int n = 0; n < N; n++)
            {
                if (mapInfo[m, n].isActive && !mapInfo[m, n].isObstacle && mapInfo[m, n].fudge != null)
                {
                    // Cells holding another mask count as targets in this scan. MaskZBFuc applies
                    // a stricter check before it places anything.
                    if (mapInfo[m, n].ele == null || mapInfo[m, n].ele.eleInfo.eleType == "mask" || !mapInfo[m, n].ele.IsNotCombeEle)
                    {
                        listout.Add(new MapIndex(m, n));
                    }
                }
            }
        }

        return listout;
    }

    //移除demon
    IEnumerator RemoveDemon(int x, int y, bool isRound = false)
    {
        if (mapInfo[x, y].ele == null || mapInfo[x, y].ele.eleInfo.eleType != "demon")
        {
            yield break;
        }

        if (!IsCanRemoveObs(x, y))
        {
            yield break;
        }

        AddRemoveObs(x, y);

        string code = mapInfo[x, y].ele.eleInfo.code;

        int state = mapInfo[x, y].ele.maskState;

        switch (code)
        {
            case "121":
                AddIntegeral(CSVDataInfo.RemoveScores[0].mask, mapInfo[x, y].pos);

                taskInfo.demonInfo.RemoveMask(mapInfo[x, y].ele);

                taskInfo.SubmitTask(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == "121"));

                SelfInfo sifo = mapInfo[x, y].ele;

                mapInfo[x, y].ele = null;

                ResourceManager.Instance.DespawnEle(sifo.tran);

                ResourceManager.Instance.GetEffect("eff_dead", null, mapInfo[x, y].pos + Vector3.back);

                yield return new WaitForSeconds(obsWaitFillTime * 3);

                fillEleList.Add(new MapIndex(x, y));

                StartCoroutine(StartFillEle());
                break;
        }
    }

    //移除snow
    IEnumerator RemoveWarp(int x, int y, bool isRound = false)
    {
        if (mapInfo[x, y].ele == null || mapInfo[x, y].ele.eleInfo.eleType != "warp")
        {
            yield break;
        }

        string code = mapInfo[x, y].ele.eleInfo.code;

        AddIntegeral(CSVDataInfo.RemoveScores[0].snow, mapInfo[x, y].pos);

        mapInfo[x, y].ele.Died();

        InstantiateEffect("eff-xuehua", null, mapInfo[x, y].pos + Vector3.back);


        if (code == "50")
        {
            taskInfo.warpInfo.RemoveWarp();
        }
        else
        {
            taskInfo.warpInfo2.RemoveWarp();
        }

        //延迟下落
        if (isRound)
        {
            yield return new WaitForSeconds(obsWaitFillTime);

            fillEleList.Add(new MapIndex(x, y));

            StartCoroutine(StartFillEle());
        }
    }

    //移除一个邻居障碍
    IEnumerator RemoveRoundObstacle(int x, int y)
    {
        List<MapIndex> needfillList = new List<MapIndex>();

        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                if (Mathf.Abs(i) == Mathf.Abs(j))
                {
                    continue;
                }

                int _m = x + i;
                int _n = y + j;

                //如果存在障碍，那么就从障碍中移除一个
                if (JudgeIsWithInRange(_m, _n))
                {
                    //护栏去掉，其他移除
                    if (mapInfo[_m, _n].fence != null)
                    {
                        continue;
                    }
                    else if (mapInfo[_m, _n].isObstacle)
                    {
                        RemoveUpObs(_m, _n, false, 1, true);
                    }
                    else if (mapInfo[_m, _n].ele != null)
                    {
                        RemoveEleObs(_m, _n, true);

                        // This only catches elements cleared synchronously. Coroutines that clear
                        // ele after a yield do their own refills.
                        if (mapInfo[_m, _n].ele == null)
                        {
                            needfillList.Add(new MapIndex(_m, _n));
                        }
                    }
                }

            }
        }

        yield return new WaitForSeconds(waitFillOnRemoveSpe);

        fillEleList.AddRange(needfillList);

        StartCoroutine(StartFillEle());
    }

    static Transform InstantiateEffect(string effName, Transform parent, Vector3 pos)
    {
        return ResourceManager.Instance.GetEffect(effName, parent, pos);
    }

    /// <summary>
    /// Starts the fill ele.
    /// </summary>
    IEnumerator StartFillEle()
    {
        if (isFilling || isRefreshingAll)
        {
            yield break;
        }

        if (fillEleList.Count == 0)
        {
            yield break;
        }
        //先删除被移除队列中的y,否则可能会出现有些位置还没下落，有些销毁了，又进行填充了
        for (int i = 0; i < fillEleList.Count; i++)
        {
            if (removeQueueV.Contains(fillEleList[i].x))
            {
                fillEleList.RemoveAt(i);
                i--;
            }
        }

        if (fillEleList.Count == 0)
        {
            yield break;
        }

        StopPromptTimer();

        isFilling = true;

        var mi = fillEleList[0];

        fillEleList.Remove(mi);



        // Every other entry for the same column is discarded, because FillEleM sweeps the whole
        // column from row 0 anyway.
        for (int i = 0; i < fillEleList.Count; i++)
        {
            if (fillEleList[i].x == mi.x)
            {
                fillEleList.RemoveAt(i);
                i--;
            }
        }

        StartCoroutine(FillEleM(mi.x));
    }

    /// <summary>
    /// Starts a FillEle for each row from n_ upward. The sweep stops early if the column goes back
    /// into the remove queue or the break list.
    /// </summary>
    IEnumerator FillEleM(int m, int n_ = 0)
    {
        for (int n = n_; n < N; n++)
        {
            if (removeQueueV.Contains(m))
            {
                yield break;
            }

            if (breakList.Contains(m))
            {
                yield break;
            }
     
            StartCoroutine(FillEle(m, n));
        }
    }
}
