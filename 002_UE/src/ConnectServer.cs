/*
 * Sends game requests to a server over short-lived TCP connections and hands the replies back to
 * Unity's main thread. Each public request method registers a failure listener on the request
 * opcode and a success listener on the response opcode with ConnectMessageEvents, then calls
 * RequestServer. RequestServer runs SendMessage on a task, which connects, writes one framed
 * packet, reads until the server closes the stream and parses the reply. Parsed replies and failed
 * opcodes go into two locked static lists, and Update drains both each frame to fire the
 * listeners. Update also drives periodic work: committing changed player data, uploading queued
 * payment records one at a time, and logging in again on the map scene.
 */
using System.Net.Sockets;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Linq;
/// <summary>
/// Kept alive across scenes as a single instance (see Start). Most state is static, so the request
/// methods work without a reference to the component. The commit gate and the pending commit type
/// are fields of the instance that Update runs on.
/// </summary>
public class ConnectServer : MonoBehaviour
{
    private delegate int SendMessageDelegate(short opcode, IoBuffer buffer);
    /// <summary>
    /// Compared with PlayerDataUtil.UserType in Update. A match logs in with the device ID; any
    /// other type logs in with the id held in the stored open id string.
    /// </summary>
    public const short USER_TYPE_TOURST = 0;

    /// <summary>
    /// QQ
    /// </summary>
    public const short USER_TYPE_QQ = 1;

    /// <summary>
    /// 微信
    /// </summary>
    public const short USER_TYPE_WX = 2;
    /// <summary>
    /// 360
    /// </summary>
    public const short USER_TYPE_360 = 3;
    /// <summary>
    /// 优酷
    /// </summary>
    public const short USER_TYPE_YOUKU = 4;
    /// <summary>
    /// 乐视
    /// </summary>
    public const short USER_TYPE_LESHI = 5;
    /// <summary>
    /// UC
    /// </summary>
    public const short USER_TYPE_UC = 6;

    /// <summary>
    /// 小米
    /// </summary>
    public const short USER_TYPE_XIAOMI = 7;
    /// <summary>
    /// 美图秀秀
    /// </summary>
    public const short USER_TYPE_MEITU = 8;
    /// <summary>
    /// 4399
    /// </summary>
    public const short USER_TYPE_4399 = 9;

    /// <summary>
    /// Set by the first instance's Start. Later instances see it and destroy their own game object,
    /// so only one copy runs Update.
    /// </summary>
    private static bool isExist = false;


    /// <summary>
    /// Millisecond time of the last data commit started by Update. It starts at 0, so the first
    /// eligible frame commits at once because the gap then exceeds 5000.
    /// </summary>
    private long lastTime;

    /// <summary>
    /// Payment records still waiting for upload, oldest first. It is null until StartUpdatePay
    /// first loads the stored list. SendPayInfo sends entry 0, and PayInfoSuccess removes that
    /// entry only after the server answers with status 1.
    /// </summary>
    private static List<string> updatePayList;

    /// <summary>
    /// Millisecond time of the last payment upload, used to keep uploads more than 5000 ms apart.
    /// </summary>
    private long lastTimePayInfo;

    /// <summary>
    /// Millisecond time of the last automatic login attempt, used to keep attempts more than 10000
    /// ms apart.
    /// </summary>
    private long lastTimeLogin;

    /// <summary>
    /// Result codes returned by SendMessage. Only succeed is tested, in InvokeCallback; any other
    /// value counts as a failed request.
    /// </summary>
    private static int succeed = 200;

    private static int failure = 400;

    /// <summary>
    /// Parsed replies produced on worker threads. Writers and Update both lock this list itself,
    /// and Update clears it after dispatching, so each queued reply fires its listeners once, on
    /// the main thread.
    /// </summary>
    private static List<ConnectEventData> data = new List<ConnectEventData>();
    
    /// <summary>
    /// Opcodes of failed requests. InvokeCallback fills it on task threads, and Update drains it
    /// under the same lock.
    /// </summary>
    private static List<short> code = new List<short>();

    /// <summary>
    /// A single delegate instance for SendMessage; RequestServer starts an independent task each
    /// time, so requests can be in flight at once.
    /// </summary>
    private static SendMessageDelegate smd = new SendMessageDelegate(SendMessage);

    /// <summary>
    /// Public switch for the periodic data commit in Update. UpdateSuccess turns it off on a data
    /// version error.
    /// </summary>
    public static bool isAutoUpdate = false;

    /// <summary>
    /// True while payment records are pending upload. StartUpdatePay and PayInfoFail set it, and
    /// PayInfoSuccess clears it when the list empties.
    /// </summary>
    private static bool isUpdatePayInfo = false;

    /// <summary>
    /// Gate shared by both background uploads. Update clears it when a payment upload starts, and
    /// PayInfoSuccess or PayInfoFail sets it back. The commit step also needs it true, so Update
    /// never starts a commit while a payment reply is awaited.
    /// </summary>
    private static bool isAutoUpdatePayInfo = true;

    /// <summary>
    /// Commit gate. It is false from the moment Update takes a pending type until UpdateSuccess or
    /// UpdateFail runs, and it blocks payment uploads in the meantime.
    /// </summary>
    private bool isUpdate = true;

    /// <summary>
    /// Pending commit type taken out of PlayerDataUtil for the commit in flight. Every outcome
    /// except server status 1 hands it back through SetCommitDataType, so the same sections are
    /// sent again later.
    /// </summary>
    private short tempCommitDataType = -1;

    /// <summary>
    /// Each flag in this group guards the request method of the same name. It is set before sending
    /// and cleared by either listener; while it is set, a new call is dropped without sending and
    /// without any callback.
    /// </summary>
    private static bool isIgnoerAllRequest = false;//忽略好友请求

    private static bool isAgreeBatchRelation = false;//同意全部请求

    private static bool isBrowseFriendApplyList = false;//一键申请(根据筛选查看可申请的英雄)

    private static bool isFindRoleByRoleName = false;//查看英雄信息

    private static bool isIgnoreSingle = false;//独立忽略请求

    private static bool isTakeEnergyFromFriend = false;//独立领取能量

    private static bool isCreateRelation = false;//独立申请改变关系

    private static bool isMapUnlock = false;//地图解锁

    private static bool isAgreeCreateRelation = false;//独立同意请求

    private static bool isAgreeFriendHelp = false;//地图扫荡确认

    private static bool isGiveEnergyToFriend = false;//独立赠送能量

    private static bool isDeleteRelation = false;//独立解除关系

    private static bool isBrowseFriendList = false;//好友信息列表

    private static bool isGiveEnergyBatch = false;//一键赠送能量

    private static bool isApplyBatchRelation = false;//一键申请关系

    private static bool isRecommendFriend = false;//推荐出战列表

    private static bool isCheckMapInfo = false;//地图选关信息
    /// <summary>
    /// 发送总入口
    /// </summary>
    /// <param name="opcode"></param>
    /// <param name="buffer"></param>
    public static void RequestServer(short opcode, IoBuffer buffer)
    {
        // The opcode travels as the task's state object so InvokeCallback can read it back from
        // AsyncState. The buffer is captured by the lambda. The continuation runs off the main
        // thread, which is why results reach listeners only through the locked queues that Update
        // drains. Calls do not wait for each other, and each task opens its own connection in
        // SendMessage.
        System.Threading.Tasks.Task.Factory.StartNew(s => SendMessage((short)s, buffer), opcode).ContinueWith(t => InvokeCallback(t));


    }

    //某条异步准则执行完毕的回调
    private static void InvokeCallback(IAsyncResult result)
    {
        // The finished task holds SendMessage's return value. Any value other than
        // succeed queues the request opcode, so the listener registered on the request opcode acts
        // as the failure channel.
        int realResult = ((System.Threading.Tasks.Task<int>)result).Result;
        if (realResult != succeed)
        {
            //调用异步线程通信
            lock (code)
            {
                // The state was passed as a short in RequestServer, so the boxed value unboxes
                // straight back to short.
                code.Add((short)result.AsyncState);
            }

        }

    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="opcode">操作号</param>
    /// <param name="buffer">需要发送的字节数组</param>
    /// <returns></returns>
    private static int SendMessage(short opcode, IoBuffer buffer)
    {
        // Starts as failure and becomes succeed only after a reply parses to a non-null event. A
        // connect error, timeout, write error or unparseable reply therefore all report failure.
        int result = failure;

        // Declared outside the try so that finally can close whatever was opened, even when the
        // constructor or GetStream throws.
        TcpClient client = null;
        NetworkStream stream = null;

        try
        {
            Debug.Log("*******sendmessage************");
            // Host and port come from GAME_SERVER_HOST and GAME_SERVER_PORT, with fixed defaults
            // when they are unset. A non-numeric port makes int.Parse throw, which the catch turns
            // into failure.
            string ip = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.10";
            int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "10000");
            /**与远程的主机建立连接,releas环境和test环境都采用ip加端口的方式，本地test内部测试采用域名访问的方式*/
            client = new TcpClient(ip, port);
            /**接收方法的超时时间*/
            client.ReceiveTimeout = 20000;
            // Both directions time out after 20000 ms. A stalled read then throws into the catch
            // and the request fails instead of holding the task.
            client.SendTimeout = 20000;
            stream = client.GetStream();
            if (stream.CanWrite)
            {
                /**获取发送数据对应的协议*/
                byte[] sendBytes = CreatePacket(opcode, buffer.GetBuffer());
                stream.Write(sendBytes, 0, sendBytes.Length);


            }
            else
            {

                // Closed here and again in finally, because the early return still passes through
                // the finally block.
                stream.Close();
                client.Close();

                return result;
            }



            if (stream.CanRead)
            {
                // This local buffer hides the static reply queue of the same name, which is why
                // the queue is written as ConnectServer.data below.
                byte[] data = new byte[1024];
                IoBuffer receBuffer = new IoBuffer();
                int length = 0;
                // Reads until Read returns 0, meaning the server has closed its side, so the whole
                // reply is collected before parsing. If the server keeps the connection open, the
                // loop ends only through the receive timeout, and the request fails. Example: a
                // 2500-byte reply arrives in chunks of at most 1024 bytes, each appended byte by
                // byte.
                do
                {

                    length = stream.Read(data, 0, data.Length);
                    for (int i = 0; i < length; i++)
                    {
                        receBuffer.Add(data[i]);
                    }

                }
                while (length > 0);
                /** 返回客户端发送过来的信息 */
                ConnectEventData eventData = MessageReceive.ParseData(receBuffer);
                // A null parse leaves result at failure, so the request opcode is queued and the
                // failure listener fires.
                if (eventData != null)
                {
                    // Locks the same list that Update locks while dispatching.
                    lock (ConnectServer.data)
                    {
                        ConnectServer.data.Add(eventData);
                    }
                    result = succeed;
                }



            }
            else
            {

                stream.Close();
                client.Close();

                return result;

            }

        }
        catch (Exception e)
        {
            // Any exception, including a timeout or a refused connection, is logged and reported
            // as failure. It is not rethrown, so the task finishes with a code.
            Debug.LogError(e + "--异常");
            result = failure;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
            }
            if (client != null)
            {
                client.Close();
            }
        }

        return result;
    }
    /// <summary>
    /// Frames a request as the buffer's magic bytes, an int length, the short opcode and then the
    /// body. The length field is the body length plus 8, which the inline note describes as the
    /// data area plus header. Example: a 10-byte body gets a length field of 18.
    /// </summary>
    private static byte[] CreatePacket(short opcode, byte[] data)
    {
        IoBuffer packetbuff = new IoBuffer();
        packetbuff.PutBytes(packetbuff.MAGIC_NUM);
        packetbuff.PutInt(data.Length + 8);//数据区长度+头（length，opcode）
        packetbuff.PutShort(opcode);
        packetbuff.PutBytes(data);

        return packetbuff.GetBuffer();
    }
    /// <summary>
    /// Calls PlayerDataUtil.UpdateNewPackageRemoveData before the singleton check, so every
    /// instance calls it, duplicates included. The first instance survives scene loads, and later
    /// instances destroy themselves.
    /// </summary>
    void Start()
    {
        PlayerDataUtil.UpdateNewPackageRemoveData();
        if (isExist)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        isExist = true;
    }
    /// <summary>
    /// Forwards pause and resume to OnPause and OnResume, whose bodies are empty.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }

    }

    // 当进入暂停的时候
    void OnPause()
    {
    }

    /// <summary>
    /// 当恢复活跃状态时，此函数被调用
    /// </summary>
    void OnResume()
    {
    }
    /// <summary>
    /// 开始上传buy信息
    /// </summary>
    /// <param name="newdate"></param>
    public static void StartUpdatePay(string newdate)
    {
        // The first call loads the stored records once, splitting the stored string on '|'; later
        // calls reuse the in-memory list. Example: stored "a|b" with newdate "c" gives the list a,
        // b, c, and c is also appended to storage through AddPayInfo.
        if (updatePayList == null)
        {
            updatePayList = new List<string>();
            string info = PlayerDataUtil.GetPayInfo();
            PlayerDataUtil.LogError("pay-全部文件数据为==" + info);
            if (!string.IsNullOrEmpty(info))
            {
                string[] arrayInfo = info.Split('|');
                for (int i = 0; i < arrayInfo.Length; i++)
                {
                    updatePayList.Add(arrayInfo[i]);
                }
            }
        }

        // A null or empty newdate adds nothing; the call then only loads the list and re-raises
        // the flag if records remain.
        if (!string.IsNullOrEmpty(newdate))
        {
            updatePayList.Add(newdate);
            PlayerDataUtil.LogError("pay-新增上传数据====" + newdate);
            PlayerDataUtil.AddPayInfo(newdate);
            
        }
        // Raises the pending flag only. The upload itself starts from Update, and SendPayInfo
        // sends one record per request.
        if (updatePayList.Count > 0)
        {
            isUpdatePayInfo = true;
        }



    }
    /// <summary>
    /// Runs on the main thread each frame. It first dispatches queued replies and failures, then
    /// the two background uploads, then the automatic login. Listeners fired from these queues
    /// therefore run on the main thread.
    /// </summary>
    void Update()
    {
        lock (data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // A commit reply with status 1 fires the map listener added by GetDataBuffer
                // before the reply's own listeners run. Any other status removes that listener, so
                // the cached-level deletion happens only on status 1.
                if(data[i].m_opCode == NetOpCode.ROLE_COMMIT_MAP_DATA_RESPONSE)
                {
                    NetCommitDataInfo info = (NetCommitDataInfo)data[i]; 
                    if(info.status == 1)
                    {
                        ConnectMessageEvents.TriggerUpdateMapListening();
                    }
                    else
                    {
                        ConnectMessageEvents.RemoveUpdateMapListening();
                    }
                }
                ConnectMessageEvents.TriggerDataEvent(data[i]);
            }
            // Cleared inside the lock. Workers that finish during dispatch block on the lock, and
            // their replies go into the next frame's batch.
            data.Clear();
        }

        lock (code)
        {
            for (int i = 0; i < code.Count; i++)
            {
                // A failed commit request also drops the pending map listener before the failure
                // listeners run.
                if(code[i] == NetOpCode.ROLE_COMMIT_MAP_DATA_REQUEST)
                {
                    ConnectMessageEvents.RemoveUpdateMapListening();
                }
                ConnectMessageEvents.TriggerConnectEvent(code[i]);
            }
            code.Clear();
        }
        // Background uploads run only while the player is logged in, auto update is on and the
        // start scene is not loaded.
        if (PlayerDataUtil.isLogin && isAutoUpdate && !Application.loadedLevelName.Equals(SceneManager.SceneStart))
        {
            // A commit starts when more than 5000 ms have passed since the last one, a pending
            // type exists, no commit is in flight and no payment reply is awaited. The long time
            // difference converts to float for Mathf.Abs.
            if (Mathf.Abs(PlayerDataUtil.DateTimeNowToMillisecond() - lastTime) > 5000f && PlayerDataUtil.MemoryCommitDataType!=-1 && isUpdate && isAutoUpdatePayInfo)
            {
                isUpdate = false;
                // Reads the pending type and passes -1 to SetCommitDataType together under
                // PlayerDataUtil.locker. The value is checked again below because the first test
                // ran outside the lock.
                lock (PlayerDataUtil.locker)
                {
                    tempCommitDataType = PlayerDataUtil.MemoryCommitDataType;
                    PlayerDataUtil.SetCommitDataType(-1);
                }
                if (tempCommitDataType != -1)
                {
                    lastTime = PlayerDataUtil.DateTimeNowToMillisecond();
                    PlayerDataUtil.LogError("开始调用上传数据---------------------------------==" + tempCommitDataType);
                    // UpdateSuccess and UpdateFail are instance methods, so they read this
                    // instance's tempCommitDataType and reopen its gate.
                    UpdateUserDate(UpdateSuccess, UpdateFail, tempCommitDataType, GetDataBuffer(tempCommitDataType));
                }
            }
            // A payment upload needs records pending, no payment reply awaited and no commit in
            // flight. isUpdate was cleared above if a commit just started, so a commit and a
            // payment upload never start in the same frame.
            if(isUpdatePayInfo && isAutoUpdatePayInfo && isUpdate)
            {
                if(updatePayList!=null && updatePayList.Count > 0)
                {
                    if (Mathf.Abs(PlayerDataUtil.DateTimeNowToMillisecond() - lastTimePayInfo) > 5000f)
                    {
                        lastTimePayInfo = PlayerDataUtil.DateTimeNowToMillisecond();
                        // Cleared before sending, so later frames wait for PayInfoSuccess or
                        // PayInfoFail. Until then it also holds back the commit step.
                        isAutoUpdatePayInfo = false;
                        SendPayInfo();
                    }
                    
                }
               
            }
        }
        //自动登陆
        if (!PlayerDataUtil.isDeubgLogin && !PlayerDataUtil.isLogin && (Mathf.Abs(PlayerDataUtil.DateTimeNowToMillisecond() - lastTimeLogin) > 10000) && Application.loadedLevelName.Equals(SceneManager.SceneMap))
        {
            // Automatic login fires in the map scene when the player is neither logged in nor in
            // debug login, at most once per 10000 ms. The timestamp is taken before the call, so a
            // failed login is retried only after that gap.
            lastTimeLogin = PlayerDataUtil.DateTimeNowToMillisecond();
            if (PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST)
            {
                GameLoginUtil.UserLogin(PlayerDataUtil.GetDeviceID(), ConnectServer.USER_TYPE_TOURST, null, null);
            }
            else
            {
                // A non-tourist open id is stored as a user type and an id joined by a comma, and
                // it must contain a comma. Example: "2,abc" logs in id abc with user type 2.
                string[] temp = PlayerDataUtil.GetOpenId().Split(',');
                GameLoginUtil.UserLogin(temp[1], short.Parse(temp[0]), null, null);
            }
        }

    }
    /// <summary>
    /// 根据需要上传的类型 构建IoBuffer
    /// </summary>
    /// <param name="dataType"></param>
    public static IoBuffer GetDataBuffer(short dataType)
    {
        // Each flag set in dataType appends one section, always in this fixed order. Example: a
        // type with the common and hero flags set yields the common section followed by the hero
        // section. A type with no matching flag yields an empty buffer.
        IoBuffer buffer = new IoBuffer();
        if ((dataType & DatTypeNeed.DataTypeCommon) == DatTypeNeed.DataTypeCommon)
        {
            PlayerDataUtil.LogError("添加第1段==" + 1);
            buffer.AddIoBuffer(PlayerDataUtil.GetNormaleIoBufferForPlayerData());
        }
        if ((dataType & DatTypeNeed.DataTypeMap) == DatTypeNeed.DataTypeMap)
        {
            PlayerDataUtil.LogError("添加第2段==" + 2);
            buffer.AddIoBuffer(PlayerDataUtil.GetTheLevelInfosInCurrentMap());
            // Map data also registers an action that deletes the cached current-level key. Update
            // or UpdateSuccess fires it on commit status 1. Update, UpdateSuccess and UpdateFail
            // remove it on every other outcome.
            ConnectMessageEvents.StartUpdateMapListening(delegate
            {
                PlayerDataUtil.LogError("清空地图缓存值-------------");
                DataEncryption.DeleteKey(CommonTools.KeyOfForCurLevelString);
            });
        }
        if ((dataType & DatTypeNeed.DataTypeHero) == DatTypeNeed.DataTypeHero)
        {
            PlayerDataUtil.LogError("添加第3段==" + 4);
            buffer.AddIoBuffer(PlayerDataUtil.GetTheHerosInfo());
        }
        if ((dataType & DatTypeNeed.DataTypeItem) == DatTypeNeed.DataTypeItem)
        {
            PlayerDataUtil.LogError("添加第4段==" + 8);
            buffer.AddIoBuffer(PlayerDataUtil.GetTheToolsInfo());
        }
        if ((dataType & DatTypeNeed.DataTypeItemOther) == DatTypeNeed.DataTypeItemOther)
        {
            PlayerDataUtil.LogError("添加第5段==" + 16);
            buffer.AddIoBuffer(PlayerDataUtil.GetMsiionData());
        }
        if ((dataType & DatTypeNeed.DataTypeDiamon) == DatTypeNeed.DataTypeDiamon)
        {
            PlayerDataUtil.LogError("添加第6段==" + 32);
            buffer.AddIoBuffer(PlayerDataUtil.GetTheJewel());
        }
        if ((dataType & DatTypeNeed.DataTypeExtendData1) == DatTypeNeed.DataTypeExtendData1)
        {
            PlayerDataUtil.LogError("添加第7段==" + 64);
            buffer.AddIoBuffer(PlayerDataUtil.getExtendsData1());
        }
        if ((dataType & DatTypeNeed.DataTypeExtendData2) == DatTypeNeed.DataTypeExtendData2)
        {
            PlayerDataUtil.LogError("添加第8段==" + 128);
            buffer.AddIoBuffer(PlayerDataUtil.getExtendsData2());
        }
        if ((dataType & DatTypeNeed.DataTypeExtendData3) == DatTypeNeed.DataTypeExtendData3)
        {
            PlayerDataUtil.LogError("添加第9段==" + 256);
            buffer.AddIoBuffer(PlayerDataUtil.getExtendsData3());
        }
        if ((dataType & DatTypeNeed.DataTypeExtendData4) == DatTypeNeed.DataTypeExtendData4)
        {
            PlayerDataUtil.LogError("添加第10段==" + 512);
            buffer.AddIoBuffer(PlayerDataUtil.getExtendsData4());
        }
        return buffer;
    }
    /// <summary>
    /// 上传数据 成功的回调
    /// </summary>
    /// <param name="data"></param>
    void UpdateSuccess(ConnectEventData data)
    {


        // The reply is cast to NetCommitDataInfo, so this listener fits only the commit response
        // opcode.
        NetCommitDataInfo mapData = (NetCommitDataInfo)data;
        PlayerDataUtil.LogError("数据上传结束----------------=====" + mapData.status);
        // Status 1 is the only accepted commit: the local data version goes up by one and the
        // cached-level deletion fires. Example: version 7 becomes 8. Every other status restores
        // the pending type so that Update retries it later.
        switch (mapData.status)
        {
            case 1:
                int versionData = PlayerDataUtil.GetDataVersion();
                PlayerDataUtil.LogError("本地版本号为==" + versionData);
                PlayerDataUtil.SetDataVersion(versionData + 1);
                PlayerDataUtil.LogError("本地版本+1后为==" + PlayerDataUtil.GetDataVersion());
                ConnectMessageEvents.TriggerUpdateMapListening();
                break;
            // Status -1 and -2 are data version errors. Both clear the open id, stop auto update,
            // set toast type 2 and load the start scene.
            case -1:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                PlayerDataUtil.SetOpenId(string.Empty);
                PlayerDataUtil.LogError("数据版本错误，跳转开始界面1");
                isAutoUpdate = false;
                PlayerDataUtil.ShowToastType = 2;//玩家数据错误
                LoadingManager.LoadLevel(SceneManager.SceneStart, true);
                break;
            case -2:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                PlayerDataUtil.SetOpenId(string.Empty);
                PlayerDataUtil.LogError("数据版本错误，跳转开始界面2");
                isAutoUpdate = false;
                PlayerDataUtil.ShowToastType = 2;//玩家数据错误
                LoadingManager.LoadLevel(SceneManager.SceneStart, true);
                break;
            // Status -3 marks the player as logged out. That stops the background uploads in
            // Update and, on the map scene, lets the automatic login run again.
            case -3:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                PlayerDataUtil.isLogin = false;
                break;
            case -4:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                break;
            case -5:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                break;
            default:
                PlayerDataUtil.SetCommitDataType(tempCommitDataType);
                ConnectMessageEvents.RemoveUpdateMapListening();
                break;
        }
        // Reopens the commit gate for every status, including the cases that change scene.
        isUpdate = true;




    }
    /// <summary>
    /// 上传数据失败的回调
    /// </summary>
    /// <param name="code"></param>
    void UpdateFail(short code)
    {
        // Handles a transport failure: the pending type is handed back for a later retry, the map
        // listener is dropped and the gate reopens.
        PlayerDataUtil.LogError("数据上传失败 保存未上传类型----------------=====" + tempCommitDataType);
        PlayerDataUtil.SetCommitDataType(tempCommitDataType);
        ConnectMessageEvents.RemoveUpdateMapListening();
        isUpdate = true;
    }

    /// <summary>
    /// The fail listener is tied to the request opcode because InvokeCallback queues the request
    /// opcode on failure. The success listener waits on the response opcode carried by the parsed
    /// reply.
    /// </summary>
    public static void UpdateUserDate(UnityAction<ConnectEventData> success, UnityAction<short> fail, short type, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.ROLE_COMMIT_MAP_DATA_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ROLE_COMMIT_MAP_DATA_RESPONSE, success);
        RequestServer(NetOpCode.ROLE_COMMIT_MAP_DATA_REQUEST, MessageSend.SetCommitUserData(type, buffer));
    }


    /// <summary>
    /// 游客登陆
    /// </summary>
    /// <param name="fail"></param>
    public static void LoginUser(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // Checks the client version through LoadPatch before logging in. With version entries
        // present, it either stops for a forced update or proceeds to login; with none, it logs in
        // directly. If the patch request fails, the caller gets fail(0) and no login is sent.
        LoadPatch(delegate (ConnectEventData data)
        {
            NetAllVersion im = (NetAllVersion)data;

            if (im.num > 0)
            {
                NetVersionInfo tempInfo = im.versionInfo[0];
                // Finds the entry with the greatest version by comparing its numeric parts. Its
                // update URL is the one opened.
                for (int i = 1; i < im.versionInfo.Length; i++)
                {
                    if (CompareVersion(tempInfo.version, im.versionInfo[i].version) < 0)
                    {
                        tempInfo = im.versionInfo[i];
                    }
                }
                // A forced update applies if any entry has force 1, not only the entry with the
                // greatest version.
                NetVersionInfo temp2 = im.versionInfo.FirstOrDefault(dd => dd.force == 1);
                //强更
                if (temp2 != null)
                {
                    // The dialog text comes from the last entry in the list, while the opened URL
                    // comes from the greatest version found above. fail(-1) then reports the
                    // forced update, and no login request is sent.
                    CommonTools.ShowTheTipsForSureButtonAnd("更新提示", im.versionInfo[im.num - 1].content, "开始更新", string.Empty, delegate
                    {
                        Application.OpenURL(tempInfo.updateUrl);
                        Debug.Log("开始强制更新" + tempInfo.updateUrl);
                    }, null);
                    //显示强更
                    fail(-1);
                }
                else
                {
                    // No entry is forced, so the normal login goes out with the caller's buffer.
                    ConnectMessageEvents.StartConnectListening(NetOpCode.ACCOUNT_LOGIN_REQUEST, fail);
                    ConnectMessageEvents.StartDataListening(NetOpCode.ACCOUNT_LOGIN_RESPONSE, success);
                    RequestServer(NetOpCode.ACCOUNT_LOGIN_REQUEST, buffer);
                }
            }
            else
            {
                ConnectMessageEvents.StartConnectListening(NetOpCode.ACCOUNT_LOGIN_REQUEST, fail);
                ConnectMessageEvents.StartDataListening(NetOpCode.ACCOUNT_LOGIN_RESPONSE, success);
                RequestServer(NetOpCode.ACCOUNT_LOGIN_REQUEST, buffer);
                    
                }
        }, delegate (short type)
        {
            fail(0);

        }, MessageSend.SetClientVersion());

    }
    /// <summary>
    /// 游客登陆
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void DebufLoginUser(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // Sends the simple login opcode but waits on the same response opcode as LoginUser,
        // without the version check.
        ConnectMessageEvents.StartConnectListening(NetOpCode.ACCOUNT_LOGIN_SIMPLE_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ACCOUNT_LOGIN_RESPONSE, success);
        RequestServer(NetOpCode.ACCOUNT_LOGIN_SIMPLE_REQUEST, buffer);
    }

    /// <summary>
    /// 绑定三方账号
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void BindUser(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.ACCOUNT_BIND_REQUEST,fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ACCOUNT_BIND_RESPONSE,success);

        RequestServer(NetOpCode.ACCOUNT_BIND_REQUEST,buffer);
    }

    /// <summary>
    /// 忽略所有好友请求
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void IgnoerAllRequest(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // While a call is in flight the flag stays set, and further calls return without sending
        // or calling back. Both wrappers clear the flag before forwarding, so a callback may start
        // the next call.
        if (!isIgnoerAllRequest)
        {
            isIgnoerAllRequest = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.IGNORE_ALL_REQUEST, delegate (short code)
            {
                isIgnoerAllRequest = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.IGNORE_ALL_RESPONSE, delegate (ConnectEventData data)
            {
                isIgnoerAllRequest = false;
                success(data);
            });
            RequestServer(NetOpCode.IGNORE_ALL_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 同意全部请求
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void AgreeBatchRelation(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isAgreeBatchRelation)
        {
            isAgreeBatchRelation = true;
            // Same in-flight guard as IgnoerAllRequest, using isAgreeBatchRelation.
            ConnectMessageEvents.StartConnectListening(NetOpCode.AGREE_BATCH_RELATION_REQUEST, delegate (short code)
            {
                isAgreeBatchRelation = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.AGREE_BATCH_RELATION_RESPONSE, delegate (ConnectEventData data)
            {
                isAgreeBatchRelation = false;
                success(data);
            });
            RequestServer(NetOpCode.AGREE_BATCH_RELATION_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 一键申请(根据筛选查看可申请的英雄)
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void BrowseFriendApplyList(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isBrowseFriendApplyList)
        {
            isBrowseFriendApplyList = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.BROWSE_FRIENDAPPLY_LIST_REQUEST, delegate (short code)
            {
                isBrowseFriendApplyList = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.BROWSE_FRIENDAPPLY_LIST_RESPONSE, delegate (ConnectEventData data)
            {
                isBrowseFriendApplyList = false;
                success(data);
            });
            RequestServer(NetOpCode.BROWSE_FRIENDAPPLY_LIST_REQUEST, buffer);
        }
    }

    /// <summary>
    /// Compares dotted versions part by part and pads the shorter one with "0" parts. Each pair is
    /// compared numerically when both parse as int and ordinally otherwise, and the first non-zero
    /// result is returned. Examples: "1.10" vs "1.9" is positive, "1.2" vs "1.2.0" is 0, and "1.a"
    /// vs "1.b" is negative.
    /// </summary>
    public static int CompareVersion(string a, string b)
    {
        string[] pa = a.Split('.');
        string[] pb = b.Split('.');
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            string sa = i < pa.Length ? pa[i] : "0";
            string sb = i < pb.Length ? pb[i] : "0";
            int na, nb;
            // CompareOrdinal can return values other than -1 and 1, so only the sign of the result
            // is meaningful.
            int c = (int.TryParse(sa, out na) && int.TryParse(sb, out nb)) ? na.CompareTo(nb) : string.CompareOrdinal(sa, sb);
            if (c != 0)
            {
                return c;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取补丁信息
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void LoadPatch(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.LOAD_PATCH_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.LOAD_PATCH_RESPONSE, success);
        RequestServer(NetOpCode.LOAD_PATCH_REQUEST, buffer);
    }
    /// <summary>
    /// 获取公告
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void LoadNotice(UnityAction<ConnectEventData> success, UnityAction<short> fail,IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.LOAD_NOTICE_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.LOAD_NOTICE_RESPONSE, success);
        RequestServer(NetOpCode.LOAD_NOTICE_REQUEST, buffer);
    }
    /// <summary>
    /// 大青盒补签
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void RoleSupplementCheckin(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // Shares ROLE_CHECKIN_RESPONSE with RoleCheckin; only the request opcode differs.
        ConnectMessageEvents.StartConnectListening(NetOpCode.ROLE_SUPPLEMENT_CHECKIN_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ROLE_CHECKIN_RESPONSE, success);
        RequestServer(NetOpCode.ROLE_SUPPLEMENT_CHECKIN_REQUEST, buffer);
    }
    /// <summary>
    /// 大青盒签到
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void RoleCheckin(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.ROLE_CHECKIN_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ROLE_CHECKIN_RESPONSE, success);
        RequestServer(NetOpCode.ROLE_CHECKIN_REQUEST, buffer);
    }
    /// <summary>
    /// 大青盒签到UI
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void RoleCheckinUI(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.ROLE_CHECKIN_UI_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ROLE_CHECKIN_UI_RESPONSE, success);
        RequestServer(NetOpCode.ROLE_CHECKIN_UI_REQUEST, buffer);
    }


    /// <summary>
    /// 查看英雄信息
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void FindRoleByRoleName(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isFindRoleByRoleName)
        {
            isFindRoleByRoleName = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.FIND_ROLE_BY_ROLE_NAME_REQUEST, delegate (short code)
            {
                isFindRoleByRoleName = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.FIND_ROLE_BY_ROLE_NAME_RESPONSE, delegate (ConnectEventData data)
            {
                isFindRoleByRoleName = false;
                success(data);
            });
            RequestServer(NetOpCode.FIND_ROLE_BY_ROLE_NAME_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立忽略请求
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void IgnoreSingle(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isIgnoreSingle)
        {
            isIgnoreSingle = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.IGNORE_SINGLE_REQUEST, delegate (short code)
            {
                isIgnoreSingle = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.IGNORE_SINGLE_RESPONSE, delegate (ConnectEventData data)
            {
                isIgnoreSingle = false;
                success(data);
            });
            RequestServer(NetOpCode.IGNORE_SINGLE_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立领取能量
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void TakeEnergyFromFriend(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isTakeEnergyFromFriend)
        {
            isTakeEnergyFromFriend = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.TAKE_ENERGY_FROM_FRIEND_REQUEST, delegate (short code)
            {
                isTakeEnergyFromFriend = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.TAKE_ENERGY_FROM_FRIEND_RESPONSE, delegate (ConnectEventData data)
            {
                isTakeEnergyFromFriend = false;
                success(data);
            });
            RequestServer(NetOpCode.TAKE_ENERGY_FROM_FRIEND_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立申请改变关系
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void CreateRelation(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isCreateRelation)
        {
            isCreateRelation = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.CREATE_RELATION_REQUEST, delegate (short code)
            {
                isCreateRelation = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.CREATE_RELATION_RESPONSE, delegate (ConnectEventData data)
            {
                isCreateRelation = false;
                success(data);
            });
            RequestServer(NetOpCode.CREATE_RELATION_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 地图解锁
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void MapUnlock(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isMapUnlock)
        {
            isMapUnlock = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.MAP_UNLOCK_REQUEST, delegate (short code)
            {
                isMapUnlock = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.MAP_UNLOCK_RESPONSE, delegate (ConnectEventData data)
            {
                isMapUnlock = false;
                success(data);
            });
            RequestServer(NetOpCode.MAP_UNLOCK_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立同意请求
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void AgreeCreateRelation(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isAgreeCreateRelation)
        {
            isAgreeCreateRelation = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.AGREE_CREATE_RELATION_REQUEST, delegate (short code)
            {
                isAgreeCreateRelation = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.AGREE_CREATE_RELATION_RESPONSE, delegate (ConnectEventData data)
            {
                isAgreeCreateRelation = false;
                success(data);
            });
            RequestServer(NetOpCode.AGREE_CREATE_RELATION_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 地图扫荡确认
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void AgreeFriendHelp(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isAgreeFriendHelp)
        {
            isAgreeFriendHelp = true;
            // Guarded by isAgreeFriendHelp, but it sends and listens on the map unlock apply
            // opcodes.
            ConnectMessageEvents.StartConnectListening(NetOpCode.APPLY_MAPUNLOCK_REQUEST, delegate (short code)
            {
                isAgreeFriendHelp = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.APPLY_MAPUNLOCK_RESPONSE, delegate (ConnectEventData data)
            {
                isAgreeFriendHelp = false;
                success(data);
            });
            RequestServer(NetOpCode.APPLY_MAPUNLOCK_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立赠送能量
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void GiveEnergyToFriend(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isGiveEnergyToFriend)
        {
            isGiveEnergyToFriend = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.GIVE_ENERGY_TO_FRIEND_REQUEST, delegate (short code)
            {
                isGiveEnergyToFriend = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.GIVE_ENERGY_TO_FRIEND_RESPONSE, delegate (ConnectEventData data)
            {
                isGiveEnergyToFriend = false;
                success(data);
            });
            RequestServer(NetOpCode.GIVE_ENERGY_TO_FRIEND_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 独立解除关系
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void DeleteRelation(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isDeleteRelation)
        {
            isDeleteRelation = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.DELETE_RELATION_REQUEST, delegate (short code)
            {
                isDeleteRelation = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.DELETE_RELATION_RESPONSE, delegate (ConnectEventData data)
            {
                isDeleteRelation = false;
                success(data);
            });
            RequestServer(NetOpCode.DELETE_RELATION_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 好友信息列表
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void BrowseFriendList(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isBrowseFriendList)
        {
            isBrowseFriendList = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.BROWSE_FRIEND_LIST_REQUEST, delegate (short code)
            {
                isBrowseFriendList = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.BROWSE_FRIEND_LIST_RESPONSE, delegate (ConnectEventData data)
            {
                isBrowseFriendList = false;
                success(data);
            });
            RequestServer(NetOpCode.BROWSE_FRIEND_LIST_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 一键赠送能量
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void GiveEnergyBatch(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isGiveEnergyBatch)
        {
            isGiveEnergyBatch = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.GIVE_ENERGY_BATCH_REQUEST, delegate (short code)
            {
                isGiveEnergyBatch = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.GIVE_ENERGY_BATCH_RESPONSE, delegate (ConnectEventData data)
            {
                isGiveEnergyBatch = false;
                success(data);
            });
            RequestServer(NetOpCode.GIVE_ENERGY_BATCH_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 一键领取能量
    /// </summary>
    public static void TakeEnergyBatch(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // Unlike GiveEnergyBatch, this method has no in-flight guard. Repeated calls each register
        // listeners and send a request.
        ConnectMessageEvents.StartConnectListening(NetOpCode.TAKE_ENERGY_BATCH_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.TAKE_ENERGY_BATCH_RESPONSE, success);
        RequestServer(NetOpCode.TAKE_ENERGY_BATCH_REQUEST, buffer);
    }
    /// <summary>
    /// 一键申请关系
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void ApplyBatchRelation(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isApplyBatchRelation)
        {
            isApplyBatchRelation = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.APPLY_BATCH_RELATION_REQUEST, delegate (short code)
            {
                isApplyBatchRelation = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.APPLY_BATCH_RELATION_RESPONSE, delegate (ConnectEventData data)
            {
                isApplyBatchRelation = false;
                success(data);
            });
            RequestServer(NetOpCode.APPLY_BATCH_RELATION_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 推荐出战列表
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void RecommendFriend(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isRecommendFriend)
        {
            isRecommendFriend = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.RECOMMEND_FRIEND_REQUEST, delegate (short code)
            {
                isRecommendFriend = false;
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.RECOMMEND_FRIEND_RESPONSE, delegate (ConnectEventData data)
            {
                isRecommendFriend = false;
                success(data);
            });
            RequestServer(NetOpCode.RECOMMEND_FRIEND_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 获取好友排行
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void GetFriendRanking(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        // When the player is not logged in, nothing is sent and neither callback runs.
        if (PlayerDataUtil.isLogin)
        {
            ConnectMessageEvents.StartConnectListening(NetOpCode.GET_FRIEND_RANKING_REQUEST, fail);
            ConnectMessageEvents.StartDataListening(NetOpCode.GET_FRIEND_RANKING_RESPONSE, success);
            RequestServer(NetOpCode.GET_FRIEND_RANKING_REQUEST, buffer);
        }
    }
    /// <summary>
    /// 获取好友排行积分
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void GetFriendScore(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.GET_FRIEND_SCORE_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.GET_FRIEND_SCORE_RESPONSE, success);
        RequestServer(NetOpCode.GET_FRIEND_SCORE_REQUEST, buffer);
    }


    /// <summary>
    /// 检查地图信息(地图选关)
    /// </summary>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    /// <param name="buffer"></param>
    public static void CheckMapInfo(UnityAction<ConnectEventData> success, UnityAction<short> fail, IoBuffer buffer)
    {
        if (!isCheckMapInfo)
        {
            isCheckMapInfo = true;
            ConnectMessageEvents.StartConnectListening(NetOpCode.CHECK_MAP_INFO_REQUEST, delegate (short code)
            {
                isCheckMapInfo = false;
                // fail may be null here, but success is called without a null check.
                if(fail!=null)
                fail(code);
            });
            ConnectMessageEvents.StartDataListening(NetOpCode.CHECK_MAP_INFO_RESPONSE, delegate (ConnectEventData data)
            {
                isCheckMapInfo = false;
                success(data);
            });
            RequestServer(NetOpCode.CHECK_MAP_INFO_REQUEST, buffer);
        }
    }

    /// <summary>
    /// 发送支付信息
    /// </summary>
    public static void SendPayInfo()
    {
        // Sends only the head of updatePayList, so the list must hold a record; Update checks this
        // before calling.
        ConnectMessageEvents.StartConnectListening(NetOpCode.PAY_LIST_REQUEST, PayInfoFail);
        ConnectMessageEvents.StartDataListening(NetOpCode.PAY_LIST_RESPONSE, PayInfoSuccess);
        PlayerDataUtil.LogError("pay-     " + updatePayList[0] + "    ----正在上传的数据");
        RequestServer(NetOpCode.PAY_LIST_REQUEST, MessageSend.SetPayInfo(updatePayList[0]));
    }
    /// <summary>
    /// 发送支付成功
    /// </summary>
    public static void PayInfoSuccess(ConnectEventData data)
    {
        NetCommitDataInfo commitDataInfo = (NetCommitDataInfo)data;
        // Status 1 removes the sent head and rewrites storage as the remaining records joined by
        // '|'. Example: with a, b, c pending and a accepted, storage becomes "b|c". An empty list
        // clears storage and the pending flag.
        if (commitDataInfo.status == 1)
        {
            updatePayList.RemoveAt(0);
            PlayerDataUtil.LogError("pay-上传成功删除位置为0的===" + updatePayList.Count);
            if (updatePayList.Count > 0)
            {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                for (int i = 0; i < updatePayList.Count; i++)
                {
                    if (str.Length > 0)
                    {
                        str.Append("|");
                    }
                    str.Append(updatePayList[i]);
                }
                string info = str.ToString();
                PlayerDataUtil.LogError("pay-剩下未上传的数据为-=====" + str.ToString());
                PlayerDataUtil.SetPayInfo(info);
            }
            else
            {
                PlayerDataUtil.LogError("pay-全部上传完毕清空文件");
                PlayerDataUtil.SetPayInfo(string.Empty);
                isUpdatePayInfo = false;
            }
        }
        else
        {
            // Any other status keeps the head, so the same record is sent again after the 5000 ms
            // gap.
            Debug.Log("pay-服务器返回上传失败记录上传==" + commitDataInfo.status);
        }
        // Reopened for every status, which lets Update send the next record or the same one again.
        isAutoUpdatePayInfo = true;
    }

    public static void PayInfoFail(short code)
    {
        // A transport failure keeps the head record and re-raises both flags, so the upload is
        // retried after the 5000 ms gap.
        isUpdatePayInfo = true;
        isAutoUpdatePayInfo = true;
        Debug.Log("pay-上传失败再次上传上传");
    }


    /// <summary>
    /// 请求活动列表
    /// </summary>
    public static void RequestAllActive(UnityAction<ConnectEventData> success, UnityAction<short> fail,short id)
    {
        // The request body is built here from id rather than passed in by the caller.
        ConnectMessageEvents.StartConnectListening(NetOpCode.ACTIVE_LIST_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ACTIVE_LIST_RESPONSE, success);
        RequestServer(NetOpCode.ACTIVE_LIST_REQUEST, MessageSend.SetActive(id));
    }
    /// <summary>
    /// 请求邮件列表
    /// </summary>
    public static void RequestAllMail(UnityAction<ConnectEventData> success, UnityAction<short> fail)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.LOAD_MAIL_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.LOAD_MAIL_RESPONSE, success);
        RequestServer(NetOpCode.LOAD_MAIL_REQUEST, MessageSend.SetMail());
    }
    /// <summary>
    /// 请求领取邮件
    /// </summary>
    public static void RequestChangeMail(UnityAction<ConnectEventData> success, UnityAction<short> fail,long mailId)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.CHANGE_MAIL_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.CHANGE_MAIL_RESPONSE, success);
        RequestServer(NetOpCode.CHANGE_MAIL_REQUEST, MessageSend.SetChangeMail(mailId));
    }
    /// <summary>
    /// 验证激活码
    /// </summary>
    public static void RequestSecretKey(UnityAction<ConnectEventData> success, UnityAction<short> fail,string code)
    {
        // Follows the same pattern with literal opcodes: failure is reported on the number that is
        // sent, and the reply is expected on 701.
        ConnectMessageEvents.StartConnectListening(700, fail);
        ConnectMessageEvents.StartDataListening(701, success);
        RequestServer(700, MessageSend.SetSecretKey(code));
    }

    /// <summary>
    /// 请求关卡活动信息
    /// </summary>
    public static void RequestActiveMap(UnityAction<ConnectEventData> success, UnityAction<short> fail,long activeid)
    {
        ConnectMessageEvents.StartConnectListening(NetOpCode.ACTIVE_MAP_List_REQUEST, fail);
        ConnectMessageEvents.StartDataListening(NetOpCode.ACTIVE_MAP_List_RESPONSE, success);
        RequestServer(NetOpCode.ACTIVE_MAP_List_REQUEST, MessageSend.SetActiveMap(activeid));
    }

}
