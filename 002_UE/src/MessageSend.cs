/*
 * Builds outgoing request payloads for a Unity client and declares the classes that hold decoded
 * replies, along with the opcode and data-type constants. Each MessageSend method creates a new
 * IoBuffer, appends typed values in a fixed order and returns it. Several of them take the user
 * id, data version, platform id or version name from PlayerDataUtil rather than from parameters.
 * The Net* classes that extend ConnectEventData are plain field holders, and NetOpCode numbers
 * pair requests with responses. NetAllMissionInfo is the exception: it writes and restores task,
 * check-in, shop and energy state as one '$'-delimited string, reading and writing globals in
 * CommonTools, TimeShopManager, NewGiftManager, PlayerPrefs and DataEncryption.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stateless payload builders. Every call returns its own new buffer, so nothing is shared between
/// calls. Each method appends its values in a fixed order with fixed widths (short, int, long,
/// string), so changing the order or a type changes the bytes that are sent.
/// </summary>
public static class MessageSend
{
    //活跃通知
    public static IoBuffer SetActive(short type)
    {
        // The payload is only the two-byte type value, with no user id.
        IoBuffer buffer = new IoBuffer();
        buffer.PutShort(type);
        return buffer;
    }

	//用户登录
	//user User name.用户名
	//1设备唯一标识
	//2账户登录
	//int version 当前版本号
	public static IoBuffer SetLoginCommon(string user, short type, int version)
	{
		IoBuffer buffer = new IoBuffer();
		buffer.PutString(user);
		buffer.PutShort(type);
		buffer.PutInt(-1);
		return buffer;
	}

	//账户绑定
	//code:验证码
	//user: 手机 or 邮箱
	//password: 密码 type=0 null  为邮箱登录时进行验证: password 为加密后的邮箱 
	public static IoBuffer SetAccountBind(string code,string user,string password)
	{
		// Three strings are written in the order code, user, password; that order is the only
		// thing that tells the values apart.
		IoBuffer buffer = new IoBuffer();
		buffer.PutString(code);
		buffer.PutString(user);
		buffer.PutString(password);
		return buffer;
	}

	// 请求随机推荐的好友列表位置
	//     roleId
	public static IoBuffer SetFriendRecommend(long myid){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		return buffer;
	}

	// 获取好友列表
	public static IoBuffer SetFriendList(long myId,short begin,short totalNum){
		// begin and totalNum both go out as shorts after the 8-byte id, so each is limited to the
		// short range (at most 32767).
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myId);
		buffer.PutShort(begin);
		buffer.PutShort(totalNum);
		return buffer;
	}
	//好友添加       
	//roleId 自己ID
	//relationId 好友ID
	public static IoBuffer SetFriendAdd(long myid,long targetId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutLong(targetId);
		return buffer;
	}
	//同意请求
	//roleid 自己
	//relationid 好友
	public static IoBuffer SetAgreeFriendApply(long myId,long targetId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myId);
		buffer.PutLong(targetId);
		return buffer;
	}
	//同意好友帮助
	public static IoBuffer SetAgreeFriendHelp(long myId,string myName, int myIcon,long targetId,string mapId)
	{
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myId);
		buffer.PutString(myName);
		buffer.PutInt(myIcon);
		buffer.PutLong(targetId);
		buffer.PutString(mapId);
		return buffer;
	}
	//赠送体力       
	//roleId 自己ID
	//relationId 好友ID
	public static IoBuffer SetSendFriendPower(long myid,long targetId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutLong(targetId);
		return buffer;
	}
	//请求体力       
	//roleId 自己ID
	//relationId 好友ID
	public static IoBuffer SetTakeFriendPower(long myid,long targetId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutLong(targetId);
		return buffer;
	}

	//批量领取体力 roleid 自己
	public static IoBuffer SetTakeAllFriendPower(long myid){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		return buffer;
	}
	//批量赠送体力 roleid 自己
	public static IoBuffer SetSendAllFriendPower(long myid){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		return buffer;
	}
	//删除好友关系
	//roleId 自己ID
	//relationId 好友ID
	public static IoBuffer SetFriendDelete(long myid,long targetId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutLong(targetId);
		return buffer;
	}
	//查询用户
	public static IoBuffer SetFindFriend(long name){
		// The long parameter is written as is. No string lookup key is sent, whatever the
		// parameter is called.
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(name);
		return buffer;
	}
    //忽略好友
    public static IoBuffer SetIgnoreApply(long myid, long targetId)
    {
        IoBuffer buffer = new IoBuffer();
        buffer.PutLong(myid);
        buffer.PutLong(targetId);
        return buffer;
    }

    //拉取好友请求
    public static IoBuffer SetApplyFriendList(long myid, short begin, short total)
    {
        // Same layout as SetFriendList: an id, then a start position and a count, both as shorts.
        IoBuffer buffer = new IoBuffer();
        buffer.PutLong(myid);
        buffer.PutShort(begin);
        buffer.PutShort(total);
        return buffer;
    }

	public static IoBuffer setHelperList(long myid,string mapId){
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutString(mapId);
		return buffer;
	}
	public static IoBuffer setSeekHelp(long myid,long targetId,string mapId){
		// Both ids come before the map string, so the reader gets two longs and then a string.
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		buffer.PutLong(targetId);
		buffer.PutString(mapId);
        return buffer;
	}

    //批量添加好友
    public static IoBuffer SetApplyFriends(long myid, List<long> targetId)
    {
		// Layout is the sender id, a short count, then that many longs. The count must come first
		// so the reader knows how many ids follow. A null list throws NullReferenceException at
		// the Count read.
		IoBuffer buffer = new IoBuffer();
		buffer.PutLong(myid);
		// The cast to short keeps only the low 16 bits in an unchecked context; for example, 40000
		// ids would write -25536 while the loop still writes all 40000 longs.
		buffer.PutShort ((short)targetId.Count);
		for (int i = 0; i < targetId.Count; i++) {
			buffer.PutLong (targetId [i]);
		}
        return buffer;
    }

    //忽略所有的好友
    public static IoBuffer SetIgnoreAll(long myid)
    {
        IoBuffer buffer = new IoBuffer();
		buffer.PutLong (myid);
		return buffer;
    }

    //接受所有的好友
    public static IoBuffer SetAcceptAll(long myid, short num)
    {
        // num is sent as given. It is not taken from any list, so the caller decides what count
        // the request carries.
        IoBuffer buffer = new IoBuffer();
		buffer.PutLong (myid);
		buffer.PutShort (num);
		return buffer;
    }


    //上传数据 LUA用
    public static IoBuffer SetCommitUserData(short type, IoBuffer data)
    {
        // The layout is data version (int), type (short), the common block from PlayerDataUtil,
        // then the caller's data block if the type allows it. The version and common block are
        // always present, so the server receives them even for a base-only commit.
        IoBuffer buffer = new IoBuffer();


        buffer.PutInt(PlayerDataUtil.GetDataVersion());  //数据版本号
        buffer.PutShort(type);

        buffer.AddIoBuffer(PlayerDataUtil.GetCommonDataForPlay()); //公共参数
        // Only DataTypeBase (0) leaves out the caller's block. Any other value, including an OR of
        // several DatTypeNeed flags such as 2|4 = 6, appends data, so data must be non-null in
        // those cases.
        if (type != DatTypeNeed.DataTypeBase)
        {
            buffer.AddIoBuffer(data); //是否上传关卡数据
        }

        return buffer;
    }
    //公告
    public static IoBuffer SetNotice()
    {
        // Sends an empty buffer. The request carries no fields beyond whatever the transport adds.
        IoBuffer buffer = new IoBuffer();
        return buffer;
    }

    //版本号通知
    public static IoBuffer SetClientVersion()
    {
        IoBuffer buffer = new IoBuffer();
        // The platform id goes out as an int before the version name string.
        buffer.PutInt(PlayerDataUtil.GetPlatformId());//平台表示
        buffer.PutString(PlayerDataUtil.GetVersionName());
        return buffer;
    }


    //提交简单绑定账户
    public static IoBuffer SetBindUser(string tourst, string openid)
    {
        // Two strings, tourist name then openid, in that fixed order.
        IoBuffer buffer = new IoBuffer();
        buffer.PutString(tourst);//tourst用户名
        buffer.PutString(openid);//openid填写平台账户 方便索引查找
        return buffer;
    }



    //ios打卡 
    public static IoBuffer SetCheckIn()
    {
        IoBuffer buffer = new IoBuffer();
        // Unlike most builders, the user id here comes from PlayerDataUtil, so the caller passes
        // nothing.
        buffer.PutLong(PlayerDataUtil.GetUserId());
        return buffer;
    }
    //地图排行榜
    public static IoBuffer SetMapBillboard(string mapId)
    {
        IoBuffer buffer = new IoBuffer();
        // The user id goes first, then the map id string.
        buffer.PutLong(PlayerDataUtil.GetUserId());
        buffer.PutString(mapId);
        return buffer;
    }

    public static IoBuffer SetAllBillboard()
    {
        IoBuffer buffer = new IoBuffer();
        buffer.PutLong(PlayerDataUtil.GetUserId());
        return buffer;
    }

    //获取充值列表 type = 0砖石 =1实物 =2 超链接
    public static IoBuffer SetPayInfo(string data)
    {
        // The user id is always written first. What follows depends on the leading field of data,
        // and an unknown leading value leaves only the user id.
        IoBuffer buffer = new IoBuffer();
        buffer.PutLong(PlayerDataUtil.GetUserId());
        // Fields are separated by '!'. For example, "0!100!3!42!abc" gives
        // ["0","100","3","42","abc"]. Case "0" then writes marker 0, int 100, short 3, long 42,
        // string "abc" and a closing 0. A missing field throws IndexOutOfRangeException, and
        // non-numeric text makes Parse throw FormatException.
        var subdata = data.Split('!');
        switch (subdata[0])
        {
            case "0":
                buffer.Add(0);
                buffer.PutInt(int.Parse(subdata[1]));
                buffer.PutShort(short.Parse(subdata[2]));
                buffer.PutLong(long.Parse(subdata[3]));
                buffer.PutString(subdata[4]);
                buffer.Add(0);
                break;
            case "1":
                // Case "1" needs exactly two values after the marker: an int from subdata[1] and a
                // long from subdata[2].
                buffer.Add(1);
                buffer.PutInt(int.Parse(subdata[1]));
                buffer.PutLong(long.Parse(subdata[2]));
                break;
            case "2":
                // Case "2" adds nothing after the user id.
                break;
        }


        return buffer;

    }
    //调试账户登录用
    public static IoBuffer SetDebugLogin(long userId, int version)
    {
        IoBuffer buffer = new IoBuffer();
        // Unlike SetLoginCommon, this writes the caller's version argument directly after a
        // numeric user id.
        buffer.PutLong(userId);
        buffer.PutInt(version);
        return buffer;
    }

    //拉取邮件
    public static IoBuffer SetMail()
    {
        IoBuffer buffer = new IoBuffer();
        buffer.PutLong(PlayerDataUtil.GetUserId());
        return buffer;

    }
    //通知邮件状态改变 邮件ID 用户ID
    public static IoBuffer SetChangeMail(long mailId)
    {
        IoBuffer buffer = new IoBuffer();
        // The mail id comes before the user id here, which is the reverse of most builders in this
        // class.
        buffer.PutLong(mailId);
        buffer.PutLong(PlayerDataUtil.GetUserId());
        return buffer;
    }

    public static IoBuffer SetSecretKey(string code)
    {
        IoBuffer buffer = new IoBuffer();
        // The user id comes first, then the code string exactly as given.
        buffer.PutLong(PlayerDataUtil.GetUserId());
        buffer.PutString(code);
        return buffer;
    }

    //拉取活动地图
    public static IoBuffer SetActiveMap(long activeId)
    {
        IoBuffer buffer = new IoBuffer();
        // Two longs: the current user id, then the activity id.
        buffer.PutLong(PlayerDataUtil.GetUserId());
        buffer.PutLong(activeId);
        return buffer;
    }
}


//1:推荐好友
public class NetFriendRecommendList : ConnectEventData
{
    /// <summary>
    /// num and recommendList are separate fields. Nothing here keeps num equal to the array length,
    /// so readers should not assume one from the other.
    /// </summary>
    public short num; //推荐几个好友
    public NetFriendInfo[] recommendList; //推荐的好友列表

}

//2:请求好友
public class NetFriendList : ConnectEventData
{
    /// <summary>
    /// totalFriendNum and num are separate shorts; neither is tied to friendList.Length by this
    /// class.
    /// </summary>
    public short totalFriendNum;//好友总数量   
    public short num;//好友个数
    public NetFriendInfo[] friendList; //好友列表
}

//3:目标信息
public class NetFriendInfo
{
    public long id;
    public int icon;
    public string name;
    public short sendPowerNum; //送的 0是没有送 -1时限制 >0为正常
    public short takePowerNum;
    public long lastLoginTime;
    public short maxLineIndex;
    //0:为关系好友申请1:关系好友2:非关系好友
    public short applyType;
    public string mapId;
    public bool isHelper;
}
//5.请求添加好友返回成功or 失败
public class NetFriendAdd : ConnectEventData
{
	//0:已经存在 1：不存在
	public byte result;
}
//7:同意好友请求返回
public class NetAgreeFriendApply : ConnectEventData
{
    public byte result;//0：成功1：失败
}

//9:赠送体力返回
public class NetSendFriendPower : ConnectEventData
{
    public byte result;//0失败1成功
}

//11:请求体力返回
public class NetTakeFriendPower : ConnectEventData
{
    public short addPower;  //0失败>0领取体力个数
}

//13:批量领取体力返回
public class NetTakeAllFriendPower : ConnectEventData
{
    public short addPower;
}


//15:批量赠送体力返回
public class NetSendAllFriendPower : ConnectEventData
{
    public short sendNum;
}

//17:删除好友关系返回     
public class NetFriendDelete : ConnectEventData
{
    public byte result;//0失败1成功
}

//登录账户
public class NetAccountCreate : ConnectEventData
{
	//result 结果(0失败，1:成功)
	public byte result;
}

//登录账户成功
public class NetAccountLogin : ConnectEventData
{
	public sbyte loginResult;//0:成功 1:进行帐号绑定 
	public string devCode;    //校验码
	public short accountType; //登录账户类型 0设备 else 为第三方获取到的账号ID
	public sbyte isBind; // 是否有进行账户绑定  0没有 1 有
	public long currentServerTime;
	public NetRoleInfo role;

    public bool isPay = false;//是否是充值礼包
    public short levelActiveNum; //获取的是没有领的关卡礼包
    public short shopActiveNum;                                
	/// <summary>
	/// Logs the login fields through Debug.Log and returns an empty string, so its return value is
	/// not useful for string concatenation. It also calls role.ToString(), so role must be non-null
	/// or this throws.
	/// </summary>
	public override string ToString ()
	{
		Debug.Log ("loginResult=" + loginResult + ",devCode=" + devCode + ",accountType=" 
		                                                  + accountType + ",isBind=" + isBind + ",currentServerTime=" + currentServerTime);
		this.role.ToString ();
		return string.Empty;
	}
}

//玩家角色信息
public class NetRoleInfo
{
    public int clientKey; //客户端随机秘钥key
    public int dataVersion;
    public long roleId;
    public long userAccount;//用户账号ID
    public short icon;      //玩家头像
    public short level;  //玩家等级
    public string roleName;//user's  name
    public short power;  //体力
    public int diamond;  //钻石个数
    public int star;  //玩家拥有的星个数

    public string heroData;
    public string itemData;
    public string taskData;
    public long clientTime; //clientDate
    public short maxMainLineIndex;
    public short sceneMark;  //current Scene Mark

    public string lastMap;
    public int totalCup;
    public int currentCup;

    //开放4个字符串存储格式
    public string extendData1;
    public string extendData2;
    public string extendData3;
    public string extendData4;



    //存储地图打关信息
    public short mapSize;
    public List<NetMapInfo> maps;

    /// <summary>
    /// Logs the role fields and each map, then returns an empty string.
    /// </summary>
    public override string ToString()
    {

        Debug.Log("roleId=" + roleId + ",roleName=" + roleName + ",power=" + power + ",diamond=" + diamond + ",star=" + star + ",heroData=" + heroData +
            ",itemData=" + itemData + ",taskData=" + taskData + ",clientTime=" + clientTime + ",maxMainLineIndex=" + maxMainLineIndex + ",sceneMark=" + sceneMark +
            ",lastMap=" + lastMap + ",totalCup=" + totalCup + ",currentCup=" + currentCup + ",mapSize=" + mapSize);

        // The loop runs mapSize times and indexes maps directly, so maps must be non-null and hold
        // at least mapSize entries whenever mapSize > 0. A zero or negative mapSize skips the
        // loop.
        if (mapSize > 0)
        {
            for (int i = 0; i < mapSize; i++)
            {
                maps[i].ToString();
            }
        }


        return string.Empty;
    }


}

//地图信息 
public class NetMapInfo
{
    public long id;
    public string mapId;
    public short star;
    public int score;
    public sbyte lockStatus;
    public long updateTime;
    public override string ToString()
    {
        Debug.Log("mapId=" + mapId + ",star=" + star + ",score=" + score + ",lockStatus=" + lockStatus + ",updateTime=" + updateTime);
        return string.Empty;
    }
}


//账户绑定回复
public class NetAccountBind : ConnectEventData
{
	public byte bindStatus;// 0:绑定成功 1：绑定失败
}

//人物信息集合
public class NetFindFriendList : ConnectEventData
{
    /// <summary>
    /// friendNum is a byte, so the count it reports can only be 0 to 255, whatever the array
    /// length.
    /// </summary>
    public byte friendNum;//返回的ta 个数
    public NetFriendInfo[] friend;  //搜索到的好友
}

//好友忽略回复
public class NetIgnoreFriend : ConnectEventData
{
    public short ignoreNum; //1 忽略列表
}

//全部忽略返回
public class NetIgnoreAllFriend : ConnectEventData
{
    public short ignoreNum; //忽略所有个数
}

public class NetAcceptAllFriend : ConnectEventData
{
    /// <summary>
    /// acceptNum and acceptId.Length are separate values; this class does not check that they
    /// match.
    /// </summary>
    public short acceptNum; //满足条件接受好友个数
    public long[] acceptId; //接受的好友id列表
}

//好友申请列表
public class NetApplyFriendList : ConnectEventData
{
    public short friendNum;//好友总数量    
    public NetFriendInfo[] friend; //好友列表	
}


//关卡解锁列表
public class NetHelperList : ConnectEventData
{
    public string mapId; //关卡ID
    public string unlockInfo;//其他被帮助过
}


//寻求帮助
public class NetSeekHelp : ConnectEventData
{
    public byte result;//0:成功 1失败，包括（已经超过单次请求上限/关卡未解锁/等级不满足）
}


//批量添加好友
public class NetApplyAddFriends : ConnectEventData
{
    /// <summary>
    /// applyNum and applyFriendId are independent fields, the same pattern as the other
    /// count-plus-array replies.
    /// </summary>
    public short applyNum; //添加的数量
    public long[] applyFriendId;  //添加的好友Id
}

//公告
public class NetAllNotice : ConnectEventData
{
    public short noticeNum; //公告数量    
    public NetNoticeInfo[] notice; //公告列表	
}
public class NetNoticeInfo
{
    public string title;
    public string content;
}

//版本
public class NetAllVersion : ConnectEventData
{
    public short num; //版本数量    
    public NetVersionInfo[] versionInfo; //版本列表	
}
public class NetVersionInfo
{
    public string version;
    public string content;
    public string updateUrl;
    public sbyte force;
}

//10003全部任务完成信息
public class NetAllMissionInfo : ConnectEventData
{
    //之前的任务列表
    public short num;
    public NetMissionInfo[] MissionInfo;

    //之前任务对应的收集
    public short changeNum;
    public NetChangeInfo[] ChangeInfo;

    /// <summary>
    /// Produces the save string that FromToString reads back. Sections are split by '$': missions
    /// and changes, clock-in, FirstCome, shop gifts, IsFirstCome, then energy check. Both arrays
    /// must be non-null, because foreach over a null array throws.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;
        //之前的任务拼接
        foreach (var item in MissionInfo)
        {
            // Each mission becomes "id,index,whole,count+" with whole as "1" or "0". For example,
            // id 100, index 1, whole, count 20 gives "100,1,1,20+". count is written even when
            // whole is 0, and the reader then ignores it.
            result += item.missionid + "," + item.index + "," + (item.IsWhole ? "1" : "0") + "," + item.count + "+";

        }

        string changeText = string.Empty;
        //之前任务对应的收集拼接
        foreach (var item in ChangeInfo)
        {
            // Each change entry becomes "id,index+". The trailing '+' leaves an empty last piece
            // after a split, and the reader's Length - 1 counts depend on that.
            changeText += item.Changeid + "," + item.index + "+";
        }



        // The '-' separates the mission list from the change list inside section 0. The clock-in
        // pair is then written as "active,count" in section 1 and FirstCome in section 2.
        result += "-" + changeText + "$" + CommonTools.ClockInActive + "," + CommonTools.ClockInCount + "$" + CommonTools.FirstCome + "$";

        // Every shop entry ends with 'z', for example "5,3,2z7,0,2z". This is why FromToString
        // takes its 'z' branch for strings made here.
        foreach (var itemData in CSVDataInfo.TimeShopMsgInfos)
        {
            int num = TimeShopManager.GetGiftLastTime(itemData.ID, itemData.Buycount);
            result += itemData.ID + "," + num + "," + TimeShopManager.GiftVersion + "z";
        }
        result = result + "$" + NewGiftManager.IsFirstCome;

        // Both energy values are read from DataEncryption. The time falls back to the current time
        // in milliseconds when no value is stored, so section 5 always has two fields.
        int checkCount = DataEncryption.Get<int>(EnergyInfo.infKeyTime, 0);
        long checkTime = DataEncryption.Get<long>(EnergyInfo.curTimeKey, PlayerDataUtil.DateTimeNowToMillisecond());
        result = result + "$" + checkCount + "," + checkTime;


        return result;
    }

    //FromToString 格式为100,1,1,20,200,20,0，第一位为任务ID
    public void FromToString(string data)
    {
        // A null or empty string returns right after the log and before any global state changes.
        Debug.Log(data);
        if (string.IsNullOrEmpty(data)) return;
        try
        {
            // allInfo[0] holds missions and changes. Indexes 1 to 5 are optional and are only read
            // when the split produced that many sections.
            string[] allInfo = data.Split('$');
            if (allInfo.Length > 0)
            {

                if (allInfo.Length > 1)
                {
                    string[] checkInData = allInfo[1].Split(',');
                    // Both clock-in values are set only when at least two comma fields exist. A
                    // single field leaves CommonTools unchanged.
                    if (checkInData.Length > 1)
                    {
                        CommonTools.ClockInActive = int.Parse(checkInData[0]);
                        CommonTools.ClockInCount = int.Parse(checkInData[1]);
                    }
                }

                if (allInfo.Length > 2)
                {
                    CommonTools.FirstCome = int.Parse(allInfo[2]);
                }


                if (allInfo.Length > 3)
                {
                    if (allInfo[3].Contains("z"))
                    {
                        string[] shopItem = allInfo[3].Split('z');
                        // The loop stops at Length - 1 because the trailing 'z' leaves an empty
                        // last piece. For example, "5,3,2z7,0,2z" sets Gift5=3 and Gift7=0, and
                        // GiftVersion ends as the last entry's value, 2.
                        for (int i = 0; i < shopItem.Length - 1; i++)
                        {
                            string[] shopNumItem = shopItem[i].Split(',');
                            PlayerPrefs.SetInt("Gift" + shopNumItem[0], int.Parse(shopNumItem[1]));
                            TimeShopManager.GiftVersion = int.Parse(shopNumItem[2]);
                        }
                    }
                    else
                    {
                        // Without any 'z' the section is a single "id,value,version" entry. Here
                        // the stored PlayerPrefs value is value minus 1, for example "5,3,2"
                        // stores Gift5=2.
                        string[] shopData = allInfo[3].Split(',');

                        if (shopData.Length > 1)
                        {
                            PlayerPrefs.SetInt("Gift" + shopData[0], int.Parse(shopData[1]) - 1);
                        }
                        if (shopData.Length > 2)
                        {
                            TimeShopManager.GiftVersion = int.Parse(shopData[2]);
                        }
                    }
                }
                if (allInfo.Length > 4)
                {
                    NewGiftManager.IsFirstCome = int.Parse(allInfo[4]);
                }

                if (allInfo.Length > 5)
                {
                    string[] checkTime = allInfo[5].Split(',');
                    if (checkTime.Length > 1)
                    {
                        Debug.Log(checkTime[0] + "," + checkTime[1]);
                        // Each energy value has its own try, so a bad count falls back to 0 and a
                        // bad time falls back to PlayerDataUtil.GetNowTime() without stopping the
                        // rest of the parse.
                        try
                        {
                            DataEncryption.Set<int>(EnergyInfo.infKeyTime, int.Parse(checkTime[0]));
                        }
                        catch (Exception)
                        {
                            DataEncryption.Set<int>(EnergyInfo.infKeyTime, 0);
                        }
                        try
                        {
                            DataEncryption.Set<long>(EnergyInfo.curTimeKey, long.Parse(checkTime[1]));
                        }
                        catch (Exception)
                        {
                            DataEncryption.Set<long>(EnergyInfo.curTimeKey, PlayerDataUtil.GetNowTime());
                        }
                    }
                }


                //服务器新传送过来的做处理
                string[] str = allInfo[0].Split('-');

                // Sections 1 to 5 are applied before this point, so if mission parsing throws,
                // those globals stay changed while the mission state below does not.
                string[] newStr = str[0].Split('+');
                // The trailing '+' makes Length one more than the entry count. For example,
                // "100,1,1,20+101,2,0,0+" gives 3 pieces and num = 2. An empty mission list gives
                // one empty piece and num = 0.
                num = (short)(newStr.Length - 1);
                this.MissionInfo = new NetMissionInfo[num];

                for (int i = 0; i < num; i++)
                {
                    string[] itemData = newStr[i].Split(',');

                    NetMissionInfo missionInfo = new NetMissionInfo();
                    missionInfo.missionid = int.Parse(itemData[0]);
                    missionInfo.index = int.Parse(itemData[1]);

                    // count is parsed only for whole missions. Other entries keep count at 0 and
                    // need only three fields.
                    if (int.Parse(itemData[2]) == 1)
                    {
                        missionInfo.IsWhole = true;
                        missionInfo.count = int.Parse(itemData[3]);
                    }
                    else
                    {
                        missionInfo.IsWhole = false;
                    }

                    this.MissionInfo[i] = missionInfo;
                }




                // The change list is the text after the first '-' (none without one).
                newStr = str.Length > 1 ? str[1].Split('+') : new string[1];

                // With no '-' the single null element gives changeNum 0, so ChangeInfo becomes an
                // empty array and no change entries are applied.
                changeNum = (short)(newStr.Length - 1);
                this.ChangeInfo = new NetChangeInfo[changeNum];

                for (int i = 0; i < changeNum; i++)
                {
                    string[] itemData = newStr[i].Split(',');
                    NetChangeInfo changeInfo = new NetChangeInfo();
                    // Entries with fewer than two fields stay at Changeid 0 and index 0 but are
                    // still stored and later passed to SetMissionLastTime.
                    if(itemData.Length > 1)
                    {
                        changeInfo.Changeid = int.Parse(itemData[0]);
                        changeInfo.index = int.Parse(itemData[1]);
                    }
                    
                    ChangeInfo[i] = changeInfo;
                }






                // Mission state goes to CommonTools only after both arrays have been fully built,
                // so a format error in either list applies none of them.
                for (int i = 0; i < num; i++)
                {
                    NetMissionInfo item = MissionInfo[i];
                    CommonTools.SetMissionMsg(item.missionid, item.index);
                    if (item.IsWhole)
                    {
                        CommonTools.MisiionSetValue(item.missionid, item.count);
                    }
                }

                for (int i = 0; i < changeNum; i++)
                {
                    NetChangeInfo item = ChangeInfo[i];
                    CommonTools.SetMissionLastTime(item.Changeid, item.index);
                }

            }
        }
        catch (Exception e)
        {
            // Any exception that escapes the inner blocks is logged here and not rethrown. The
            // caller gets no signal that the state may be partly applied.
            Debug.LogError(e.ToString() + "--异常");
        }
    }
}

public class NetMissionInfo
{
    public int missionid;//任务ID
    public int index;//位置
    public bool IsWhole;
    public int count;
}

public class NetChangeInfo
{
    public int Changeid;//任务ID
    public int index;//动态任务位置
}


//10图 签到信息， 没有参数，客户端自己保持 checkToday...
public class NetCheckInInfo : ConnectEventData
{
    public long roleId;
    public sbyte status;//0:代表图空白
    public sbyte isCheckInToday;       //0:没签到 1:签到，括号表示客户端保持字段
    public short monthCheckNum;    //总签到天数
    public short dayOfMonth;        //保留字段当月天数
    public short continueNum;        //当月持续签到天数
    public short totalNum;        //总的签到天数
    public short currentMonthMaxDay;  //当前月份的总天数
}

//1001 数据提交回报
public class NetCommitDataInfo : ConnectEventData
{
    public sbyte status;//0 数据存储成功 1 数据存储失败
}

//3001关卡排行榜
public class NetMapRankingInfo : ConnectEventData
{
    public short num;//好友总数量    
    public List<NetMapRankingItem> items; //排行榜列表	
}

public class NetMapRankingItem : IComparable<NetMapRankingItem>
{
    public long roleId;
    public short icon;
    public string roleName;
    public int score;
    /// <summary>
    /// Sorts by score from highest to lowest. For scores 50 and 80, 50.CompareTo(80) returns 1, so
    /// List.Sort places the 80 entry first. Equal scores compare as 0, and a null argument throws
    /// NullReferenceException.
    /// </summary>
    public int CompareTo(NetMapRankingItem a)
    {
        if (score < a.score)
        {
            return 1;
        }
        else if (score == a.score)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
}

//3003总排行榜
public class NetAllRankingInfo : ConnectEventData
{
    public short num;//总数量(20个包含自己）    
    public List<NetAllRankingItem> items; //排行榜列表
}
public class NetAllRankingItem
{
    public long roleId;
    public string roleName;
    public short icon;
    public short star;
    public short maxLineIndex;
    public short totalCup;
}


//11003充值列表数据
public class NetAllActiveInfo : ConnectEventData
{
    public short activeNum; //活动列表个数    
    public List<NetActiveInfo> actives; //活动列表
    /// <summary>
    /// Logs activeNum and each activity, then returns an empty string. actives must hold at least
    /// activeNum entries or the indexing throws.
    /// </summary>
    public override string ToString()
    {
        Debug.Log("activeNum=" + activeNum);
        for (int i = 0; i < activeNum; i++)
        {
            actives[i].ToString();
        }
        return string.Empty;
    }
}

//单个活动数据
public class NetActiveInfo
{
    public long id;
    public string configId;
    public string details;
    public long startTime;
    public long endTime;
    public int activeType;
    public override string ToString()
    {
        Debug.Log("id=" + id + ",configId=" + configId + ",details=" + details + ",startTime=" + startTime + ",endTime=" + endTime + ",activeType=" + activeType);
        return string.Empty;
    }
}

//获取邮件列表
public class NetAllMailInfo : ConnectEventData
{
    public short num;
    public List<NetMailInfo> mails;

}

//邮件数据
public class NetMailInfo
{
    public long mailId;//唯一ID
    public long fromId;//发件人id 客户端显示管理员 else显示ID对应的名称和头像
    public string fromeName;
    public sbyte fromeIcon;
    public long toId;//收信人id 与当前账户ID一致

    public string title;//标题
    public string context;//主要内容
    public string attachmentId;//附件对象id
    public int attachmentNum;//附件的数量
    public sbyte invalid;//0:可用 1:过期 

}
//通知邮件改变状态回应
public class NetChangeMailInfo : ConnectEventData
{
    public sbyte status;//状态 0:改变成功 1：改变失败
}

//卡密使用回应
public class NetSecretKeyInfo : ConnectEventData
{
    public sbyte status;		//状态 0:成功 1：失败 2:未使用 3卡密过期
    public string rewardId;	//奖励ID
    public int rewardNum;		//奖励数量
}

public class NetAllActiveMapInfo : ConnectEventData
{
    //{"0":50},{"1":150}
    public short num;
    public List<NetActiveMapInfo> maps;
}

public class NetActiveMapInfo
{
    public string mapId;
    public int score;
    public short start;
}

//新的消息码(暂时只定义长连接的消息码)
public class NetOpCode
{
    //公共
    public const short SESSION_KEY_SERVER = 100;    //服务器密钥
    public const short ERROR_CODE = 101;            //错误码返回

    //必要的请求
    public const short LOAD_NOTICE_REQUEST = 150;        //加载公告
    /// <summary>
    /// Apart from the two common codes above, most requests use an even number and their response
    /// is the next odd number, as with 150 and 151.
    /// </summary>
    public const short LOAD_NOTICE_RESPONSE = 151;        //加载公告回复

    public const short LOAD_PATCH_REQUEST = 160;        //请求补丁服务器地址
    public const short LOAD_PATCH_RESPONSE = 161;        //请求补丁服务器地址回复

    //账户登录
    public const short ACCOUNT_LOGIN_REQUEST = 208;     //账户登录请求
    /// <summary>
    /// The simple login request (204) has no response code of its own in this class.
    /// </summary>
    public const short ACCOUNT_LOGIN_SIMPLE_REQUEST = 204;     //账户登录请求
    public const short ACCOUNT_LOGIN_RESPONSE = 209;     //账户登录回复
    public const short ACCOUNT_BIND_REQUEST = 206;     //账户绑定
    public const short ACCOUNT_BIND_RESPONSE = 207;     //账户绑定回应

    //好友以及体力请求
    public const short RECOMMEND_FRIEND_REQUEST = 400;     //1随机推荐的"可添加好友列表"请求
    public const short RECOMMEND_FRIEND_RESPONSE = 401;     //1随机推荐的"可添加好友列表"返回
    public const short BROWSE_FRIEND_LIST_REQUEST = 402;     //2好友列表请求
    public const short BROWSE_FRIEND_LIST_RESPONSE = 403;     //2好友列表返回
    public const short CREATE_RELATION_REQUEST = 404;     //3关系列表请求
    public const short CREATE_RELATION_RESPONSE = 405;     //3关系列表返回
    public const short AGREE_CREATE_RELATION_REQUEST = 406;     //3关系同意请求
    public const short AGREE_CREATE_RELATION_RESPONSE = 407;  //3关系同意列表
    public const short GIVE_ENERGY_TO_FRIEND_REQUEST = 408;     //赠送体力
    public const short GIVE_ENERGY_TO_FRIEND_RESPONSE = 409;
    public const short TAKE_ENERGY_FROM_FRIEND_REQUEST = 410;     //请求体力
    public const short TAKE_ENERGY_FROM_FRIEND_RESPONSE = 411;
    public const short TAKE_ENERGY_BATCH_REQUEST = 412;     //收取正常体力
    public const short TAKE_ENERGY_BATCH_RESPONSE = 413;
    public const short GIVE_ENERGY_BATCH_REQUEST = 414;    //赠送体力  
    public const short GIVE_ENERGY_BATCH_RESPONSE = 415;
    public const short DELETE_RELATION_REQUEST = 416;    //关系删除
    public const short DELETE_RELATION_RESPONSE = 417;
    public const short FIND_ROLE_BY_ROLE_NAME_REQUEST = 418;    //名字查找Role
    public const short FIND_ROLE_BY_ROLE_NAME_RESPONSE = 419;
    public const short IGNORE_ALL_REQUEST = 420;    //忽略所有
    public const short IGNORE_ALL_RESPONSE = 421;
    public const short IGNORE_SINGLE_REQUEST = 422;    //忽略单个
    public const short IGNORE_SINGLE_RESPONSE = 423;
    public const short AGREE_BATCH_RELATION_REQUEST = 424;    //接受所有好友请求
    public const short AGREE_BATCH_RELATION_RESPONSE = 425;
    public const short APPLY_BATCH_RELATION_REQUEST = 426;    //批量添加好友
    public const short APPLY_BATCH_RELATION_RESPONSE = 427;
    public const short SENDPOWER_BATCH_RELATION_REQUEST = 428; //批量赠送体力
    public const short SENDPOWER_BATCH_RELATION_RESPONSE = 429;
    public const short BROWSE_FRIENDAPPLY_LIST_REQUEST = 430;   //好友申请列表
    public const short BROWSE_FRIENDAPPLY_LIST_RESPONSE = 431;
    public const short MAP_UNLOCK_REQUEST = 432;   //关卡解锁
    public const short MAP_UNLOCK_RESPONSE = 433;
    public const short APPLY_MAPUNLOCK_REQUEST = 434;   //申请通关后被通知解锁
    public const short APPLY_MAPUNLOCK_RESPONSE = 435;
    public const short CHECK_MAP_INFO_REQUEST = 436;   //从服务器拉取关卡信息
    public const short CHECK_MAP_INFO_RESPONSE = 437;   //从服务器拉取关卡一回复
    //关卡数据和钻石数据
    public const short ROLE_COMMIT_MAP_DATA_REQUEST = 500;   //提交数据 地图信息和角色信息
    public const short ROLE_COMMIT_MAP_DATA_RESPONSE = 501;

    //签到请求
    public const short ROLE_CHECKIN_REQUEST = 520;   //role签到请求
    /// <summary>
    /// The check-in codes differ from that pattern: 520 and 521 are both requests and share
    /// response 522.
    /// </summary>
    public const short ROLE_SUPPLEMENT_CHECKIN_REQUEST = 521;   //role补签请求
    public const short ROLE_CHECKIN_RESPONSE = 522;   //role签到回报

    public const short ROLE_CHECKIN_UI_REQUEST = 530;   //role签到界面请求
    public const short ROLE_CHECKIN_UI_RESPONSE = 531;   //role签到界面回报


    public const short GET_FRIEND_SCORE_REQUEST = 550;  //关卡积分请求
    public const short GET_FRIEND_SCORE_RESPONSE = 551;  //关卡积分回报 

    public const short GET_FRIEND_RANKING_REQUEST = 560;  //好友积分排行榜请求
    public const short GET_FRIEND_RANKING_RESPONSE = 561;  //好友积分排行榜回报

    //充值相关
    public const short PAY_LIST_REQUEST = 600;  //充值列表请求
    public const short PAY_LIST_RESPONSE = 601;  //充值列表回报 

    //10003获取活动请求
    public const short ACTIVE_LIST_REQUEST = 602;   //活动列表请求
    public const short ACTIVE_LIST_RESPONSE = 603;   //活动列表返回

    //获取活动关卡请求
    public const short ACTIVE_MAP_List_REQUEST = 610;   //活动关卡请求
    public const short ACTIVE_MAP_List_RESPONSE = 611;  //活动关卡列表返回

    //卡密使用功能
    public const short SECRET_KEY_REQUEST = 700;   //卡密使用请求
    public const short SECRET_KEY_RESPONSE = 701;


    //邮件相关
    public const short LOAD_MAIL_REQUEST = 710;  //邮件请求
    public const short LOAD_MAIL_RESPONSE = 711;  //邮件回报 

    public const short CHANGE_MAIL_REQUEST = 720;  //邮件状态改变请求
    public const short CHANGE_MAIL_RESPONSE = 721;  //邮件状态回报 
}

public class DatTypeNeed
{
    //数据提交用
    public const short DataTypeBase = 0;
    /// <summary>
    /// Every value other than DataTypeBase is a distinct power of two up to 512, so several can be
    /// OR-ed into one short type. Only DataTypeBase (0) makes SetCommitUserData leave out its data
    /// block.
    /// </summary>
    public const short DataTypeCommon = 1; //上传用户时候需要
    public const short DataTypeMap = 2;

    public const short DataTypeHero = 4;
    public const short DataTypeItem = 8;
    public const short DataTypeItemOther = 16;

    public const short DataTypeDiamon = 32;

    public const short DataTypeExtendData1 = 64;
    public const short DataTypeExtendData2 = 128;
    public const short DataTypeExtendData3 = 256;
    public const short DataTypeExtendData4 = 512;

}

public class StringDataVersion
{
    /// <summary>
    /// These are static fields, not const, so other code can reassign them at run time; each holds
    /// a short tag text.
    /// </summary>
    public static string HeroDataVersion = "<2>";
    public static string ItemDataVersion = "<3>";
    public static string MissionDataVersion = "<1>";
    public static string ExtendsData1 = "<3>";
}
