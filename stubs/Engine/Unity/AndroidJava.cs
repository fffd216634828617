// Stand-in for UnityEngine's Android bridge (AndroidJavaClass) and the phone behind it: the game's own Java helper
// class com.privirex.msnzs.MsnzsUtil answers from settings (GAME_PACKAGE_NAME, GAME_VERSION_NAME, GAME_GALLERY_DIR)
// or from this machine (a new UUID, the uptime); AndroidNativeBridge is the UnitySendMessage path the native SDKs
// use to call back into the game's objects on the next frame. The channel SDK's helper
// com.snowfish.cn.ganga.helper.SFOnlineHelper answers through UnitySendMessage: login with the user in GAME_CHANNEL_USER
// (channel GAME_CHANNEL_ID), else a failed login; pay unpaid unless a test set ChannelSdk.Paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A Java exception surfaced in C#: unknown class or method on this "device".</summary>
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaClass
    {
        readonly string className;
        readonly Func<string, object[], object> statics;

        public AndroidJavaClass(string className)
        {
            if (!AndroidDevice.Classes.TryGetValue(className ?? string.Empty, out statics))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            statics(methodName, args ?? new object[0]);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = statics(methodName, args ?? new object[0]);
            if (result == null) return default(T);
            if (result is T t) return t;
            return (T)Convert.ChangeType(result, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        public override string ToString() { return className; }
    }

    /// <summary>The phone's side of the bridge: the Java classes the game calls, answered here.</summary>
    internal static class AndroidDevice
    {
        internal static readonly Dictionary<string, Func<string, object[], object>> Classes =
            new Dictionary<string, Func<string, object[], object>>
            {
                { "com.privirex.msnzs.MsnzsUtil", MsnzsUtil },
                { "com.snowfish.cn.ganga.helper.SFOnlineHelper", ChannelSdk.SFOnlineHelper },
            };

        /// <summary>What CopyUserID last put on the clipboard.</summary>
        internal static string Clipboard = string.Empty;

        static object MsnzsUtil(string method, object[] args)
        {
            switch (method)
            {
                case "GetPackageName":
                    return Setting("GAME_PACKAGE_NAME", "com.privirex.msnzs");
                case "GetVersionName":
                    return Setting("GAME_VERSION_NAME", "1.0.4");
                case "GenerateUUID":
                    return Guid.NewGuid().ToString();
                case "GetSystemRunTime":
                    return Environment.TickCount64;               // ms since the machine started
                case "CopyUserID":
                    Clipboard = Arg(args, 0, method);
                    return null;
                case "SaveImageToGallery":
                    SaveImageToGallery(Arg(args, 0, method));
                    return null;
                default:
                    throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method \"" + method +
                                                   "\" in com.privirex.msnzs.MsnzsUtil");
            }
        }

        // Copies the picture into the gallery folder (GAME_GALLERY_DIR, else <temp>/Gallery), as the phone's media store would.
        static void SaveImageToGallery(string path)
        {
            if (!File.Exists(path))
                throw new AndroidJavaException("java.io.FileNotFoundException: " + path);
            string gallery = Setting("GAME_GALLERY_DIR", Path.Combine(Path.GetTempPath(), "Gallery"));
            Directory.CreateDirectory(gallery);
            File.Copy(path, Path.Combine(gallery, Path.GetFileName(path)), true);
        }

        static string Arg(object[] args, int i, string method)
        {
            if (args.Length <= i)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method + " takes a String");
            return args[i] == null ? null : args[i].ToString();
        }

        internal static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
    }

    /// <summary>The channel SDK on the phone: its login, logout, exit and pay answer the listener the game named.</summary>
    public static class ChannelSdk
    {
        /// <summary>Payments answer paid only when a test's own call set this.</summary>
        public static bool Paid;

        /// <summary>What setRoleData last reported (roleId, roleName, level).</summary>
        public static string RoleData = string.Empty;

        static string listener = "MSDKMessage";
        static string loginMethod = "LoginResult";

        internal static object SFOnlineHelper(string method, object[] args)
        {
            string a0 = args.Length > 0 ? Convert.ToString(args[0]) : string.Empty;
            switch (method)
            {
                case "setLoginListener":               // (listener object, method)
                    listener = a0;
                    loginMethod = args.Length > 1 ? Convert.ToString(args[1]) : loginMethod;
                    return null;
                case "login":                          // (customParams)
                    string user = AndroidDevice.Setting("GAME_CHANNEL_USER", string.Empty);
                    if (user.Length == 0)
                    {
                        Send(listener, loginMethod, "{\"result\":\"2\",\"customParams\":" + Quote(a0) + "}");
                        return null;
                    }
                    string channel = AndroidDevice.Setting("GAME_CHANNEL_ID", "{E7FDED80-15C8FD56}");
                    long id = 0;
                    foreach (char c in user) id = (id * 31 + c) % 1000000007L;     // the channel's number for this user
                    Send(listener, loginMethod, "{\"result\":\"1\",\"customParams\":" + Quote(a0) + ",\"userinfo\":{\"id\":\"" + id +
                         "\",\"channelid\":" + Quote(channel) + ",\"channeluserid\":" + Quote(user) + ",\"username\":" + Quote(user) +
                         ",\"token\":\"" + Guid.NewGuid().ToString("N") + "\",\"productcode\":\"game\"}}");
                    return null;
                case "logout":                         // (customParams)
                    Send(listener, loginMethod, "{\"result\":\"0\",\"customParams\":" + Quote(a0) + "}");
                    return null;
                case "exit":                           // (listener, method): no exit dialog of the channel's own
                    Send(a0, Convert.ToString(args[1]), "{\"result\":\"1\",\"data\":\"\"}");
                    return null;
                case "setRoleData":                    // (roleId, roleName, level, zoneId, zoneName)
                    RoleData = string.Join(",", Array.ConvertAll(args, Convert.ToString));
                    return null;
                case "pay":                            // (fen, name, count, desc, callbackUrl, listener, method)
                    Send(Convert.ToString(args[5]), Convert.ToString(args[6]), Paid
                        ? "{\"result\":\"0\",\"data\":\"paid\"}"
                        : "{\"result\":\"1\",\"data\":\"unpaid\"}");
                    return null;
                default:
                    throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method \"" + method +
                                                   "\" in com.snowfish.cn.ganga.helper.SFOnlineHelper");
            }
        }

        static void Send(string target, string method, string json)
        {
            AndroidNativeBridge.UnitySendMessage(target, method, json);
        }

        static string Quote(string s)
        {
            return System.Text.Json.JsonSerializer.Serialize(s ?? string.Empty);
        }
    }

    /// <summary>
    /// UnitySendMessage(objectName, method, arg) as the native SDKs use it: the call is queued and delivered at the start
    /// of the engine's next frame to every MonoBehaviour on the active object of that name (or, when no object has that
    /// name, on the object holding a component of a class of that name) that has a method of that name taking a string.
    /// Post(action) queues any native callback the same way.
    /// </summary>
    internal static class AndroidNativeBridge
    {
        static readonly Queue<Action> pending = new Queue<Action>();
        static bool hooked;

        internal static void UnitySendMessage(string objectName, string method, string arg)
        {
            Post(() => Deliver(objectName, method, arg));
        }

        internal static void Post(Action action)
        {
            lock (pending)
            {
                pending.Enqueue(action);
                if (!hooked)
                {
                    hooked = true;
                    EngineHost.BeforeUpdate += Flush;
                }
            }
        }

        static void Flush()
        {
            while (true)
            {
                Action next;
                lock (pending)
                {
                    if (pending.Count == 0) return;
                    next = pending.Dequeue();
                }
                next();
            }
        }

        static void Deliver(string objectName, string method, string arg)
        {
            var named = new List<GameObject>();
            var holders = new List<GameObject>();
            foreach (GameObject root in EngineHost.SceneRoots)
                Collect(root, objectName, named, holders);
            List<GameObject> targets = named.Count > 0 ? named : holders;
            bool delivered = false;
            foreach (GameObject go in targets)
            {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    if (mb == null) continue;
                    MethodInfo m = FindMethod(mb.GetType(), method);
                    if (m == null) continue;
                    m.Invoke(mb, new object[] { arg });
                    delivered = true;
                }
            }
            if (!delivered)
                Debug.LogWarning("UnitySendMessage: no receiver " + objectName + "." + method);
        }

        static void Collect(GameObject go, string objectName, List<GameObject> named, List<GameObject> holders)
        {
            if (go == null || !go.activeInHierarchy) return;
            if (go.name == objectName) named.Add(go);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb != null && mb.GetType().Name == objectName) { holders.Add(go); break; }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i).gameObject, objectName, named, holders);
        }

        static MethodInfo FindMethod(Type type, string method)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                   BindingFlags.DeclaredOnly, null, new[] { typeof(string) }, null);
                if (m != null) return m;
            }
            return null;
        }
    }
}
