/*
 * Drives one board tile: it holds the tile's grid coordinates, element data and state flags, and
 * animates the tile falling along a chain of waypoints. Init caches the renderer and animator,
 * keeps the component disabled and adds a SelfDrag whose drag check, tap and long tap are
 * forwarded through IsCanDrag, onTapEvent and onLongTap. SetPath builds the waypoint list and one
 * flag per segment, then enables the component. Update moves the transform with constant
 * acceleration, capped at a top speed, until OnCompleteMoving raises onCompleteMove and disables
 * it again. Died raises onDiedEvent once, strips the tile's components and returns the transform
 * to the ResourceManager pool. Setters that return this configure variants such as drops, boxes,
 * keys and attached creature prefabs.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SelfInfo : UnityEngine.MonoBehaviour
{
    #region 属性
    public int x;
    public int y;
    public UnityEngine.Renderer spr;
    /// <summary>
    /// 动画
    /// </summary>
    private UnityEngine.Animator ar;
    public UnityEngine.Transform tran;
    public UnityEngine.GameObject go;
    public TraverseDir traDir;
    private SelfDrag draginfo;
    /// <summary>
    /// Consulted by IsCanDrag on every drag attempt; while it is null every drag is refused.
    /// </summary>
    public Func<SelfInfo, DragDir, bool> dragEvent;
    public ElementInfo eleInfo;

    /// <summary>
    /// 静态的运动速度
    /// </summary>
    private static float _speed = 1;
    /// <summary>
    /// 重力加速度
    /// </summary>
    private static float g = 20f;

    /// <summary>
    /// 物体的位置
    /// </summary>
    public UnityEngine.Vector3 Pos
    {
        get { return tran.position; }
    }
    /// <summary>
    /// 是否正在运动
    /// </summary>
    private bool isMoving;
    /// <summary>
    /// 是否结束运动
    /// </summary>
    public bool IsEndMoving
    {
        get
        {
            return !isMoving;
        }
    }
    /// <summary>
    /// 是否受到摄像机的影响
    /// </summary>
    private bool isCheckView = true;
    /// <summary>
    /// 用于隐藏血球
    /// </summary>
    public bool isDied;
    /// <summary>
    /// 物体出去的时候的范围
    /// </summary>
    private float maxHeight = 2;
    /// <summary>
    /// 元素是否可见的
    /// </summary>
    private bool IsEnable
    {
        get
        {
            // Hidden above maxHeight. On the first frame of a flagged (teleport) segment, Update
            // sets maxHeight to the target waypoint's y, so the tile stays hidden while it is
            // above that point.
            return tran.position.y <= maxHeight;
        }
    }
    /// <summary>
    /// 0为正常，1为出去，2为偶尔出去，3为圈圈消除出去
    /// </summary>
    public int removeType;
    /// <summary>
    /// 路径管理
    /// </summary>
    private List<UnityEngine.Vector3> path = new List<UnityEngine.Vector3>();
    /// <summary>
    /// 等待要移除
    /// </summary>
    public bool isWatiRemove;
    /// <summary>
    /// 取得路径中的最后一个点的位置
    /// </summary>
    public UnityEngine.Vector3 LastPoint
    {
        get
        {
            // Where the tile will end up: the last queued waypoint, or the current position once
            // the path has been cleared.
            return path.Count == 0 ? Pos : path[path.Count - 1];
        }
    }
    /// <summary>
    /// 时间插值管理，用于判断是否要消除
    /// </summary>
    private List<float> lerpTimes = new List<float>();
    /// <summary>
    /// 弹出体
    /// </summary>
    public UnityEngine.Transform poppingEff;
    /// <summary>
    /// 当前的元素是否可以被移除
    /// </summary>
    public bool IsCanRemoved
    {
        get
        {
            // A tile carrying power-crystal data, or one currently shrunk by OnMaskCHAction,
            // cannot be removed.
            return (powerCrystalInfo == null) && !isChangedColor;
        }
    }

    /// <summary>
    /// 是否要生成
    /// </summary>
    public bool isStartMove = true;

    /// <summary>
    /// 元素是否被等着被移除[圈圈消除方式]
    /// </summary>
    public bool isWaitRemoveHV;
    /// <summary>
    /// 是否可以被选择
    /// </summary>
    public bool IsCanCombe
    {
        get
        {
            // Also requires removeType 0 and no pending removal; IsCanCombe2 below drops those two
            // checks.
            return IsEndMoving && !isWillCombe && !isWatiRemove && removeType == 0 && !isWaitRemoveHV;
        }
    }
    /// <summary>
    /// 是否可以被选择
    /// </summary>
    public bool IsCanCombe2
    {
        get
        {
            return IsEndMoving && !isWillCombe && !isWaitRemoveHV;
        }
    }
    /// <summary>
    /// 多接送的状态  0.是；1.上；2.中；3.下
    /// </summary>
    public int maskState;
    public int maskYunStep;
    public int maskMoveCount;

    /// <summary>
    /// 方块是否 为出生点等待滑动
    /// </summary>
    public bool isTaped;

    /// <summary>
    /// 是否显示
    /// </summary>
    private bool isShowed = true;
    public bool IsViewed
    {
        get
        {
            // False from SetProduceInfo until Update first finds the moving tile within maxHeight
            // and raises OnShowEvent.
            return isShowed;
        }
    }

    /// <summary>
    /// 龙息的头
    /// </summary>
    public PowerCrystalInfo powerCrystalInfo;
    /// <summary>
    /// 传送带 2
    /// </summary>
    public bool IsWarp2
    {
        get
        {
            return eleInfo.code == "110";
        }
    }
    /// <summary>
    /// 碎片 蝶 木桩  龙息头  传送门  时间计    水晶
    /// </summary>
    public bool IsNotCombeEle
    {
        get
        {
            // Also true for a tile that has not been allowed to start moving or whose GameObject
            // is inactive.
            return eleInfo.eleType == "mask" ||
                eleInfo.eleType == "drop" ||
                eleInfo.eleType == "warp" ||
                eleInfo.eleType == "p" ||
                eleInfo.eleType == "skillp" ||
                eleInfo.eleType == "powerCrystal" ||
                eleInfo.eleType == "demon" || !isStartMove || !gameObject.activeSelf;
        }
    }

    /// <summary>
    /// 运动的时间
    /// </summary>
    public float runTime = 0;
    /// <summary>
    /// 移动的距离
    /// </summary>
    private float disMoved = 0;
    /// <summary>
    /// 是否会被选择
    /// </summary>
    public bool isWillCombe = false;
    /// <summary>
    /// 是否已经换过色了
    /// </summary>
    public bool isChangedColor = false;
    /// <summary>
    /// 是否立刻显示的
    /// </summary>
    public bool isShowJustNow = false;
    /// <summary>
    /// 掉落的盒子信息
    /// </summary>
    public string boxInfo;
    /// <summary>
    /// 是否是topZB的对象
    /// </summary>
    public bool isZBMiss;
    public bool isDiedZB;
    #endregion

    #region 方法

    #region ***645_sky
    /// <summary>
    /// 气泡出现了
    /// </summary>
    public UE.UnityEvent<SelfInfo> OnShowEvent = new UE.UnityEvent<SelfInfo>();
    #endregion
    private void Update()
    {
        // Died sets this before the component is destroyed, so no movement runs for a dead tile in
        // the meantime.
        if (isDied) return;
        // Only runs while a path is active; isSetPath is true only inside SetPath, and isStartMove
        // is cleared by SetProduceInfo.
        if (isMoving && !isSetPath && isStartMove)
        {
            //第一次运动我们换成正常的
            if (lerpTimes[0] == 0)
            {
                if (isCheckView) spr.enabled = false;
                // Flag 0 on the current segment marks a teleport: hide the tile and only reveal it
                // at or below the target's height.
                maxHeight = path[1].y;
            }
            else
            {
                if (isCheckView) spr.enabled = IsEnable;
            }
            //运动的阶段逐渐的显示
            if (!isShowed && IsEnable)
            {
                isShowed = true;
                OnShowEvent.Invoke(this);
            }
           
            //匀变速直线运动 v=vo+at s=vo*t+1/2*at*t s=1/2*at*t/
            runTime += UnityEngine.Time.deltaTime * _speed;
            //s = 1/2* a * t *t;
            float s = 1f / 2 * g * runTime * runTime;
            //最大速度的时间
            float vt = g * runTime;
            // With g = 20 and vmax = 10 the cap is reached at runTime 0.5, when s0 = 0.5 × 20 ×
            // 0.25 = 2.5. After that the distance grows linearly by 10 per second.
            if (!isVmax && vt >= vmax)
            {
                isVmax = true;
                s0 = s;
                t0 = runTime;
            }
            if (isVmax)
            {
                // disMoved is the summed length of the segments already finished, so s becomes the
                // distance from path[0] along the current segment.
                s = s0 + vmax * (runTime - t0) - disMoved;
            }
            else
            {
                s -= disMoved;
            }
            UnityEngine.Vector3 tmpVec = UnityEngine.Vector3.Normalize(path[1] - path[0]);
            float x = path[0].x + tmpVec.x * s;
            float y = path[0].y + tmpVec.y * s;
            float dis = UnityEngine.Vector2.Distance(path[0], path[1]);
            UnityEngine.Vector3 nextPos = new UnityEngine.Vector3(x, y, Pos.z);
            float dis1 = UnityEngine.Vector2.Distance(nextPos, path[0]);
            // Snap to the waypoint once the segment length is reached or passed, or when the
            // segment has zero length, so the tile never runs past it.
            if (dis1 >= dis || ((tmpVec.x == 0) && (tmpVec.y == 0)))
            {
                nextPos = path[1];
            }
            // Teleport: place the tile 0.8 above the target and restart acceleration from rest.
            // Setting the flag to 1 makes this happen only once for the segment.
            if (lerpTimes[0] == 0)
            {
                lerpTimes[0] = 1;
                path[0] = path[1] + UnityEngine.Vector3.up * 0.8f;
                dis = 0;
                disMoved = 0;
                runTime = 0;
                nextPos = path[0];
                isVmax = false;
            }
            tran.position = nextPos;
            // Exact comparison works because the snap above assigns path[1] itself.
            if (nextPos == path[1])
            {
                if (path.Count == 2)
                {
                    disMoved = 0;
                    runTime = 0;
                    path.Clear();
                    // On the last segment, reset the motion state and finish. The path is cleared
                    // first, so LastPoint falls back to the current position.
                    OnCompleteMoving();
                }
                else
                {
                    // Only the segment length is subtracted and runTime keeps running, so any
                    // overshoot past the waypoint carries into the next segment. The reached point
                    // becomes the new path[0].
                    disMoved += dis;
                    path.RemoveAt(0);
                    lerpTimes.RemoveAt(0);
                }
            }
        }
    }

    /// <summary>
    /// Set once the speed g × runTime reaches vmax. t0 and s0 hold the time and distance at that
    /// moment, and SetPath clears all three.
    /// </summary>
    private bool isVmax = false;
    private float vmax = 10;
    /// <summary>
    /// t0
    /// </summary>
    private float t0;
    /// <summary>
    /// s0
    /// </summary>
    private float s0;

    /// <summary>
    /// 初始化数据
    /// </summary>
    public SelfInfo Init(int x_, int y_, UnityEngine.Vector3 pos_, ElementInfo eleInfo_, float maxHeight_ = 2)
    {
        // Stays disabled, so Update does nothing until SetPath enables it.
        enabled = false;
        go = gameObject;
        tran = transform;
        x = x_;
        y = y_;
        tran.position = pos_;
        eleInfo = eleInfo_;
        if (spr == null)
        {
            // The visual is expected on the first child. The renderer and animator are looked up
            // only once, so a reused object keeps them.
            spr = tran.GetChild(0).GetComponent<UnityEngine.Renderer>();
            spr.transform.localScale = UnityEngine.Vector3.one;
        }
        if (ar == null)
        {
            ar = spr.GetComponent<UnityEngine.Animator>();
            ar.enabled = false;
            // maxHeight_ is applied only when the animator is not yet cached, so a reused object
            // keeps its earlier maxHeight.
            maxHeight = maxHeight_;
        }
        spr.transform.localPosition = UnityEngine.Vector3.zero;
        //输入摄像机是否受到影响
        spr.enabled = IsEnable;
        // A new SelfDrag is added on each Init. Died and ClearInfo destroy the SelfDrag components
        // on the object.
        draginfo = gameObject.AddComponent<SelfDrag>();
        draginfo.dragFunc = IsCanDrag;
        draginfo.onTap.AddListener(OnTap);
        draginfo.onLongTap.AddListener(OnLongTap);
        return this;
    }

    /// <summary>
    /// 重新设置XY轴的位置
    /// </summary>
    /// <param name="x_"></param>
    /// <param name="y_"></param>
    /// <returns></returns>
    public SelfInfo ResetXY(int x_, int y_)
    {
        x = x_;
        y = y_;
        return this;
    }
    /// <summary>
    /// 完全清除数据，当要重新初始化时调用
    /// </summary>
    public SelfInfo ClearPathInfo()
    {
        isMoving = false;
        path.Clear();
        // DOKill(false) stops DOTween tweens on the transform without jumping them to their end
        // values.
        tran.DOKill(false);
        return this;
    }
    /// <summary>
    /// 木桩设定
    /// </summary>
    public SelfInfo SetPowerCrystalInfo()
    {
        powerCrystalInfo = new PowerCrystalInfo();
        powerCrystalInfo.ObjG = this.gameObject;
        powerCrystalInfo.Init(eleInfo);
        return this;
    }
    /// <summary>
    /// 小怪设定
    /// </summary>
    public SelfInfo SetXiaoGuai(int xg2 = 2)
    {
        // The tile's own sprite is hidden for good; clearing isCheckView stops Update from
        // switching it back on.
        isCheckView = false;
        spr.enabled = false;
        string path = "XiaoGuai2";
        // xg2 picks the prefab name. Values other than 3, 4, 5 or 6 keep the default.
        if (xg2 == 3)
        {
            path = "XiaoGuai3";
        }
        else if (xg2 == 4)
        {
            path = "XiaoGuaiJL4";
        }
        else if (xg2 == 5)
        {
            path = "XiaoGuaiZB";
        }
        else if(xg2 == 6)
        {
            path = "small_ghost";
        }
        UnityEngine.Transform trXiaoGuai = ResourceManager.Instance.pool.Spawn(ResourceManager.Instance.Load<UnityEngine.Transform>("Prefabs/Boss/" + path));
        trXiaoGuai.SetParent(tran);
        // The spawned prefab is lowered further for element code "103" than for every other code.
        trXiaoGuai.localPosition = new UnityEngine.Vector3(0, eleInfo.code == "103" ? -0.75f : -0.4f, 0);
        arXiaoGuai = trXiaoGuai.GetComponent<Venus.AnimatorBase>();
        return this;
    }

    private UnityEngine.GameObject skillEff;

    /// <summary>
    /// 获取技能提示
    /// </summary>
    public void ShowSkillPrompting(bool state)
    {
        if (skillEff == null)
        {
            // Created once under the tile, then only switched on or off.
            skillEff = ResourceManager.Instance.GetEffect("eff_xinhuan", tran, new UnityEngine.Vector3(0, 0, -0.1f)).gameObject;
        }

        skillEff.SetActive(state);
    }

    private Venus.AnimatorBase arXiaoGuai;

    public void Play(Venus.HeroState state)
    {
        if (arXiaoGuai != null)
        {
            // Does nothing unless SetXiaoGuai attached a creature animator.
            arXiaoGuai.Play(state);
        }
    }


    /// <summary>
    /// 设置掉落的信息
    /// </summary>
    /// <returns></returns>
    public SelfInfo SetDropInfo()
    {
        isCheckView = false;
        spr.enabled = false;
        // The drop object is parented under the visual child; Died later destroys every child of
        // that node for drop elements.
        UnityEngine.GameObject dropGObj = ResourceManager.Instance.GetDorpGobj(eleInfo.resName);
        dropGObj.transform.SetParent(transform.GetChild(0));
        dropGObj.transform.localPosition = UnityEngine.Vector3.zero;
        UnityEngine.Animator arTemp = dropGObj.AddComponent<UnityEngine.Animator>();
        arTemp.runtimeAnimatorController = ResourceManager.Instance.Load<UnityEngine.RuntimeAnimatorController>("tiaodong");
        // Expects the drop object to carry a BoxCollider, which is switched off here.
        dropGObj.GetComponent<UnityEngine.BoxCollider>().enabled = false;
        return this;
    }

    /// <summary>
    /// 显示方块延后处理
    /// </summary>
    /// <returns></returns>
    public SelfInfo SetProduceInfo()
    {
        // Holds the tile back: Update skips it while isStartMove is false. ClearInfo tells
        // _bornPoint about the tile while isShowed is still false.
        isShowed = false;
        isStartMove = false;
        return this;
    }

    public BornPointInfo _bornPoint;

    public SelfInfo SetBornPoint(BornPointInfo bornPoint)
    {
        _bornPoint = bornPoint;
        return this;
    }

    /// <summary>
    /// 设置盒子的信息
    /// </summary>
    public SelfInfo SetBoxInfo(string code, string all)
    {
        boxInfo = all;
        // Reading Renderer.material gives this renderer its own material instance, so the texture
        // change affects only this tile.
        spr.material.mainTexture = CommonTools.GetImageForBox(code).texture;
        return this;
    }

    /// <summary>
    /// 设置钥匙信息
    /// </summary>
    /// <returns></returns>
    public SelfInfo SetKeyInfo()
    {
        boxInfo = "78";
        spr.material.mainTexture = CommonTools.GetImageForBox("78").texture;
        return this;
    }

    public void AddBoxKey()
    {
        // Only tiles given a box or key through SetBoxInfo or SetKeyInfo report anything.
        if (!string.IsNullOrEmpty(boxInfo))
        {
            UnityEngine.Debug.Log("get boxKey = " + boxInfo);
            GameUiManager.Instance.GetTheDropBox(boxInfo);
            ////创建UI飞到采集箱
            UnityEngine.GameObject go = new UnityEngine.GameObject();
            UnityEngine.UI.Image img = go.AddComponent<UnityEngine.UI.Image>();
            img.sprite = CommonTools.GetImageForBox("78");
            go.transform.SetParent(CommonTools.GetTheCanvas().transform);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.position = Pos;
            GameUiManager.Instance.FlyBox(go.transform);
        }
    }

    /// <summary>
    /// 改变过颜色的元素
    /// </summary>
    private List<SelfInfo> maskCHFunList = new List<SelfInfo>();
    /// <summary>
    /// 改变颜色通知
    /// </summary>
    /// <param name="si"></param>
    public void OnMaskCHAction(SelfInfo si)
    {
        // Shrinks the other tile and blocks its removal, then records it so that OnMaskCHBack,
        // called from Died, can undo this.
        si.ChangeColorStateMaskCH(true);
        maskCHFunList.Add(si);
    }
    /// <summary>
    /// 颜色通知的回调
    /// </summary>
    public void OnMaskCHBack()
    {
        // Entries that are already destroyed compare equal to null and are skipped.
        if (maskCHFunList.Count != 0)
        {
            for (int i = 0; i < maskCHFunList.Count; i++)
            {
                if (maskCHFunList[i] != null)
                {
                    maskCHFunList[i].ChangeColorStateMaskCH(false);
                    // A restored tile that stands still gets the landing check, as a moved tile does.
                    if (maskCHFunList[i].IsEndMoving) maskCHFunList[i].CheckOnCompleteMoveEvent(0);
                }
            }
        }
    }

    /// <summary>
    /// 改变颜色的状态
    /// </summary>
    public void ChangeColorStateMaskCH(bool state)
    {
        isChangedColor = state;
        UnityEngine.Debug.Log("change color mask ch  state = " + state);
        if (state)
        {
            spr.transform.localScale = UnityEngine.Vector3.one * 0.5f;
        }
        else
        {
            spr.transform.localScale = UnityEngine.Vector3.one;
        }
    }

    /// <summary>
    /// 死亡时要做的
    /// </summary>
    public void Died()
    {
        // Unity defers Destroy to the end of the frame, so the rest of this method still runs.
        Destroy(draginfo);
        Destroy(this);
        tran.DOKill(false);
        // Guards the event and the teardown below so they run only once, even if Died is called
        // again.
        if (isDied) return;
        isDied = true;
        onDiedEvent.Invoke(this);
        // Listeners are dropped after the single invoke, so a pooled object that is reused starts
        // with no old subscribers.
        onDiedEvent.RemoveAllListeners();
        onTapEvent.RemoveAllListeners();
        onCompleteMove.RemoveAllListeners();
        ClearInfo();
        //如果掉落物的话
        if (eleInfo.eleType == "drop")
        {
            var li = ResourceManager.GetChildTransforms( tran.GetChild(0));
            for (int i = 0; i < li.Count; i++)
            {
                Destroy(li[i].gameObject);
            }
        }
        if (poppingEff != null)
        {
            // Detached so the effect is not despawned along with the tile.
            poppingEff.parent = null;
        }
        OnMaskCHBack();
        // Hands the transform back to the pool last, after the components and listeners are gone.
        ResourceManager.Instance.DespawnEle(tran);
    }

    bool isSetPath;
    /// <summary>
    /// 设置路径
    /// </summary>
    public void SetPath(List<MapIndex> path_, UnityEngine.Vector3 startPoint, UnityEngine.Vector3 endPoint, float speed, MapInfo[,] mapInfo, List<UnityEngine.Vector3> transmit)
    {
        // Restarts acceleration from rest for the new path.
        runTime = 0;
        disMoved = 0;
        isVmax = false;
        // While the tile is still moving the old waypoints are kept, and the new ones are appended
        // after them.
        if (!isMoving)
        {
            path.Clear();
        }
        // Teleport points build up across calls and are cleared only in OnCompleteMoving.
        transmitPoints.AddRange(transmit);
        isSetPath = true;
        if (path.Count == 0)
        {
            tran.position = startPoint;
        }
        if (!path.Contains(startPoint))
        {
            path.Add(startPoint);
        }
        for (int i = 0; i < path_.Count; i++)
        {
            // A cell is skipped if any waypoint already has the same x and y; z is ignored in this
            // check.
            if (path.Any(item => item.x == mapInfo[path_[i].x, path_[i].y].pos.x && item.y == mapInfo[path_[i].x, path_[i].y].pos.y))
            {
                continue;
            }
            path.Add(mapInfo[path_[i].x, path_[i].y].pos);
        }
        if (!path.Contains(endPoint))
        {
            path.Add(endPoint);
        }
        List<float> lerpTimes = new List<float>();
        // One flag per segment, so lerpTimes always has one entry fewer than path, which is the
        // pairing Update relies on when it removes both together.
        if (path.Count != 2)
        {
            for (int i = 0; i < path.Count - 1; ++i)
            {
                if (transmitPoints.Contains(path[i + 1]))
                {
                    lerpTimes.Add(0);
                }
                else
                {
                    lerpTimes.Add(1);
                }
            }
        }
        else
        {
            // With a single segment, a teleport point at either end marks it.
            if (transmitPoints.Contains(path[0]) || transmitPoints.Contains(path[1]))
            {
                lerpTimes.Add(0);
            }
            else
            {
                lerpTimes.Add(1);
            }
        }
        //第一个要每帧都计算修正过来
        path[0] = Pos;
        this.lerpTimes = lerpTimes;
        isSetPath = false;
        isMoving = true;
        // Enabling the component resumes Update calls.
        enabled = true;
    }
    List<UnityEngine.Vector3> transmitPoints = new List<UnityEngine.Vector3>();
    /// <summary>
    /// 移动完成
    /// </summary>
    private void OnCompleteMoving()
    {
        // Shows the sprite again after a hidden teleport, unless the tile is a drop or creature
        // variant.
        if (isCheckView) spr.enabled = true;
        transmitPoints.Clear();
        isMoving = false;
        CheckOnCompleteMoveEvent(1);
        enabled = false;
    }

    /// <summary>
    /// 当移动完成后的事件
    /// </summary>
    /// <param name="type"> 0字符串 1字符 没完成， 2龙息</param>
    public void CheckOnCompleteMoveEvent(int type)
    {

        // Type 0 skips the landing animation but still raises onCompleteMove.
        if (type != 0)
        {
            //播放动画
            PlayAnimation("diaoluo");
        }
        onCompleteMove.Invoke(this);
    }

    //这是我们奇怪的方法，当拖拽上去有值得时候为他
    private bool IsCanDrag(DragDir dir)
    {
        return dragEvent != null && dragEvent(this, dir);
    }

    public UE.UnityEvent<SelfInfo> onCompleteMove = new UE.UnityEvent<SelfInfo>();

    public UE.UnityEvent<SelfInfo> onDiedEvent = new UE.UnityEvent<SelfInfo>();

    public UE.UnityEvent<SelfInfo> onTapEvent = new UE.UnityEvent<SelfInfo>();

    public UE.UnityEvent<SelfInfo> onLongTap = new UE.UnityEvent<SelfInfo>();
    //单击事件
    private void OnTap()
    {
        onTapEvent.Invoke(this);
    }

    private void OnLongTap()
    {
        onLongTap.Invoke(this);
    }

    public void ClearInfo()
    {
        // A tile removed before it was ever shown (see SetProduceInfo) reports this to its born
        // point.
        if (!isShowed && _bornPoint != null)
        {
            _bornPoint.OnDied(this);
        }
        if (poppingEff != null)
        {
            poppingEff.parent = null;
        }
        // Removes every tile-behaviour component from the GameObject, including this one, so the
        // pooled object carries none of them when reused.
        UnityEngine.MonoBehaviour[] scs = go.GetComponents<SelfInfo>();
        for (int i = 0; i < scs.Length; i++)
        {
            Destroy(scs[i]);
        }
        UnityEngine.MonoBehaviour[] scs1 = go.GetComponents<SelfDrag>();
        for (int i = 0; i < scs1.Length; i++)
        {
            Destroy(scs1[i]);
        }
        UnityEngine.MonoBehaviour[] scs2 = go.GetComponents<ObstacleType>();
        for (int i = 0; i < scs2.Length; i++)
        {
            Destroy(scs2[i]);
        }
        UnityEngine.MonoBehaviour[] scs3 = go.GetComponents<SelfScale>();
        for (int i = 0; i < scs3.Length; i++)
        {
            Destroy(scs3[i]);
        }
    }

    /// <summary>
    /// 播放黄动
    /// </summary>
    public void PlayHuangDong()
    {
        PlayAnimation("yaohuang");
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnimation(string animName)
    {
        // Stopping the coroutine by name works because it was started by name. A new call
        // therefore restarts the one-second timer instead of stacking another.
        StopCoroutine("DelayDisAR");
        ar.enabled = true;
        ar.Play(animName);
        StartCoroutine("DelayDisAR");
    }

    private IEnumerator DelayDisAR()
    {
        yield return new UnityEngine.WaitForSeconds(1);
        // Turns the animator off one second after the last PlayAnimation call.
        ar.enabled = false;
    }

    #endregion 方法
}
