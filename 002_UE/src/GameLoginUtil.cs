/*
 * Runs the in-game account login. UserLogin sends one request through ConnectServer and collects
 * callers' callbacks in two shared static events, so calls made while a request is pending only
 * add listeners. The reply arrives in LoginSuccess or LoginFail, which store it in login, reset
 * the pending flag and empty both events. On a successful reply, CheckLogoutTourstData weighs the
 * client/server clock offset, stored offline run times and data versions to decide whether cached
 * local data may be uploaded; if not, the start scene is reloaded instead of running the success
 * listeners. ResetEveryDayConfig refills daily counters once server time reaches the stored
 * next-midnight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GameLoginUtil : MonoBehaviour {

	/// <summary>
	/// Holds the last login reply. SaveUser, CheckLogoutTourstData and ShowRemoveUserDataDialog all
	/// read it, so a reply must have arrived before any of them is called.
	/// </summary>
	public static NetAccountLogin login;

	/// <summary>
	/// Holds the callbacks from every UserLogin call made since the last reply. Both events are
	/// emptied after each reply, so a callback runs at most once.
	/// </summary>
	private static UnityEvent successEvent = new UnityEvent();
	private static UnityEvent failEvent = new UnityEvent();

	private static UnityAction vp;

    /// <summary>
    /// True when no login request is pending. UserLogin clears it before sending, and each reply
    /// path sets it back.
    /// </summary>
    private static bool isLogin = true;

	/// <summary>
	/// Only the call that finds isLogin true sends a request. Later calls made before the reply
	/// just add their callbacks, so one reply answers them all. Null callbacks are skipped.
	/// </summary>
	public static void UserLogin(string userId, short userType, UnityAction success, UnityAction fail)
    {
        if(isLogin)
        {
            isLogin = false;
            if (success != null)
            {
                successEvent.AddListener(success);
            }

            if (fail != null)
            {
                failEvent.AddListener(fail);
            }
            // The request carries the user id, the user type and the local data version stored for
            // that user.
            ConnectServer.LoginUser(LoginSuccess, LoginFail, MessageSend.SetLoginCommon(userId, userType, PlayerDataUtil.GetDataVersion(userId)));
        }
        else
        {
            if (success != null)
            {
                successEvent.AddListener(success);
            }

            if (fail != null)
            {
                failEvent.AddListener(fail);
            }
        }
    }

    /// <summary>
    /// data is cast to NetAccountLogin without a check, so only login replies may be routed here.
    /// </summary>
    private static void LoginSuccess(ConnectEventData data)
    {   
        login = (NetAccountLogin)data;
        PlayerDataUtil.LogError("gameing--" + login.loginResult + "------游戏内登陆返回码-------");
        // A loginResult of 1 means success. Any other value runs the fail listeners.
        if(login.loginResult == 1)
        {
            // Role id and account are saved before the upload check, so they persist even when the
            // start scene is reloaded below.
            SaveUser();
            isLogin = true;
            YIJIEUtil.SetRoleData(login.role.roleId.ToString(), login.role.roleName, login.role.maxMainLineIndex.ToString());
            // When the check refuses, the openId is cleared, auto update is turned off, toast type
            // 1 is set and the start scene is loaded. Neither success nor fail listeners run in
            // that case, and they are still cleared below.
            if(CheckLogoutTourstData())
            {
                PlayerDataUtil.MemoryCommitDataType = PlayerDataUtil.GetBaseFileCommitDataType();
                PlayerDataUtil.isLogin = true;
                ConnectServer.isAutoUpdate = true;
                ConnectServer.StartUpdatePay(null);
                // Daily counters are reset against the server's time, not the device clock.
                ResetEveryDayConfig(login.currentServerTime);
                successEvent.Invoke();
                
            }
            else
            {
                PlayerDataUtil.LogError("数据出现异常，使用服务器数据，从今加载大地图");
                PlayerDataUtil.SetOpenId(string.Empty);
                ConnectServer.isAutoUpdate = false;
                PlayerDataUtil.ShowToastType = 1;
                LoadingManager.LoadLevel(SceneManager.SceneStart, true);
            }
        }
        else
        {
            isLogin = true;
            PlayerDataUtil.isLogin = false;
            ConnectServer.isAutoUpdate = false;
            PlayerDataUtil.LogError("gameing--服务器返回登录失败");
            failEvent.Invoke();
        }
        // Clearing runs on every outcome, so queued callbacks cannot fire again on a later login.
        successEvent.RemoveAllListeners();
        failEvent.RemoveAllListeners();
    }

    /// <summary>
    /// A code of -1 skips the fail listeners but still clears them. isLogin is reset last, so a new
    /// UserLogin call can send again.
    /// </summary>
    private static void LoginFail(short code)
    {
        PlayerDataUtil.isLogin = false;
        ConnectServer.isAutoUpdate = false;
        if (code != -1)
        {
            PlayerDataUtil.LogError("gameing--登录失败，，网络问题");
            failEvent.Invoke();
        }
        successEvent.RemoveAllListeners();
        failEvent.RemoveAllListeners();
        isLogin = true;
    }

    private static void SaveUser()
    {
        PlayerDataUtil.SetUserId(login.role.roleId);
        PlayerDataUtil.SetUserAccount(login.role.userAccount);
    }

    /// <summary>
    /// num selects the tip that is shown. Confirming downloads the account data described by the
    /// last login reply.
    /// </summary>
    public static void ShowRemoveUserDataDialog(int num)
    {
        CommonTools.ShowTheTipsForThisAction(num, delegate ()
        {
            PlayerDataUtil.DownLoadTheAccountData(login);
        });
    }

    /// <summary>
    /// 判断使用过程中是否有时间穿越现象
    /// </summary>
    public static bool IsCrossingTimeEvent()
    {
        // Appends the current time to the stored offline run times and returns true if any entry
        // is earlier than the one before it, meaning the clock went backwards. Example: [100, 300]
        // plus now = 200 gives 200 < 300, so the result is true. With no stored times the list
        // holds only now, so the result is false.
        List<long> list = PlayerDataUtil.GetOutLineTimes();
        PlayerDataUtil.LogError("gameing--单机运行游戏的次数==" + list.Count);
        long lastTime = 0;
        bool isError = false;
        list.Add(PlayerDataUtil.DateTimeNowToMillisecond());
        for (int i = 0; i < list.Count; i++)
        {
            PlayerDataUtil.LogError("gameing--单机运行游戏==" + list[i]);
            if (lastTime <= list[i])
            {
                lastTime = list[i];
            } else
            {
                isError = true;
                break;
            }
        }
        return isError;
    }

    /// <summary>
    /// Runs only once serverTime reaches the stored next-midnight. For example, stored 1000 with
    /// serverTime 1500 resets, while serverTime 900 does nothing. A reset refills take and give
    /// power, sets one share package, stores a midnight computed from serverTime, marks extended
    /// data 1 for commit and zeroes the share UI counter.
    /// </summary>
    public static void ResetEveryDayConfig(long serverTime)
    {
        if(serverTime >= PlayerDataUtil.GetSaveTomorrowZeroTime())
        {
            PlayerDataUtil.SetTakePowerNum(PlayerDataUtil.OneDayUsePowerNum);
            PlayerDataUtil.SetGivePowerNum(PlayerDataUtil.OneDayUsePowerNum);
            PlayerDataUtil.SetSharePackageNum(1);
            PlayerDataUtil.SetTomorrowZeroTime(PlayerDataUtil.GetTomorrowZeroTimeUtil(serverTime));
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1);
            ShowShareUiManager.TimesHadOpenShareUi = 0;
        }
    }

    /// <summary>
    /// Returns whether cached local data may be uploaded after login. A stored time difference of
    /// "nul" means no offset has been recorded yet, so only the clock-rollback check and the
    /// version rules apply. Otherwise the new client-minus-server offset must also lie within
    /// 600000 ms of the stored one. Both branches store the new offset at the end.
    /// </summary>
    public static bool CheckLogoutTourstData()
    {
        bool isUp = false;
        if (PlayerDataUtil.GetTimeDifference().Equals("nul"))
        {
            if(IsCrossingTimeEvent())
            {
                PlayerDataUtil.LogError("gameing--绑定首次登陆有穿越事件不上传");
                isUp = false;
            } else
            {
                // Offline times are cleared only after no rollback is found. The version rules
                // then apply in order: a matching clientKey adopts the server dataVersion and
                // uploads; server > 0 with local 0 refuses; both 0 uploads; server 0 with local >
                // 0 refuses; any other mismatch refuses; equal versions upload.
                PlayerDataUtil.SetOutLineTimes(new List<long>());
                if (login.role.clientKey == PlayerDataUtil.GetClientKey())
                {
                    PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                    PlayerDataUtil.LogError("gameing--绑定首次客户端钥匙相同，上传缓存的type类型数据");
                    isUp = true;
                }
                else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("gameing--绑定首次登陆服务器版本大于本地版本不上传");
                    isUp = false;
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("gameing--绑定首次服务器没有数据或者本地没有上传过数据开始上传");
                    isUp = true;
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                {
                    PlayerDataUtil.LogError("gameing--绑定首次服务器版本重置为0本地有数据不上传");
                    isUp = false;
                }
                else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                {
                    PlayerDataUtil.LogError("gameing--绑定首次 服务器版本和本地版本号不统一，本地记录小于服务器使用服务器不上传");
                    isUp = false;
                }
                else
                {
                    isUp = true;
                }
            }
            PlayerDataUtil.SetTimeDifference(PlayerDataUtil.DateTimeNowToMillisecond() - GameLoginUtil.login.currentServerTime);
        } else
        {
            // The offset is client now minus server time. For example, client 10000 and server
            // 4000 give 6000.
            long cTime = PlayerDataUtil.DateTimeNowToMillisecond() - GameLoginUtil.login.currentServerTime;
            PlayerDataUtil.LogError("gameing--" + cTime + "======客户端与服务器的时间新差");
            long time;
            try
            {
                // A stored value that cannot be parsed falls back to cTime, so the difference is 0
                // and the window check passes.
                time = long.Parse(PlayerDataUtil.GetTimeDifference());
            }
            catch (Exception)
            {
                time = cTime;
            }
            // Example: a stored 6000 and a new 700000 differ by 694000, which is not below 600000,
            // so upload is refused. Inside the window, the same rules as the first branch apply.
            if (Mathf.Abs(cTime - time) < 600000)
            {
                PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内，检查是否有穿越事件");
                if (GameLoginUtil.IsCrossingTimeEvent())
                {
                    PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内，有穿越事件不上传");
                    isUp = false;
                }
                else
                {
                    PlayerDataUtil.SetOutLineTimes(new List<long>());
                    if (GameLoginUtil.login.role.clientKey == PlayerDataUtil.GetClientKey())
                    {
                        PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                        PlayerDataUtil.LogError("gameing--客户端钥匙相同，上传缓存的type类型数据");
                        isUp = true;
                    }
                    else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内登陆服务器版本大于本地版本不上传");
                        isUp = false;
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内服务器没有数据或者本地没有上传过数据开始上传");
                        isUp = true;
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                    {
                        PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内服务器版本重置为0本地有数据不上传");
                        isUp = false;
                    }
                    else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                    {
                        PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之内 服务器版本和本地版本号不统一，本地记录小于服务器使用服务器不上传");
                        isUp = false;
                    }
                    else
                    {
                        isUp = true;
                    }
                }
            }
            else
            {
                PlayerDataUtil.LogError("gameing--绑定时间误差在2分钟之外，不上传");
                isUp = false;
            }
            PlayerDataUtil.SetTimeDifference(cTime);
        }
        return isUp;
    }
}
