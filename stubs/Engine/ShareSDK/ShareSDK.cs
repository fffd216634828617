// Stand-in for the ShareSDK Unity plugin (namespace cn.sharesdk.unity3d): the ShareSDK component, its result enum and
// platforms. No network and no WeChat app here: a share answers through shareHandler on the next frame with the
// outcome set in GAME_SHARE_RESULT ("success", "cancel"; anything else or unset: Fail); GetUserInfo answers through
// showUserHandler from what it is given: success with the user in GAME_CHANNEL_USER, else Fail.
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    // Only here (not in Msdk): MSDKMessage.cs imports both namespaces and names PlatformType unqualified.
    public enum PlatformType
    {
        WeChat,
        WeChatMoments,
        QQ,
    }

    public class ShareContent
    {
        internal readonly Hashtable fields = new Hashtable();

        public void SetTitle(string title) { fields["title"] = title; }
        public void SetText(string text) { fields["text"] = text; }
        public void SetImagePath(string imagePath) { fields["imagePath"] = imagePath; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;
        public EventHandler showUserHandler;

        int lastReqID;

        /// <summary>Shares content to platform; returns the request id the answer carries.</summary>
        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int reqID = ++lastReqID;
            string setting = Environment.GetEnvironmentVariable("GAME_SHARE_RESULT");
            var data = new Hashtable();
            ResponseState state;
            if (string.Equals(setting, "success", StringComparison.OrdinalIgnoreCase))
            {
                state = ResponseState.Success;
                foreach (DictionaryEntry e in content.fields) data[e.Key] = e.Value;
            }
            else if (string.Equals(setting, "cancel", StringComparison.OrdinalIgnoreCase))
            {
                state = ResponseState.Cancel;
            }
            else
            {
                state = ResponseState.Fail;
                data["msg"] = platform + " is not available on this device";
                data["stack"] = string.Empty;
            }
            Answer(true, reqID, state, platform, data);
            return reqID;
        }

        public int GetUserInfo(PlatformType platform)
        {
            int reqID = ++lastReqID;
            string user = Environment.GetEnvironmentVariable("GAME_CHANNEL_USER");
            var data = new Hashtable();
            ResponseState state = ResponseState.Fail;
            if (string.IsNullOrEmpty(user)) data["msg"] = "no account given";
            else
            {
                state = ResponseState.Success;
                data["nickname"] = user;
            }
            Answer(false, reqID, state, platform, data);
            return reqID;
        }

        // The plugin's native side answers later, through the engine's next frame.
        void Answer(bool share, int reqID, ResponseState state, PlatformType platform, Hashtable data)
        {
            AndroidNativeBridge.Post(() =>
            {
                EventHandler handler = share ? shareHandler : showUserHandler;
                if (handler != null) handler(reqID, state, platform, data);
            });
        }
    }
}
