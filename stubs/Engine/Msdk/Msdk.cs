// Stand-in for Tencent MSDK's C# side (namespace Msdk) beyond the classes 001_Msdk/src/Msdk holds: the result
// classes the native side sends as JSON, and WGPlatform, whose QQ / WeChat sign-in answers from what it is given:
// the open id in GAME_CHANNEL_USER (token: GAME_CHANNEL_TOKEN, else a new one). With a user set the answer is a
// success (flag 0); without one it is a failed sign-in with no open id. The answer reaches the game as the phone
// sends it: OnLoginNotify(json) on the MSDKMessage object, on the next frame.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Msdk
{
    /// <summary>Base of every result the native side returns.</summary>
    public abstract class CallbackRet
    {
        public int flag;
        public string desc = string.Empty;
        public int platform;

        public CallbackRet() { }

        public override string ToString()
        {
            return "flag: " + flag + ";desc: " + desc + ";platform: " + platform + ";";
        }
    }

    public class TokenRet
    {
        public int type;
        public string value = string.Empty;
    }

    public class LoginRet : CallbackRet
    {
        public string open_id = string.Empty;
        public List<TokenRet> token = new List<TokenRet>();

        public LoginRet() : base() { }

        /// <summary>Null when the JSON cannot be mapped (the error is logged).</summary>
        public static LoginRet ParseJson(string json)
        {
            try
            {
                return JsonMapper.ToObject<LoginRet>(json);
            }
            catch (Exception e)
            {
                Debug.Log("errro:" + e.Message);
            }
            return null;
        }
    }

    public class PersonInfo
    {
        public string nickName = string.Empty;
    }

    public class RelationRet : CallbackRet
    {
        public List<PersonInfo> persons = new List<PersonInfo>();

        public RelationRet() : base() { }

        /// <summary>Null when the JSON cannot be mapped (the error is logged).</summary>
        public static RelationRet ParseJson(string json)
        {
            try
            {
                return JsonMapper.ToObject<RelationRet>(json);
            }
            catch (Exception e)
            {
                Debug.Log("errro:" + e.Message);
            }
            return null;
        }
    }

    public class KVPair
    {
        public string key = string.Empty;
        public string value = string.Empty;
    }

    public class QQGroupInfo
    {
        public string groupName = string.Empty;
        public string groupOpenid = string.Empty;

        public override string ToString()
        {
            return "groupName: " + groupName + ";groupOpenid: " + groupOpenid + ";";
        }
    }

    public class NoticeInfo
    {
        public string msg_title = string.Empty;
        public string msg_content = string.Empty;
    }

    public class WGPlatform
    {
        // Platform numbers as MSDKMessage.OnLoginNotify reads them (1: QQ, token type 3; 2: WeChat, token type 2).
        const int QQ = 1, WX = 2;
        const string Listener = "MSDKMessage";

        static readonly WGPlatform instance = new WGPlatform();
        public static WGPlatform Instance
        {
            get { return instance; }
        }

        public void WGLoginQQ()
        {
            Login(QQ, 3);
        }

        public void WGLoginWX()
        {
            Login(WX, 2);
        }

        static void Login(int platform, int tokenType)
        {
            string user = Environment.GetEnvironmentVariable("GAME_CHANNEL_USER");
            var ret = new LoginRet { platform = platform };
            if (string.IsNullOrEmpty(user))
            {
                ret.flag = -1;
                ret.desc = "no account given";
            }
            else
            {
                string token = Environment.GetEnvironmentVariable("GAME_CHANNEL_TOKEN");
                ret.flag = 0;
                ret.desc = "success";
                ret.open_id = user;
                ret.token.Add(new TokenRet { type = tokenType, value = string.IsNullOrEmpty(token) ? Guid.NewGuid().ToString("N") : token });
            }
            AndroidNativeBridge.UnitySendMessage(Listener, "OnLoginNotify", JsonMapper.ToJson(ret));
        }
    }
}
