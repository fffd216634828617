/*
 * Turns one framed server reply held in an IoBuffer into a typed ConnectEventData. ParseData lets
 * DecodeHead skip ahead to the two marker bytes and read the frame length and opcode, then
 * dispatches on the opcode to a parser that reads the body fields in a fixed wire order using
 * IoBuffer's big-endian getters. ParseData returns null when the header is incomplete or the
 * opcode has no case. Most parsers read a count followed by that many records, and allocate the
 * array or list only when the count is positive, so an empty reply leaves it null. LoginAccount
 * also copies a few values into PlayerDataUtil statics while parsing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MessageReceive
{

    public static ConnectEventData ParseData(IoBuffer buffer)
    {
        short code = DecodeHead(buffer);
        // -1 is DecodeHead's result for too few bytes. The header bytes it had already read stay
        // consumed.
        if (code == -1)
        {
            return null;
        }

        switch (code)
        {
            case NetOpCode.ACCOUNT_LOGIN_RESPONSE:
                return LoginAccount(code, buffer);
            case NetOpCode.ACCOUNT_BIND_RESPONSE:
                return BindAccount(code, buffer);
            case NetOpCode.RECOMMEND_FRIEND_RESPONSE:
                return RecommendFriend(code, buffer);
            case NetOpCode.BROWSE_FRIEND_LIST_RESPONSE:
                return BrowseFriendList(code, buffer);
            case NetOpCode.CREATE_RELATION_RESPONSE:
                return CreateRelation(code, buffer);
            case NetOpCode.AGREE_CREATE_RELATION_RESPONSE:
                return AgreeCreateRelation(code, buffer);
            case NetOpCode.GIVE_ENERGY_TO_FRIEND_RESPONSE:
                return GiveEnergyFriend(code, buffer);
            case NetOpCode.TAKE_ENERGY_FROM_FRIEND_RESPONSE:
                return TakeEnergyFriend(code, buffer);
            case NetOpCode.TAKE_ENERGY_BATCH_RESPONSE:
                return TakeEnergyBatch(code, buffer);
            case NetOpCode.GIVE_ENERGY_BATCH_RESPONSE:
                return GiveEnergyBatch(code, buffer);
            case NetOpCode.DELETE_RELATION_RESPONSE:
                return DeleteRelation(code, buffer);
            case NetOpCode.FIND_ROLE_BY_ROLE_NAME_RESPONSE:
                return FindFriendByName(code, buffer);
            case NetOpCode.ROLE_COMMIT_MAP_DATA_RESPONSE:
                return CommitMapData(code, buffer);
            case NetOpCode.IGNORE_SINGLE_RESPONSE:
                return IgnoreFriendApply(code, buffer);
            case NetOpCode.IGNORE_ALL_RESPONSE:
                return IgnoreAllFriendApply(code, buffer);
            case NetOpCode.BROWSE_FRIENDAPPLY_LIST_RESPONSE:
                return ApplyFriendList(code, buffer);
            case NetOpCode.CHECK_MAP_INFO_RESPONSE:
                return HelperList(code, buffer);
            case NetOpCode.MAP_UNLOCK_RESPONSE:
                return SeekHelp(code, buffer);
            case NetOpCode.APPLY_BATCH_RELATION_RESPONSE:
                return ApplyAddFriends(code, buffer);
            case NetOpCode.AGREE_BATCH_RELATION_RESPONSE:
                return AcceptAllFriends(code, buffer);

            case NetOpCode.LOAD_NOTICE_RESPONSE:
                return AllNotice(code, buffer);
            case NetOpCode.LOAD_PATCH_RESPONSE:
                return AllVersion(code, buffer);
            case NetOpCode.ROLE_CHECKIN_RESPONSE:
                return CheckIn(code, buffer);
            case NetOpCode.ROLE_CHECKIN_UI_RESPONSE:
                return CheckInUI(code, buffer);
            case NetOpCode.GET_FRIEND_SCORE_RESPONSE:
                return MapBillboard(code, buffer);
            case NetOpCode.GET_FRIEND_RANKING_RESPONSE:
                return AllBillboard(code, buffer);
            // This reply reuses CommitMapData, so its body is read as one status byte into a
            // NetCommitDataInfo.
            case NetOpCode.PAY_LIST_RESPONSE:
                return CommitMapData(code, buffer);
            case NetOpCode.ACTIVE_LIST_RESPONSE:
                return AllActive(code, buffer);
            case NetOpCode.LOAD_MAIL_RESPONSE:
                return AllMail(code, buffer);
            case NetOpCode.CHANGE_MAIL_RESPONSE:
                return ChangeMail(code, buffer);
            case NetOpCode.SECRET_KEY_RESPONSE:
                return SecretKey(code, buffer);
            case NetOpCode.ACTIVE_MAP_List_RESPONSE:
                return ActiveMap(code, buffer);
            // Replies with this opcode are built as a NetAgreeFriendApply holding one result byte.
            case NetOpCode.APPLY_MAPUNLOCK_RESPONSE:
                return ApplyMapUnlock(code, buffer);
            // Unknown opcodes yield null without reading the body.
            default:
                return null;
        }
    }

    /// <summary>
    /// 头部信息解析
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    private static short DecodeHead(IoBuffer buffer)
    {
        //判断内容长度是否符合要求
        while (true)
        {
            // Scans for 0x55 followed by 0x41, dropping any bytes before them. For example, 0x10
            // 0x55 0x41 drops 0x10 and then matches. A 0x55 whose next byte is not 0x41 costs both
            // bytes, and scanning resumes after them. Fewer than two remaining bytes returns -1.
            if (buffer.GetSize() < 2)
            {
                return -1;
            }

            // GetByte returns sbyte, so the cast back to byte lets the marker compare as an
            // unsigned value.
            byte start = (byte) buffer.GetByte();
            if (start == 0x55)
            {
                byte end = (byte) buffer.GetByte();
                if (end == 0x41)
                {
                    break;
                }
            }
        }

        if (buffer.GetSize() < 4)
        {
            return -1;
        }

        // The frame length is a 4-byte big-endian int.
        int len = buffer.GetInt();

        if (buffer.GetSize() < 2)
        {
            return -1;
        }

        short code = buffer.GetShort();//状态值先返回

        // The check treats len as including the 8 header bytes already read (2 marker, 4 length, 2
        // opcode), so the body needs len - 8 more. For example, len 20 requires at least 12
        // remaining bytes. Extra queued bytes are allowed.
        if (buffer.GetSize() < len - 8)
        {
            return -1;
        }

        return code;
    }

    /// <summary>
    /// The body is a single result byte.
    /// </summary>
    public static ConnectEventData CreateAccount(short code, IoBuffer buffer)
    {
        NetAccountCreate data = new NetAccountCreate();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    /// <summary>
    /// Only loginResult 1 is followed by a body. Any other value returns with just the result,
    /// leaving role and the later fields unset.
    /// </summary>
    public static ConnectEventData LoginAccount(short code, IoBuffer buffer)
    {
        NetAccountLogin data = new NetAccountLogin();
        data.m_opCode = code;
        data.loginResult = buffer.GetByte();
        if (data.loginResult != 1)
        {
            return data;
        }
        data.devCode = buffer.GetString();

        data.accountType = buffer.GetShort();
        data.isBind = buffer.GetByte();
        // Server time in the same unit as the client clock; GameLoginUtil uses it for the clock
        // offset and the daily reset.
        data.currentServerTime = buffer.GetLong();

        NetRoleInfo role = new NetRoleInfo();
        // These four role fields are read on every successful login. The profile block below is
        // read only when hasData is 1.
        role.clientKey = buffer.GetInt();
        role.dataVersion = buffer.GetInt();
        role.roleId = buffer.GetLong();
        role.userAccount = buffer.GetLong();
        // A flag byte. Any value other than 1 means the profile block is absent, and the next
        // bytes are the trailing isPay byte and the two counts.
        sbyte hasData = buffer.GetByte();
        if (hasData == 1)
        {
            role.icon = buffer.GetByte();
            role.level = buffer.GetByte();
            role.roleName = buffer.GetString();
            role.power = buffer.GetShort();
            role.diamond = buffer.GetInt();
            role.star = buffer.GetInt();
            role.heroData = buffer.GetString();
            role.itemData = buffer.GetString();
            role.taskData = buffer.GetString();
            role.clientTime = buffer.GetLong();
            role.maxMainLineIndex = buffer.GetShort();
            role.sceneMark = buffer.GetShort();
            role.lastMap = buffer.GetString();
            role.totalCup = buffer.GetInt();
            role.currentCup = buffer.GetInt();
            role.extendData1 = buffer.GetString();
            role.extendData2 = buffer.GetString();
            role.extendData3 = buffer.GetString();
            role.extendData4 = buffer.GetString();
            // Map records follow the count. Each holds a mapId string, a star short, a score int
            // and a lockStatus byte. With a count of 0 or below, maps stays unassigned and no
            // records are read.
            role.mapSize = buffer.GetShort();
            if(role.mapSize > 0)
            {
                role.maps = new List<NetMapInfo>();
                for(int j = 0; j < role.mapSize; j ++)
                {
                    NetMapInfo info = new NetMapInfo();
                    info.mapId = buffer.GetString();
                    info.star = buffer.GetShort();
                    info.score = buffer.GetInt();
                    info.lockStatus = buffer.GetByte();
                    role.maps.Add(info);
                }
            }
        }

        data.role = role;
        // These trailing fields follow the role block whether or not hasData was 1.
        data.isPay = buffer.GetBoolean();
        data.levelActiveNum = buffer.GetShort();
        data.shopActiveNum = buffer.GetShort();
        // Parsing also publishes the two activity counts and sets PlayerDataUtil.isPay to true,
        // independent of the isPay byte just read.
        PlayerDataUtil.LevelActiveNum = data.levelActiveNum;
        PlayerDataUtil.ShopActiveNum = data.shopActiveNum;
        PlayerDataUtil.isPay = true;
        return data;
    }

    public static ConnectEventData BindAccount(short code, IoBuffer buffer)
    {
        NetAccountBind data = new NetAccountBind();
        data.m_opCode = code;
        data.bindStatus = (byte)buffer.GetByte();
        return data;
    }
    public static ConnectEventData RecommendFriend(short code, IoBuffer buffer)
    {
        NetFriendRecommendList data = new NetFriendRecommendList();
        data.m_opCode = code;
        // Each recommended friend is id long, name string, icon int, maxLineIndex short and
        // lastLoginTime long. A count of zero or below leaves recommendList null.
        data.num = buffer.GetShort();

        if (data.num > 0)
        {
            data.recommendList = new NetFriendInfo[data.num];
            for (int i = 0; i < data.num; i++)
            {
                NetFriendInfo friend = new NetFriendInfo();
                friend.id = buffer.GetLong();
                friend.name = buffer.GetString();
                friend.icon = buffer.GetInt();
                friend.maxLineIndex = buffer.GetShort();
                friend.lastLoginTime = buffer.GetLong();

                data.recommendList[i] = friend;
            }
        }
        return data;
    }

    public static ConnectEventData BrowseFriendList(short code, IoBuffer buffer)
    {
        NetFriendList data = new NetFriendList();
        data.m_opCode = code;
        // totalFriendNum is read separately from num, and only num records follow. Each record
        // ends in send and take power shorts instead of a login time.
        data.totalFriendNum = buffer.GetShort();
        data.num = buffer.GetShort();

        Debug.Log(data.totalFriendNum + "..." + data.num);

        if (data.num > 0)
        {
            data.friendList = new NetFriendInfo[data.num];
            for (int i = 0; i < data.num; i++)
            {
                NetFriendInfo friend = new NetFriendInfo();
                friend.id = buffer.GetLong();
                friend.name = buffer.GetString();
                friend.icon = buffer.GetInt();
                friend.maxLineIndex = buffer.GetShort();
                friend.sendPowerNum = buffer.GetShort();
                friend.takePowerNum = buffer.GetShort();

                data.friendList[i] = friend;
            }
        }
        return data;
    }

    public static ConnectEventData CreateRelation(short code, IoBuffer buffer)
    {
        NetFriendAdd data = new NetFriendAdd();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    public static ConnectEventData AgreeCreateRelation(short code, IoBuffer buffer)
    {
        NetAgreeFriendApply data = new NetAgreeFriendApply();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    public static ConnectEventData GiveEnergyFriend(short code, IoBuffer buffer)
    {
        NetSendFriendPower data = new NetSendFriendPower();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    public static ConnectEventData TakeEnergyFriend(short code, IoBuffer buffer)
    {
        NetTakeFriendPower data = new NetTakeFriendPower();
        data.m_opCode = code;
        data.addPower = buffer.GetShort();
        return data;
    }

    public static ConnectEventData GiveEnergyBatch(short code, IoBuffer buffer)
    {
        NetSendAllFriendPower data = new NetSendAllFriendPower();
        data.m_opCode = code;
        // Batch give and take replies carry a single short total rather than per-friend records.
        data.sendNum = buffer.GetShort();
        return data;
    }

    public static ConnectEventData TakeEnergyBatch(short code, IoBuffer buffer)
    {
        NetTakeAllFriendPower data = new NetTakeAllFriendPower();
        data.m_opCode = code;
        data.addPower = buffer.GetShort();
        return data;
    }

    public static ConnectEventData DeleteRelation(short code, IoBuffer buffer)
    {
        NetFriendDelete data = new NetFriendDelete();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    public static ConnectEventData FindFriendByName(short code, IoBuffer buffer)
    {
        NetFindFriendList data = new NetFindFriendList();
        data.m_opCode = code;
        // The count here is one byte, cast to byte so it reads as 0..255. The records omit login
        // time and power counts.
        data.friendNum = (byte)buffer.GetByte();
        if (data.friendNum > 0)
        {
            data.friend = new NetFriendInfo[data.friendNum];
            for (int i = 0; i < data.friendNum; i++)
            {
                NetFriendInfo friend = new NetFriendInfo();
                friend.id = buffer.GetLong();
                friend.name = buffer.GetString();
                friend.icon = buffer.GetInt();
                friend.maxLineIndex = buffer.GetShort();

                data.friend[i] = friend;
            }
        }
        return data;
    }

    public static ConnectEventData CommitMapData(short code, IoBuffer buffer)
    {
        NetCommitDataInfo data = new NetCommitDataInfo();
        data.m_opCode = code;
        data.status = buffer.GetByte();
        return data;
    }

    public static ConnectEventData IgnoreFriendApply(short code, IoBuffer buffer)
    {
        NetIgnoreFriend data = new NetIgnoreFriend();
        data.m_opCode = code;
        // A single short count of ignored applications. The ignore-all reply uses the same layout.
        data.ignoreNum = buffer.GetShort();
        return data;
    }

    public static ConnectEventData IgnoreAllFriendApply(short code, IoBuffer buffer)
    {
        NetIgnoreAllFriend data = new NetIgnoreAllFriend();
        data.m_opCode = code;
        data.ignoreNum = buffer.GetShort();
        return data;
    }

    public static ConnectEventData ApplyFriendList(short code, IoBuffer buffer)
    {
        NetApplyFriendList data = new NetApplyFriendList();
        data.m_opCode = code;
        // Records vary in length. The icon is a single byte here, whereas the other friend lists
        // carry a four-byte int, and a mapId string follows only when applyType is 2.
        data.friendNum = buffer.GetShort();
        if (data.friendNum > 0)
        {
            data.friend = new NetFriendInfo[data.friendNum];
            for (int i = 0; i < data.friendNum; i++)
            {
                NetFriendInfo friend = new NetFriendInfo();
                friend.id = buffer.GetLong();
                friend.name = buffer.GetString();
                friend.icon = buffer.GetByte();
                friend.maxLineIndex = buffer.GetShort();
                friend.applyType = buffer.GetByte();//1:加好友 2:解锁地图请求
                if(friend.applyType == 2)
                {
                    friend.mapId = buffer.GetString();
                }
                data.friend[i] = friend;
            }
        }
        return data;
    }

    public static ConnectEventData HelperList(short code, IoBuffer buffer)
    {
        NetHelperList data = new NetHelperList();
        data.m_opCode = code;
        // Two strings, the map id then the unlock info, stored without further decoding.
        data.mapId = buffer.GetString();
        data.unlockInfo = buffer.GetString();
        return data;
    }

    public static ConnectEventData SeekHelp(short code, IoBuffer buffer)
    {
        NetSeekHelp data = new NetSeekHelp();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }

    public static ConnectEventData ApplyAddFriends(short code, IoBuffer buffer)
    {
        NetApplyAddFriends data = new NetApplyAddFriends();
        data.m_opCode = code;
        // A short count, then that many friend ids as longs.
        data.applyNum = buffer.GetShort();
        if (data.applyNum > 0)
        {
            data.applyFriendId = new long[data.applyNum];
            for (int i = 0; i < data.applyNum; i++)
            {
                data.applyFriendId[i] = buffer.GetLong();
            }
        }
        return data;
    }

    public static ConnectEventData AcceptAllFriends(short code, IoBuffer buffer)
    {
        NetAcceptAllFriend data = new NetAcceptAllFriend();
        data.m_opCode = code;

        // Same layout as ApplyAddFriends: a count followed by ids.
        data.acceptNum = buffer.GetShort();
        if (data.acceptNum > 0)
        {
            data.acceptId = new long[data.acceptNum];
            for (int i = 0; i < data.acceptNum; i++)
            {
                data.acceptId[i] = buffer.GetLong();
            }
        }
        return data;
    }

    public static ConnectEventData AllNotice(short code, IoBuffer buffer)
    {
        NetAllNotice data = new NetAllNotice();
        data.m_opCode = code;

        // Each notice is two strings, title then content.
        data.noticeNum = buffer.GetShort();
        if (data.noticeNum > 0)
        {
            data.notice = new NetNoticeInfo[data.noticeNum];
            for (int i = 0; i < data.noticeNum; i++)
            {
                NetNoticeInfo notice = new NetNoticeInfo();
                notice.title = buffer.GetString();
                notice.content = buffer.GetString();

                data.notice[i] = notice;
            }
        }
        return data;
    }

    public static ConnectEventData AllVersion(short code, IoBuffer buffer)
    {
        NetAllVersion data = new NetAllVersion();
        data.m_opCode = code;

        // Each version record holds version, content and update URL strings, followed by a force
        // byte.
        data.num = buffer.GetShort();
        if (data.num > 0)
        {
            data.versionInfo = new NetVersionInfo[data.num];
            for (int i = 0; i < data.num; i++)
            {
                NetVersionInfo version = new NetVersionInfo();
                version.version = buffer.GetString();
                version.content = buffer.GetString();
                version.updateUrl = buffer.GetString();
                version.force = buffer.GetByte();

                data.versionInfo[i] = version;
            }
        }
        return data;
    }

    public static ConnectEventData AllMissionData(short code, IoBuffer buffer)
    {
        NetAllMissionInfo data = new NetAllMissionInfo();
        data.m_opCode = code;
        // The whole body is one string, handed to FromToString for decoding.
        data.FromToString(buffer.GetString());
        return data;
    }

    /// <summary>
    /// The layout matches CheckInUI except for the extra status byte after roleId, so the two
    /// parsers cannot be swapped.
    /// </summary>
    public static ConnectEventData CheckIn(short code, IoBuffer buffer)
    {
        NetCheckInInfo data = new NetCheckInInfo();
        data.m_opCode = code;
        data.roleId = buffer.GetLong();
        data.status = buffer.GetByte();
        data.isCheckInToday = buffer.GetByte();
        data.monthCheckNum = buffer.GetShort();
        data.dayOfMonth = buffer.GetShort();
        data.continueNum = buffer.GetShort();
        data.totalNum = buffer.GetShort();
        data.currentMonthMaxDay = buffer.GetShort();
        return data;
    }


    public static ConnectEventData CheckInUI(short code, IoBuffer buffer)
    {
        NetCheckInInfo data = new NetCheckInInfo();
        data.m_opCode = code;
        data.roleId = buffer.GetLong();
        // There is no status byte in this reply; isCheckInToday follows roleId directly.
        data.isCheckInToday = buffer.GetByte();
        data.monthCheckNum = buffer.GetShort();
        data.dayOfMonth = buffer.GetShort();
        data.continueNum = buffer.GetShort();
        data.totalNum = buffer.GetShort();
        data.currentMonthMaxDay = buffer.GetShort();
        return data;
    }

    public static ConnectEventData MapBillboard(short code, IoBuffer buffer)
    {
        NetMapRankingInfo data = new NetMapRankingInfo();
        data.m_opCode = code;

        // Each ranking record holds roleId long, icon short, roleName string and score int.
        data.num = buffer.GetShort();
        if (data.num > 0)
        {
            data.items = new List<NetMapRankingItem>();
            for (int i = 0; i < data.num; i++)
            {
                NetMapRankingItem item = new NetMapRankingItem();
                item.roleId = buffer.GetLong();
                item.icon = buffer.GetShort();
                item.roleName = buffer.GetString();
                item.score = buffer.GetInt();
                data.items.Add(item);
            }
        }
        return data;
    }

    public static ConnectEventData AllBillboard(short code, IoBuffer buffer)
    {
        NetAllRankingInfo data = new NetAllRankingInfo();
        data.m_opCode = code;

        // This ranking puts the name before the icon and carries star, maxLineIndex and totalCup
        // as shorts.
        data.num = buffer.GetShort();
        if (data.num > 0)
        {
            data.items = new List<NetAllRankingItem>();
            for (int i = 0; i < data.num; i++)
            {
                NetAllRankingItem item = new NetAllRankingItem();
                item.roleId = buffer.GetLong();
                item.roleName = buffer.GetString();
                item.icon = buffer.GetShort();
                item.star = buffer.GetShort();
                item.maxLineIndex = buffer.GetShort();
                item.totalCup = buffer.GetShort();
                data.items.Add(item);
            }
        }
        return data;
    }

    public static ConnectEventData AllActive(short code, IoBuffer buffer)
    {
        NetAllActiveInfo data = new NetAllActiveInfo();
        data.m_opCode = code;

        // Each activity holds id, config id, details, start and end times as longs, and its type
        // as an int.
        data.activeNum = buffer.GetShort();
        if (data.activeNum > 0)
        {
            data.actives = new List<NetActiveInfo>();
            for (int i = 0; i < data.activeNum; i++)
            {
                NetActiveInfo info = new NetActiveInfo();
                info.id = buffer.GetLong();
                info.configId = buffer.GetString();
                info.details = buffer.GetString();
                info.startTime = buffer.GetLong();
                info.endTime = buffer.GetLong();
                info.activeType = buffer.GetInt();
                data.actives.Add(info);
            }
        }
        return data;
    }

    public static ConnectEventData AllMail(short code, IoBuffer buffer)
    {
        NetAllMailInfo data = new NetAllMailInfo();
        data.m_opCode = code;

        // Each mail record mixes longs for ids, strings for names and text, a one-byte sender
        // icon, an int attachment count and a trailing invalid flag byte.
        data.num = buffer.GetShort();
        if (data.num > 0)
        {
            data.mails = new List<NetMailInfo>();
            for (int i = 0; i < data.num; i++)
            {
                NetMailInfo info = new NetMailInfo();
                info.mailId = buffer.GetLong();
                info.fromId = buffer.GetLong();
                info.fromeName = buffer.GetString();
                info.fromeIcon = buffer.GetByte();
                info.toId = buffer.GetLong();
                info.title = buffer.GetString();
                info.context = buffer.GetString();
                info.attachmentId = buffer.GetString();
                info.attachmentNum = buffer.GetInt();
                info.invalid = buffer.GetByte();

                data.mails.Add(info);
            }
        }
        return data;
    }

    public static ConnectEventData ChangeMail(short code, IoBuffer buffer)
    {
        NetChangeMailInfo data = new NetChangeMailInfo();
        data.m_opCode = code;
        data.status = buffer.GetByte();
        return data;
    }

    public static ConnectEventData SecretKey(short code, IoBuffer buffer)
    {
        NetSecretKeyInfo data = new NetSecretKeyInfo();
        data.m_opCode = code;
        // The reward id and count follow only when status is 1. Any other status ends the body.
        data.status = buffer.GetByte();
        if(data.status == 1)
        {
            data.rewardId = buffer.GetString();
            data.rewardNum = buffer.GetInt();
        }
        return data;
    }

    public static ConnectEventData ActiveMap(short code, IoBuffer buffer)
    {
        NetAllActiveMapInfo data = new NetAllActiveMapInfo();
        data.m_opCode = code;

        // Each map record holds a mapId string, a score int and a short stored in start.
        data.num = buffer.GetShort();
        if (data.num > 0)
        {
            data.maps = new List<NetActiveMapInfo>();
            for (int i = 0; i < data.num; i++)
            {
                NetActiveMapInfo info = new NetActiveMapInfo();
                info.mapId = buffer.GetString();
                info.score = buffer.GetInt();
                info.start = buffer.GetShort();
                data.maps.Add(info);
            }
        }
        return data;
    }

    /// <summary>
    /// The body is one result byte, stored in a NetAgreeFriendApply.
    /// </summary>
    public static ConnectEventData ApplyMapUnlock(short code, IoBuffer buffer)
    {
        NetAgreeFriendApply data = new NetAgreeFriendApply();
        data.m_opCode = code;
        data.result = (byte)buffer.GetByte();
        return data;
    }
}
