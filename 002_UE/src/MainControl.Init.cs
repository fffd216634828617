/*
 * Builds the playing board for the current level as a coroutine. It reads the level size from CSV,
 * lays out a grid of cell positions centred on centerPos, and parses each cell's code string into
 * elements, obstacles and registrations on taskInfo's sub-systems. Every cell that is not empty
 * and has no element yet gets a random element. It then places the runa, boss, prism and portal
 * visuals from what was registered, rerolls only the randomly filled cells, and draws the board
 * border lines. Last, it hands control to the task-tips UI callback, which re-enables touch. Frame
 * yields between stages spread the work out, and the stage order matters because the later stages
 * read data the parsing stage registered.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class MainControl : MonoBehaviour
{
    #region 加载完成
    IEnumerator Init()
    {
        // Waits one frame before any setup, so board building starts after the frame in which the
        // coroutine was started.
        yield return null;
        EasyTouch.SetlongTapTime(0.5f);
        EasyTouch.instance.StationnaryTolerance = 40f;
        // Touch input stays disabled for the whole build and is switched back on only inside the
        // final UI callback further down.
        if (EasyTouch.GetEnabled())
        {
            CommonTools.SetEasyTouchEnable(false);
        }

        BornPointInfo.Init();
        ScoreText.Init();
        // Uses the first RoleControl found in the scene; its Init return value is what gets stored
        // in roleC.
        roleC = GameObject.FindObjectOfType<RoleControl>().Init();
        string curLevelStr = GameManager.Instance.CurLevelStr;
        // The current level must have a row whose x equals curLevelStr; otherwise lvlInfo is null
        // and reading SW below throws.
        lvlInfo = CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == curLevelStr);
        taskInfo = GameManager.Instance.taskInfo;
        // M is the column count (first index, x) and N is the row count (second index, y)
        // throughout this method.
        M = lvlInfo.SW; //地图大小
        N = lvlInfo.SH;
        Debug.Log("M = " + M + " , N = " + N);
        mapInfo = new MapInfo[M, N];
        // Centres the grid on centerPos: with M = 3 and interval_x = 1, the first x is centerPos.x
        // - 1.5 + 0.5 = centerPos.x - 1, so the columns sit at -1, 0 and +1. Rows are placed the
        // same way using N and interval_y.
        Vector3 start_pos = new Vector3(centerPos.x - 0.5f * interval_x * M + 0.5f * interval_x, centerPos.y - 0.5f * interval_y * N + 0.5f * interval_y, centerPos.z);
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                mapInfo[i, j] = new MapInfo();
                mapInfo[i, j].pos = start_pos + new Vector3(i * interval_x, j * interval_y, 0);
            }
        }
        yield return null;
        #region MapInfo
        // Map strings and CSVDataInfo.MapMode are matched by index t, so row t of the level's map
        // data belongs to cell (MapMode[t].posx, MapMode[t].posy); rows whose coordinates fall
        // outside M×N are skipped.
        List<string> contents = CSVDataInfo.GetMapInfo(curLevelStr);
        int len = contents.Count; //mapInfo
        for (int t = 0; t < len; t++)
        {
            int x = CSVDataInfo.MapMode[t].posx;
            int y = CSVDataInfo.MapMode[t].posy;
            if (x >= M || y >= N)
                continue;
            // A cell string can hold several codes separated by '|', each handled in turn, so a
            // later code in the same cell can overwrite an ele set by an earlier one.
            string[] codes = contents[t].Split('|');
            mapInfo[x, y].codes = contents[t];
            foreach (string str in codes)
            {
                if (str == string.Empty)
                    continue;
                // For a token with '_', the part before the first '_' selects the element, and the
                // whole token is passed to SetBoxInfo.
                if (str.Contains("_"))
                {
                    string[] strs = str.Split('_');
                    ElementInfo eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == strs[0]);
                    mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos).SetBoxInfo(strs[0], str);
                }
                else
                {
                    ElementInfo eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == str);
                    int code = 0;
                    // A token that is not an integer is logged and leaves code at 0; it then
                    // reaches the string switch below, where only an exact text match acts.
                    try
                    {
                        code = int.Parse(str);
                    }
                    catch (System.Exception e)
                    {
                        Debug.Log(e.Message + " , " + str);
                    }

                    // Codes 1 through 37 become plain elements, with SetSpecialLogo called with
                    // false.
                    if (code >= 1 && code <= 37)
                    {
                        mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                        SetSpecialLogo(mapInfo[x, y].ele, false);
                    }
                    else
                    {
                        // Matching is on the raw text, not the parsed number, so a token such as
                        // "099" matches no case even though it parses to 99.
                        switch (str)
                        {
                            case "99"://不下落
                                mapInfo[x, y].isProduce = true;
                                break;
                            // The element is created and then hidden, and the cell is marked
                            // inactive; the later background pass skips cells whose element code
                            // is "-1".
                            case "-1":
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                                mapInfo[x, y].isActive = false;
                                mapInfo[x, y].ele.gameObject.SetActive(false);
                                break;
                            case "38":
                                // isEmpty keeps the random-fill pass from putting an element here.
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "39":
                                // The fudge layers sit one unit further along z than the cell,
                                // with level 1, 2 or 3 taken from the code.
                                mapInfo[x, y].fudge = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward, 1, false, true, false);
                                break;
                            case "40":
                                mapInfo[x, y].fudge = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward, 2, false, true, false);
                                break;
                            case "41":
                                mapInfo[x, y].fudge = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward, 3, false, true, false);
                                break;
                            case "48":
                                // Fences are offset along z opposite to fudge, at pos +
                                // Vector3.back.
                                mapInfo[x, y].fence = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back, 1);
                                break;
                            case "49":
                                mapInfo[x, y].fence = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back, 2);
                                break;
                            case "42":
                                // Baffle, cristal and fog cells are marked isEmpty, so random fill
                                // leaves them without an element.
                                mapInfo[x, y].baffle = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 1);
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "43":
                                mapInfo[x, y].baffle = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 2);
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "44":
                                mapInfo[x, y].baffle = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 3);
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "45":
                                mapInfo[x, y].cristal = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 1).SetBG();
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "46":
                                mapInfo[x, y].cristal = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 2).SetBG();
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "47":
                                mapInfo[x, y].cristal = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 3).SetBG();
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "50":
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                                // Each such cell adds one more count to its warp info; code "110"
                                // feeds warpInfo2 instead.
                                taskInfo.warpInfo.AddWarp();
                                break;
                            case "110":
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                                taskInfo.warpInfo2.AddWarp();
                                break;
                            case "51":
                            case "52":
                            case "53":
                                // The element is removed from the drop info before it is placed on
                                // the board.
                                taskInfo.dropInfo.RemoveEleInfo(eleInfo);
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                                break;
                            case "78":
                                // When the level's key has already been collected, no element is
                                // set here, and because the cell is not empty the random-fill pass
                                // later gives it a random element.
                                if(!ActiveLevelTools.IsTheLevelHadGotTheKey(GameManager.Instance.CurLevelStr))
                                    mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos).SetKeyInfo();
                                break;
                            case "0":
                                mapInfo[x, y].isJumped = true;
                                break;
                            case "59":                          //掉落1
                                mapInfo[x, y].isDropEnter = true;        //假格子
                                // Besides flagging the cell, a drop point is placed 0.85 of a row
                                // below the cell and 0.1 along z.
                                SetDropPoint(mapInfo[x, y].pos + Vector3.down * interval_y * 0.85f + Vector3.forward * 0.1f);
                                break;
                            case "66":  //礼包
                            case "67": 
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos);
                                break;
                            case "57":
                            case "58":
                            case "120":
                                // Boss codes only record their coordinates; no element is placed,
                                // so unless another code in the cell sets one, the cell is
                                // randomly filled later.
                                taskInfo.bossInfo.AddBossCode(str, x, y);
                                break;
                            case "62":           //黑雾
                                mapInfo[x, y].blackFog = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos, 1);
                                taskInfo.fogInfo.AddFog(x, y);
                                taskInfo.fogInfo.isActive = true;
                                mapInfo[x, y].isEmpty = true;
                                break;
                            case "63":           //吸血僵尸【示意】
                                // These elements are drawn 1.1 units back on z. The number passed
                                // to SetXiaoGuai differs by code, with "63" and "102" both passing
                                // 2, and each element is registered with maskInfo.
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back * 1.1f).SetXiaoGuai(2);
                                taskInfo.maskInfo.AddMask(mapInfo[x, y].ele);
                                taskInfo.maskInfo.isActive = true;
                                break;
                            case "64":           //宝宝投手【示意】
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back * 1.1f).SetXiaoGuai(3);
                                taskInfo.maskInfo.AddMask(mapInfo[x, y].ele);
                                taskInfo.maskInfo.isActive = true;
                                break;
                            case "101":         //复制怪
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back * 1.1f).SetXiaoGuai(4);
                                taskInfo.maskInfo.AddMask(mapInfo[x, y].ele);
                                taskInfo.maskInfo.isActive = true;
                                break;
                            case "102":         //无敌
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back * 1.1f).SetXiaoGuai(2);
                                taskInfo.maskInfo.AddMask(mapInfo[x, y].ele);
                                taskInfo.maskInfo.isActive = true;
                                break;
                            case "103":         //合成X
                                mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos + Vector3.back * 1.1f).SetXiaoGuai(5);
                                taskInfo.maskInfo.AddMask(mapInfo[x, y].ele);
                                taskInfo.maskInfo.isActive = true;
                                break;
                            case "79":        //棱茔
                                // Only the coordinates are recorded; the prism object itself is
                                // placed after parsing from the first recorded code.
                                taskInfo.prismInfo.AddCode(x, y);
                                break;
                        }
                    }
                    // Runs after the switch for every numeric path; codes 80 through 84 appear
                    // neither in the 1–37 range nor in the switch, so this branch alone handles
                    // them.
                    if(code >= 80 && code <= 84)
                    {
                        mapInfo[x, y].ele = SetElementInfo(eleInfo, x, y, mapInfo[x, y].pos).SetPowerCrystalInfo();
                        // Power-crystal cells are flagged as obstacles, and their info is
                        // collected on prismInfo.
                        mapInfo[x, y].isObstacle = true;
                        taskInfo.prismInfo.powerCrysInfos.Add(mapInfo[x, y].ele.powerCrystalInfo);
                    }
                    else
                    {
                        // Single-character tokens end here, and continue moves to the next token
                        // of the same cell.
                        if (str.Length < 2)
                            continue;
                        // Only the first two characters are compared, so longer tokens such as a
                        // "54" prefix plus extra digits still match, and the full token goes to
                        // the registration call.
                        string code_when2 = str.Substring(0, 2);
                        switch (code_when2)
                        {
                            case "54":      //藤蔓
                            case "55":
                            case "56":
                                mapInfo[x, y].isRuna = true;
                                taskInfo.runaInfo.AddRunaCode(str, x, y);
                                break;
                            case "68":          //传送门入
                                mapInfo[x, y].isEnter = true;
                                taskInfo.transmitInfo.AddEnterOutInfo(str, x, y);
                                break;
                            case "69":          //出
                                mapInfo[x, y].isOut = true;
                                taskInfo.transmitInfo.AddEnterOutInfo(str, x, y);
                                break;
                        }
                    }
                }
            }
        }
        yield return null;
        //========================================================================================
        //初始化棋盘-洗牌
        List<MapIndex> list_indexs = new List<MapIndex>();                  //保存随机的Code
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                if (!mapInfo[i, j].isEmpty)
                {
                    if (mapInfo[i, j].ele == null)//防止对象的抢占
                    {
                        // Filled only when no code already placed an element, so a preset element
                        // is never overwritten.
                        mapInfo[i, j].ele = SetElementInfo(RandomEleInfoStart(i, j), i, j, mapInfo[i, j].pos);
                        list_indexs.Add(new MapIndex(i, j));
                    }
                }
                // Hidden "-1" cells get no background tile; every other cell does, even empty
                // ones.
                if(mapInfo[i,j].ele != null && mapInfo[i,j].ele.eleInfo.code == "-1")
                    continue;
                // Checkerboard by parity: (0,0) and (1,1) get grid1, while (1,0) and (0,1) get
                // grid2. The tile sits 5 units along z.
                GameObject go_bg = ResourceManager.Instance.GetSmallBg((i + j) % 2 == 0 ? "puzzle_grid1" : "puzzle_grid2");
                go_bg.transform.position = mapInfo[i, j].pos + Vector3.forward * 5;
            }
        }
        yield return null;
        #region runa
        // Must run after parsing, because it works on the codes registered through AddRunaCode;
        // runaDic then groups them, with the first MapIndex of each group used as the anchor.
        taskInfo.runaInfo.Init();
        taskInfo.runaInfo.OnRunaRemoved.AddListener(OnRemoveRuna);
        foreach (var runa in taskInfo.runaInfo.runaDic)
        {
            int x = runa.Value[0].mi.x;
            int y = runa.Value[0].mi.y;
            // The element is looked up by the first two characters of the group key, the same
            // prefix matched during parsing.
            ElementInfo eleInfo = CSVDataInfo.EleInfo.FirstOrDefault(it => it.code == runa.Key.Substring(0, 2));
            Vector3 scale_v = Vector3.one;
            // The group size picks the piece: 1 cell, 2 cells, or 6 cells, with levels 1, 2 and 3.
            // Scales are multiples of 0.68: 2 × 0.68 = 1.36 and 3 × 0.68 = 2.04.
            switch (runa.Value.Count)
            {
                case 1: //小 0.68 1,0.1
                    mapInfo[x, y].luna = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward * 2, 1, false, true, false);
                    scale_v = new Vector3(0.68f, 0.68f, 0.1f);
                    break;
                case 2: //中 
                    mapInfo[x, y].luna = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward * 2, 2, false, true, false);   //中间
                    // A horizontal pair is rotated -90° and shifted half a column right to sit
                    // between its two cells. A vertical pair is shifted half a row up instead.
                    if (!runa.Value[0].isV)
                    {
                        mapInfo[x, y].luna.transform.eulerAngles = new Vector3(0, 0, -90);
                        mapInfo[x, y].luna.transform.position = mapInfo[x, y].pos + Vector3.forward * 2 + new Vector3(interval_x * 0.5f, 0, 0);
                    }
                    else
                    {
                        mapInfo[x, y].luna.transform.position = mapInfo[x, y].pos + Vector3.forward * 2 + new Vector3(0, interval_y * 0.5f, 0);
                    }
                    scale_v = new Vector3(0.68f, 1.36f, 0.1f);  //0.66 * 2
                    break;
                case 6: //大
                    mapInfo[x, y].luna = SetObstacleType(eleInfo, x, y, mapInfo[x, y].pos + Vector3.forward * 2, 3, false, true, false);
                    if (!runa.Value[0].isV)
                    {
                        mapInfo[x, y].luna.transform.eulerAngles = new Vector3(0, 0, -90);
                        // A horizontal group of 6 is shifted one column right and half a row up,
                        // which puts it at the centre of a 3-wide by 2-tall block from the anchor.
                        // The vertical case uses the same offsets with x and y swapped.
                        mapInfo[x, y].luna.transform.position = mapInfo[x, y].pos + Vector3.forward * 2 + new Vector3(interval_x * 1f, interval_y * 0.5f, 0);
                    }
                    else
                    {
                        mapInfo[x, y].luna.transform.position = mapInfo[x, y].pos + Vector3.forward * 2 + new Vector3(interval_x * 0.5f, interval_y * 1, 0);
                    }
                    scale_v = new Vector3(1.36f, 2.04f, 0.1f);
                    break;
            }
            mapInfo[x, y].luna.transform.localScale = scale_v;
        }
        #endregion
        yield return null;
        taskInfo.bossInfo.OnActionEvent.AddListener(OnBossAction);
        // Only the first boss entry is used, because of the break, and the boss is placed half a
        // cell right and half a cell up from that entry's first cell.
        foreach (var runa in taskInfo.bossInfo.bossDic)
        {
            MapIndex mi = runa.Value[0];
            int x = mi.x;
            int y = mi.y;
            taskInfo.bossInfo.SetBoss(mapInfo[x, y].pos + Vector3.forward * 0.5f + new Vector3(interval_x * 0.5f, interval_y * 0.5f, -1)); //特殊
            break;
        }
        yield return null;
        taskInfo.fogInfo.OnFogAction.AddListener(OnFogAction);
        taskInfo.maskInfo.OnMaskAction.AddListener(OnMaskAction);
        // Masks that sit on baffle cells are raised by xiaoGuaiY above the usual offset of 1.1
        // back.
        for (int i = 0; i < taskInfo.maskInfo.allMasks.Count; i++)
        {
            int x = taskInfo.maskInfo.allMasks[i].x;
            int y = taskInfo.maskInfo.allMasks[i].y;
            if (mapInfo[x, y].baffle != null)
            {
                taskInfo.maskInfo.allMasks[i].tran.position = mapInfo[x, y].pos + Vector3.back * 1.1f + Vector3.up * xiaoGuaiY;
            }
        }
        taskInfo.demonInfo.OnDemonAction.AddListener(OnDemonActio);
        yield return null;
        if (taskInfo.prismInfo.allCodes.Count != 0)
        {
            // Placed from the first recorded prism code, with the same offset as the boss.
            taskInfo.prismInfo.SetPrism(mapInfo[taskInfo.prismInfo.allCodes[0].x, taskInfo.prismInfo.allCodes[0].y].pos + Vector3.forward * 0.5f + new Vector3(interval_x * 0.5f, interval_y * 0.5f, -1));
        }
        yield return null;
        // Pairs the registered entry and exit cells. The Key cell gets the "chu" effect 0.2 above
        // centre, and the Value cell gets the "ru" effect 0.2 below.
        taskInfo.transmitInfo.Init();
        foreach (var item in taskInfo.transmitInfo.transmitDic)
        {
            Transform tran_chu = ResourceManager.Instance.GetEffect("eff-cuansongmen_chu");
            tran_chu.position = mapInfo[item.Key.x, item.Key.y].pos + Vector3.back * 0.1f + Vector3.up * 0.2f;
            Transform tran_ru = ResourceManager.Instance.GetEffect("eff-cuansongmen_ru");
            tran_ru.position = mapInfo[item.Value.x, item.Value.y].pos + Vector3.back * 0.1f - Vector3.up * 0.2f;
        }
        yield return null;
        #endregion

        #region Can Fill
        //等待初始化结束再检测能否构成特殊元素：false则局部重随,是否可以消除，否:重绘整体
        if (!IsEmptyCanToFill())
        {
            // This branch runs only when IsEmptyCanToFill returns false. Each pass despawns and
            // replaces every randomly filled cell until IsHaveCanCombineEle succeeds, for at most
            // 100 passes; after that the build carries on either way.
            int rerollCount = 0;
            while (!IsHaveCanCombineEle() && rerollCount < 100)
            {
                rerollCount++;
                Debug.Log("can not combine , to refresh  start ....... !");
                for (int i = 0; i < list_indexs.Count; i++)   //可更改元素格
                {
                    int x = list_indexs[i].x;
                    int y = list_indexs[i].y;
                    //销毁
                    ResourceManager.Instance.DespawnEle(mapInfo[x, y].ele.tran);

                    mapInfo[x, y].ele = SetElementInfo(RandomEleInfoStart(x, y), x, y, mapInfo[x, y].pos);
                }
            }
        }
        yield return null;
        #endregion

        //防止死循环
        int k = 0;
        for (int i = 0; i < list_indexs.Count; i++)   //可更改元素格
        {
            int x = list_indexs[i].x;
            int y = list_indexs[i].y;
            //0.判断多重特殊元素，重新随机
            k = 0;
            // Rerolls one random cell while it could form a special element. Since k is checked
            // before the increment, the loop runs at most 11 times: k goes from 0 to 11, and 11 <=
            // 10 ends it. k is reset for every cell.
            while (IsCanFormSpec(x, y) && k <= 10)
            {
                k++;
                ResourceManager.Instance.DespawnEle(mapInfo[x, y].ele.tran);
                mapInfo[x, y].ele = SetElementInfo(RandomEleInfoStart(x, y), x, y, mapInfo[x, y].pos);
            }

            // A frame yield happens only for cells that used up most of their rerolls.
            if (k >= 10)
            {
                yield return null;
            }
        }

        #region TipsInit

        yield return null;//检查完后
        taskInfo.OnLimitState.AddListener(OnLimitState);
        // Two swap effects are fetched and hidden right away.
        jiaohuanEff[0] = ResourceManager.Instance.GetEffect("eff-jiaohuan").gameObject;
        jiaohuanEff[1] = ResourceManager.Instance.GetEffect("eff-jiaohuan").gameObject;
        for (int i = 0; i < jiaohuanEff.Length; i++)
        {
            jiaohuanEff[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.02f);

        // offest is the line distance from a cell at the outer board edge, and interval is the
        // distance used on a none cell's side next to a playable neighbour.
        float offest = 0.38f;
        float interval = 0.32f;
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                Vector3 v_ro = new Vector3(-1, 0, 0);
                Vector3 v_pos = Vector3.zero;
                // On a none cell, a line is drawn on each side that touches a cell that is not
                // none. On any other cell, lines are drawn only on the sides at the board's outer
                // edge. Rotation ±90 gives vertical lines, and 0 gives horizontal ones.
                if (JudgeIsNone(i, j))
                {
                    if (i - 1 >= 0 && !JudgeIsNone(i - 1, j))
                    {
                        v_ro = new Vector3(0, 0, 90);
                        v_pos = mapInfo[i, j].pos + new Vector3(-interval, 0, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (i + 1 < M && !JudgeIsNone(i + 1, j))
                    {
                        v_ro = new Vector3(0, 0, -90);
                        v_pos = mapInfo[i, j].pos + new Vector3(interval, 0, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (j - 1 >= 0 && !JudgeIsNone(i, j - 1))
                    {
                        v_ro = new Vector3(0, 0, 0);
                        v_pos = mapInfo[i, j].pos + new Vector3(0, -interval, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (j + 1 < N && !JudgeIsNone(i, j + 1))
                    {
                        v_ro = new Vector3(0, 0, 0);
                        v_pos = mapInfo[i, j].pos + new Vector3(0, interval, 0);
                        SetLine(v_ro, v_pos);
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        v_ro = new Vector3(0, 0, 90);
                        v_pos = mapInfo[i, j].pos + new Vector3(-offest, 0, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (i == M - 1)
                    {
                        v_ro = new Vector3(0, 0, -90);
                        v_pos = mapInfo[i, j].pos + new Vector3(offest, 0, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (j == 0)
                    {
                        v_ro = new Vector3(0, 0, 0);
                        v_pos = mapInfo[i, j].pos + new Vector3(0, -offest, 0);
                        SetLine(v_ro, v_pos);
                    }
                    if (j == N - 1)
                    {
                        v_ro = new Vector3(0, 0, 0);
                        v_pos = mapInfo[i, j].pos + new Vector3(0, offest, 0);
                        SetLine(v_ro, v_pos);
                    }
                }
            }
        }
        yield return null;
        #endregion

        #region Tools
        // Callbacks run in order: tips shown, then RealizateTools. After that, either the guided
        // lead starts or StartPromptTimer is scheduled after time_checkAll seconds; then touch is
        // re-enabled and IsEmptyToFill runs.
        GameUiManager.Instance.ShowTheTaskTipsGameObject(delegate
        {
            RealizateTools(delegate
            {
                if(LeaderPlayer.instance.isLeading)
                {
                    LeaderPlayer.instance.Lead(true);
                }
                else
                {
                    Invoke("StartPromptTimer", time_checkAll);
                }
                if (!CommonTools.GetEasyTouchEnable())
                {
                    CommonTools.SetEasyTouchEnable(true);
                }
                IsEmptyToFill();
            });
        });
        #endregion

        PropsManager.instance.OnClickPropsEvent.AddListener(OnClickProps);

        //开始游戏
        if (LoadingObjsManager.Instance != null)
        {
            LoadingObjsManager.Instance.SetLoadingState(false);
        }
        // The boss music is chosen only when the boss info is active for this level.
        SoundControl.Instance.PlayLvlMusic(taskInfo.bossInfo.basicInfo.isActive ? SoundInfo.lvlBossBGM : SoundInfo.lvlBGM);
        isStartGaming = true; //开始计算Tip提示
        // Takes the x component of CurLVL_V2, truncated to an int.
        lvl_forward = (int)GameManager.Instance.CurLVL_V2.x;
    }
    #endregion
}
