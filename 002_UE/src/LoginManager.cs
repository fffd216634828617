/*
 * Runs the start screen's login flow. It chooses which buttons to show from whether a
 * "type,openId" value is cached, then sends an account login request for a cached account, for a
 * guest device ID, or for a newly authorized third-party account. Each request has a success and
 * fail callback pair that sets PlayerDataUtil.isLogin and ConnectServer.isAutoUpdate and saves the
 * role data. A successful login then either reconciles local and server save data in
 * CheckLoginUserData, or, when an account login finds guest progress on the device, runs a bind
 * sequence: upload, confirm dialog, guest login, upload, bind, account login. The stored
 * client-server clock difference and the list of offline launch times decide whether local data is
 * kept. Only StartGame loads the map scene, and most failures return to SetLoginButton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// State shared by the callbacks: openId and userId are filled by SaveOpenId and SaveUser, and
/// login holds the most recent account login response, which SyncSure, the dialogs and the data
/// checks read later.
/// </summary>
public class LoginManager : MonoBehaviour {

	public static LoginManager instance;

	/// <summary>
	/// 开始游戏并登录按钮
	/// </summary>
	public Button LoginAndStart;
	/// <summary>
	/// 游客模式或切换账号按钮
	/// </summary>
	public Button TourstAndChange;
	/// <summary>
	/// 单游戏模式按钮
	/// </summary>
	public Button LoginOutLine;
	/// <summary>
	/// 开始游戏并登录按钮的显示文字
	/// </summary>
	public Text LoginAndStartText;
	/// <summary>
	/// 游客模式或切换账号按钮的显示文字
	/// </summary>
	public Text TourstAndChangeText;
	/// <summary>
	/// 单游戏模式按钮的显示文字
	/// </summary>
	public Text LoginOutLineText;

	/// <summary>
	/// 游戏ID
	/// </summary>
	private string openId;

	/// <summary>
	/// 角色ID
	/// </summary>
	private long userId;
	/// <summary>
	/// 登陆返回数据
	/// </summary>
	public NetAccountLogin login;

	/// <summary>
	/// 自动开始游戏定时器
	/// </summary>
	private Timer autoStartGame;

	/// <summary>
	/// 加载转盘定时器
	/// </summary>
	private Timer loadingTime;

	/// <summary>
	/// 加载转盘
	/// </summary>
	public Transform LoadingPanle;
	private void Awake() {
		// Only the first LoginManager to wake is stored in instance; a later one does not replace
		// it.
		if (instance == null) {
			instance = this;
		}
	}
	void Start () {
		// 场景加载完成，关闭加载遮罩
		StartCoroutine(LoadingObjsManager.Instance.DinishTheLoadinForGame());
		// Clearing both flags here means the start screen always begins logged out until a login
		// callback sets them again.
		PlayerDataUtil.isLogin = false;
		ConnectServer.isAutoUpdate = false;
		DataEyeStatistics.GameStatisticsNumBeforeLogin("开始界面");
		// At most one toast appears per Start, because the type-2 branch resets ShowToastType to 0
		// before the type-1 test runs.
		if (PlayerDataUtil.ShowToastType == 2) {
			CommonTools.ShowTheTipsNoAction(CSVDataInfo.Language (83),CSVDataInfo.Language (364));
		    PlayerDataUtil.ShowToastType = 0;
		}
		if (PlayerDataUtil.ShowToastType == 1) {
			CommonTools.ShowTheTipsNoAction(CSVDataInfo.Language (83),CSVDataInfo.Language (362));
		    PlayerDataUtil.ShowToastType = 0;
		}
		ShowLoginUI ();
	}

	/// <summary>
	/// 根据本地是否有游戏ID变更按钮状态
	/// </summary>
	private void ShowLoginUI() {
		// An empty cached openId selects the first-login layout. A non-empty one selects the
		// continue layout, which logs in automatically unless the player acts first.
		PlayerDataUtil.LogError ("PlayerDataUtil.GetOpenId()==="+ PlayerDataUtil.GetOpenId()+"          11");
		if (string.IsNullOrEmpty(PlayerDataUtil.GetOpenId())) {
			PlayerDataUtil.LogError ("首次授权登录");
			SetLoginButton();
		} else {
			PlayerDataUtil.LogError ("已经授权登录继续游戏");
			LoginAndStart.gameObject.SetActive (true);
			TourstAndChange.gameObject.SetActive (true);
			LoginAndStartText.text = CSVDataInfo.Language (472);
			TourstAndChangeText.text = CSVDataInfo.Language (374);
			// Listeners are removed before being added because this method runs again after
			// LogoutUser and after -1 failures, and stacked handlers would send the login request
			// more than once.
			LoginAndStart.onClick.RemoveAllListeners ();
			LoginAndStart.onClick.AddListener (RequestUserLogin);
			TourstAndChange.onClick.RemoveAllListeners ();
			TourstAndChange.onClick.AddListener (LogoutUser);
			LoginOutLine.gameObject.SetActive (false);
			// Each call creates a new timer, and autoStartGame keeps the latest one.
			// RequestUserLogin and LogoutUser destroy it, so a click and the timer cannot both
			// start a login.
			autoStartGame = Timer.createTimer("AutoStartGame");
			autoStartGame.startTiming(5, delegate {
				RequestUserLogin();
			});
		}
    }

    /// <summary>
    /// 用户登出
    /// </summary>
    private void LogoutUser() {
		// Logging out stops the pending auto-login, drops the authorization result and the cached
		// openId, and ends the channel session. ShowLoginUI then finds an empty openId and shows
		// the first-login buttons, and the third-party login UI opens.
		if (autoStartGame != null) {
			autoStartGame.destory();
        }
		PlayerDataUtil.LogError ("删除登录信息");
		MSDKMessage.instance.ret = null;
		PlayerDataUtil.SetOpenId (string.Empty);
		MSDKMessage.instance.LogoutChannel();
		ShowLoginUI();
		ShowMsdkLogin();
    }

	/// <summary>
	/// 用户第三方登录按钮点击事件
	/// </summary>
	private void UserLoginOnClick() {
		DataEyeStatistics.GameStatisticsNumBeforeLogin ("账号登陆（开始游戏）");
		ShowMsdkLogin();
	}

    /// <summary>
    /// 显示第三方登录界面
    /// </summary>

    private void ShowMsdkLogin() {
		// MsdkLogin is passed to LoginUIManager as the callback for the third-party login UI.
		LoginUIManager.instance.ShowUI(MsdkLogin);
    }

	/// <summary>
	/// 关闭第三方登录界面
	/// </summary>
	private void CloseMsdkLogin(UnityAction action) {
		// The action passed in runs through LoginUIManager.CloseUI; MsdkLogin uses this to start
		// the server login only after the UI is closed.
		LoginUIManager.instance.CloseUI (action);
	}

	/// <summary>
	/// 游客登录按钮
	/// </summary>
	private void RequestTourstLogin() {
		// A guest login uses the device ID as its identity. UserType is set to the guest type
		// before the request so that both result callbacks can branch on it.
		DataEyeStatistics.GameStatisticsNumBeforeLogin ("游客登陆");
		// The spinner only appears after the delay of 1 given to the timer, so a fast response
		// closes it before it shows.
		ShowLoding();
		CommonTools.HumanSoundDes("s_moon_002");
		PlayerDataUtil.UserType = ConnectServer.USER_TYPE_TOURST;
		string deviceId = PlayerDataUtil.GetDeviceID();
		PlayerDataUtil.LogError ("游客登陆==="+deviceId);
		ConnectServer.LoginUser(LoginCliendDataUserSuccess, LoginCliendDataUserFail, MessageSend.SetLoginCommon(deviceId, PlayerDataUtil.UserType, PlayerDataUtil.GetDataVersion(deviceId)));
    }

    /// <summary>
    /// 客户登录按钮
    /// </summary>

    private void RequestUserLogin() {
		// Killing the auto-start timer first keeps a manual click from being followed by a second
		// login when the timer fires.
		if (autoStartGame != null) {
			autoStartGame.destory();
		}
		DataEyeStatistics.GameStatisticsNumBeforeLogin ("账号登陆（开始游戏）");
		// All button listeners are cleared while the request is in flight, so extra taps do
		// nothing.
		SetLogingButton();
		ShowLoding();
		CommonTools.HumanSoundDes("s_moon_002");
		// This relies on the cached "type,openId" format: openIdParts[0] is the user type and
		// openIdParts[1] the openId. A value without a comma, or with a non-numeric type, throws here.
		string[] openIdParts = PlayerDataUtil.GetOpenId().Split(',');
		PlayerDataUtil.UserType = short.Parse(openIdParts[0]);
		PlayerDataUtil.LogError ("用户缓存登陆==="+openIdParts[0]+"          "+openIdParts[1]);
		ConnectServer.LoginUser(LoginCliendDataUserSuccess, LoginCliendDataUserFail, MessageSend.SetLoginCommon(openIdParts[1], short.Parse(openIdParts[0]), PlayerDataUtil.GetDataVersion(openIdParts[1])));
    }

	/// <summary>
	/// Requires MSDKMessage.instance.ret to be set, which MsdkLogin checks first. Results go to
	/// LoginMsdkUser*, which can start the guest-bind flow, unlike cached-account logins.
	/// </summary>
	private void RequestLoginRetLogin() {
		CommonTools.HumanSoundDes("s_moon_002");
		PlayerDataUtil.UserType = GetUsetType ();
		PlayerDataUtil.LogError ("用户授权登陆==="+MSDKMessage.instance.ret.open_id);
		ConnectServer.LoginUser (LoginMsdkUserSuccess, LoginMsdkUserFail, MessageSend.SetLoginCommon (MSDKMessage.instance.ret.open_id, PlayerDataUtil.UserType, PlayerDataUtil.GetDataVersion(MSDKMessage.instance.ret.open_id)));
	}

	/// <summary>
	/// 调用第三方返回UserType
	/// </summary>
	private short GetUsetType() {
		// Maps the third-party platform code to an MSDKUserType value, and returns -1 for any
		// unknown platform. Two of the cases also store a payment callback address in
		// YIJIEUtil.Pay_CallBack. SaveOpenId and RequestUserLoginWithBind also call this method,
		// so that side effect repeats with them.
		switch (MSDKMessage.instance.ret.platform) {
		case (int)(MSDKApiUnityPlayer.ePlatform_QQ):
			return (int)MSDKUserType.qq;
		case (int)(MSDKApiUnityPlayer.ePlatform_WX):
			return (int)MSDKUserType.wechat;
		case (int)(MSDKApiUnityPlayer.ePlatform_PC360): 
			YIJIEUtil.Pay_CallBack = "http://sync.1sdk.cn/cb/360/YOUR_APP_ID/sync.html"; 
			return (int)MSDKUserType.pc360;
		case (int)(MSDKApiUnityPlayer.ePlatform_KaiXin): 
			return (int)MSDKUserType.kaixin;
		case (int)(MSDKApiUnityPlayer.ePlatform_Leshi):
			YIJIEUtil.Pay_CallBack = "http://sync.1sdk.cn/cb/lepay/YOUR_APP_ID/sync.html"; 
			return (int)MSDKUserType.leshi;
		case (int)(MSDKApiUnityPlayer.ePlatform_M4399): 
			return (int)MSDKUserType.m4399;
		case (int)(MSDKApiUnityPlayer.ePlatform_TxWB): 
			return (int)MSDKUserType.tencent_weibo;
		case (int)(MSDKApiUnityPlayer.ePlatform_Guest): 
			return (int)MSDKUserType.guest;
		case (int)(MSDKApiUnityPlayer.ePlatform_Sina): 
			return (int)MSDKUserType.WBsinaweibo;
		default:
			return -1;
		}
	}

	/// <summary>
	/// 延时显示加载转盘
	/// </summary>

	private void ShowLoding() {
		// Every call creates a new timer. loadingTime holds only the most recent one, and that is
		// the timer CloseLoading destroys.
		loadingTime = Timer.createTimer("LoadingPanel");
		loadingTime.startTiming(1, delegate {
			LoadingPanle.gameObject.SetActive(true);
		});
	}

	/// <summary>
	/// 关闭加载
	/// </summary>

	private void CloseLoading() {
		// Destroying the timer stops a spinner that has not appeared yet. The panel is hidden only
		// if it is already active.
		if (loadingTime != null) {
			loadingTime.destory();
		}
		if (LoadingPanle.gameObject != null&&LoadingPanle.gameObject.activeSelf) {
			LoadingPanle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 第三方授权返回处理
	/// </summary>

	private void MsdkLogin() {
		// Authorization counts as failed when there is no result or its open_id is empty;
		// SetLoginButton then restores the first-login buttons. On success the third-party UI is
		// closed first, and the server login starts only in its close callback.
		if (MSDKMessage.instance.ret == null ||string.IsNullOrEmpty(MSDKMessage.instance.ret.open_id)) {
			PlayerDataUtil.LogError("第三方授权失败");
			SetLoginButton();
		} else {
			CloseMsdkLogin(delegate {
				PlayerDataUtil.LogError("第三方授权成功——openid" + MSDKMessage.instance.ret.open_id);
				SetLogingButton();
				ShowLoding();
				RequestLoginRetLogin();
			});
		}
	}

	/// <summary>
	/// 设置用户登陆状态按钮显示状态
	/// </summary>
	private void SetLogingButton() {
		// Puts the buttons in a logging-in state. The labels change and every listener is removed,
		// with none added back, so the buttons stay inert until SetLoginButton or ShowLoginUI
		// wires them again.
		LoginAndStartText.text = CSVDataInfo.Language (472);
		TourstAndChangeText.text = CSVDataInfo.Language (36);
		LoginOutLineText.text = CSVDataInfo.Language (472);
		LoginAndStart.onClick.RemoveAllListeners ();
		TourstAndChange.onClick.RemoveAllListeners ();
		LoginOutLine.onClick.RemoveAllListeners ();
	}

	/// <summary>
	/// 移除登录监听并重置按钮
	/// </summary>

	private void CancelLoginEvent() {
		// Unregisters the data and connect listeners for the account login opcodes, then restores
		// the first-login buttons.
		ConnectMessageEvents.RemoveDataListening (NetOpCode.ACCOUNT_LOGIN_RESPONSE);
		ConnectMessageEvents.RemoveConnectListening (NetOpCode.ACCOUNT_LOGIN_REQUEST);
		SetLoginButton ();
	}

	/// <summary>
	/// 根据请求用户第三方访问本地服务器获取用户信息返回，改变button显示状态（显示用户账号登陆、单机模式按钮，绑定游客按钮）并继续游戏
	/// </summary>
	/// <param name="data"></param>
	private void LoginMsdkUserSuccess(ConnectEventData data) {
		PlayerDataUtil.LogError ("成功接收登录本地服务器信息LoginMsdkUserSuccess");
		login = (NetAccountLogin) data;
		// A loginResult of 1 is the only value treated as success; any other value returns to the
		// login buttons and shows tip 378.
		if (login.loginResult == 1) {
			PlayerDataUtil.isLogin = true;
			PlayerDataUtil.LogError("平台类型=" +login.accountType +",是否绑定="+login.isBind+",游客记录="+PlayerDataUtil.GetTourstMaxLevel());
			// A third-party account (accountType non-zero) on a device that also has guest
			// progress goes to the bind flow. For example, accountType 2 with a guest max level of
			// 5 saves the identity and calls CheckBindTourstData instead of entering the game.
			if(login.accountType != 0 && PlayerDataUtil.GetTourstMaxLevel() > 0) {
                PlayerDataUtil.LogError ("第一次服务器登录成功显示绑定窗口");
				SaveOpenId();
				SaveUser();
				SaveUserName(login.role.dataVersion);
				CheckBindTourstData();
			} else {
                PlayerDataUtil.LogError ("第一次服务器登录成功记录账号信息");
                // The persisted commit type is loaded into memory first so the map-bit test sees
                // pending uploads. If the map bit is clear but level keys exist, a map upload is
                // requested. For example, a clear map bit with 3 level keys leads to
                // SetCommitDataType(DataTypeMap).
                PlayerDataUtil.MemoryCommitDataType = PlayerDataUtil.GetBaseFileCommitDataType();
                ConnectServer.StartUpdatePay(null);
                if ((PlayerDataUtil.MemoryCommitDataType & DatTypeNeed.DataTypeMap) != DatTypeNeed.DataTypeMap && CommonTools.LevelKeysForThisGame.Count > 0) {
                    PlayerDataUtil.LogError("登陆发现有没上传的地图1");
                    PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeMap);
                }
                // Auto update is switched on only after a successful login; every failure branch
                // in this class sets it back to false.
                ConnectServer.isAutoUpdate = true;
                PlayerDataUtil.LogError ("保存openid++++++++++");
                // SaveOpenId writes the "type,openId" value that RequestUserLogin later splits.
                // SaveUserName only changes the name when the server's dataVersion is 0.
                SaveOpenId();
				SaveUser();
				SaveUserName (login.role.dataVersion);
				YIJIEUtil.SetRoleData (login.role.roleId.ToString(), login.role.roleName, login.role.maxMainLineIndex.ToString());
				CheckLoginUserData();
			}
		} else {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
            PlayerDataUtil.LogError ("用户登录服务器返回失败，继续游戏");
            SetLoginButton ();
            CommonTools.ShowTheTipsForThisAction(378, null);
		}
	}

	/// <summary>
	/// 根据第三方账号访问本地服务器获取用户信息失败，改变button显示状态（显示用户账号登陆、游客模式按钮）并继续游戏
	/// </summary>
	/// <param name="code"></param>
	private void LoginMsdkUserFail(short code) {
		// A code of -1 closes the spinner and redraws through ShowLoginUI. Any other code calls
		// SetLoginButton, which also clears the cached openId, and shows tip 379.
		if (code != -1) {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
			PlayerDataUtil.LogError ("断网或其他原因登录失败，第一次获取信息失败，继续登录");
	        SetLoginButton ();
            CommonTools.ShowTheTipsForThisAction(379, null);
		} else {
            CloseLoading();
			ShowLoginUI();
		}
	}

	/// <summary>
	/// 游客模式或已授权记录游戏信息登陆成功处理
	/// </summary>
	/// <param name="data"></param>
	private void LoginCliendDataUserSuccess (ConnectEventData data) {
		// Handles both cached-account and guest logins. It does not call SaveOpenId, because a
		// cached account already has its value stored.
		PlayerDataUtil.LogError ("成功接收登录本地服务器信息LoginCliendDataUserSuccess");
		login = (NetAccountLogin) data;
		if (login.loginResult == 1) {
            PlayerDataUtil.MemoryCommitDataType = PlayerDataUtil.GetBaseFileCommitDataType();
            ConnectServer.StartUpdatePay(null);
            if ((PlayerDataUtil.MemoryCommitDataType & DatTypeNeed.DataTypeMap) != DatTypeNeed.DataTypeMap && CommonTools.LevelKeysForThisGame.Count > 0)
            {
                PlayerDataUtil.LogError("登陆发现有没上传的地图2");
                PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeMap);
            }
            PlayerDataUtil.isLogin = true;
			ConnectServer.isAutoUpdate = true;
            PlayerDataUtil.LogError ("缓存openid服务器登录成功");
            PlayerDataUtil.LogError ("保存openid++++++++++");
            SaveUser();
			SaveUserName (login.role.dataVersion);
			YIJIEUtil.SetRoleData (login.role.roleId.ToString(), login.role.roleName, login.role.maxMainLineIndex.ToString());
			// CheckLoginUserData decides whether local or server data wins and ends in SyncSure or
			// a confirm dialog.
			CheckLoginUserData();
		} else {
			// When the server rejects the login, the game still starts offline. The launch time is
			// recorded for the later clock check, and CheckLoginUserData is skipped.
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
            PlayerDataUtil.LogError ("用户登录服务器返回失败，继续游戏1");
            // The offline launch times appended here are what IsCrossingTimeEvent later requires
            // to be non-decreasing.
            CheckLogoutuserData();
            if(PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST) {
				// Passing 0 forces the version-0 branch of SaveUserName, so a guest with no server
				// role still gets a default name.
				SaveUserName(0);
			}
			StartGame();
		}
	}

	/// <summary>
	/// 进入游戏失败处理
	/// </summary>
	/// <param name="code"></param>
	private void LoginCliendDataUserFail(short code) {
		// Any code other than -1 plays offline like a rejected login. With -1, ShowLoginUI redraws
		// the screen: a cached account keeps its openId and gets a new auto-start timer, while a
		// guest, whose openId SetLoginButton had cleared, sees the first-login buttons.
		if (code != -1) {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
            PlayerDataUtil.LogError ("断网或其他原因登录失败，继续游戏2");
            CheckLogoutuserData ();
            if(PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST) {
				SaveUserName(0);
			}
			StartGame();
		} else {
            CloseLoading();
			ShowLoginUI();
		}
	}
	
	/// <summary>
	/// 设置数据保存，进入游戏
	/// </summary>
	
	private void StartGame() {
		// The analytics account is the device ID for guests and the stored user ID for everyone
		// else. The map scene is loaded only here.
		DataEyeStatistics.GameStatisticsNumBeforeLogin ("大地图");
		if (PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST) {
			DCAccount.login(PlayerDataUtil.GetDeviceID());
		} else {
			DCAccount.login(PlayerDataUtil.GetUserId() + "");
		}

		LoadingManager.LoadLevel(SceneManager.SceneMap, false);
	}

	/// <summary>
	/// 异常处理
	/// </summary>

	private void loginUserFail(short opcode) {
		// Guests always continue offline. For other users, an authorization result whose open_id
		// differs from the cached openId value sends them back to the login buttons; otherwise the
		// game starts offline.
		if (PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST) {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
            PlayerDataUtil.LogError ("断网或其他原因登录失败，继续游戏3");
            CheckLogoutuserData ();
            StartGame ();
		} else {
			PlayerDataUtil.LogError ("PlayerDataUtil.GetOpenId()==="+ PlayerDataUtil.GetOpenId()+"             55");
			if(MSDKMessage.instance.ret != null && !PlayerDataUtil.GetOpenId().Equals(MSDKMessage.instance.ret.open_id)) {
				PlayerDataUtil.LogError ("断网或其他原因登录失败，第一次获取信息失败，继续登录");
				SetLoginButton();
			} else {
				PlayerDataUtil.isLogin = false;
				ConnectServer.isAutoUpdate = false;
                PlayerDataUtil.LogError ("断网或其他原因登录失败，继续游戏4");
                CheckLogoutuserData ();
                StartGame ();
			}
		}
		
	}

	/// <summary>
	/// 绑定游客账号
	/// </summary>

	private void RequestBind() {
		// Binds this device's guest identity to the authorized open_id, so
		// MSDKMessage.instance.ret must still be set. In the bind flow it runs after the guest
		// login and any guest data upload.
		ConnectServer.BindUser(BindSeccess, BindFail, MessageSend.SetBindUser(PlayerDataUtil.GetDeviceID(), MSDKMessage.instance.ret.open_id));
	}

	/// <summary>
	/// 绑定游客账号成功
	/// </summary>
	/// <param name="data"></param>
	private void BindSeccess(ConnectEventData data) {
		NetAccountBind netData = (NetAccountBind) data;
		// After a successful bind, all local data is removed before logging in as the account, so
		// that login reconciles against a cleared local store. Any other status shows tip 384 and
		// cancels the bind.
		if (netData.bindStatus == (int)BindAccountType.BindSuccess) {
            PlayerDataUtil.LogError ("绑定成功，删除所有记录");
            PlayerDataUtil.RemoveAllData ();
            PlayerDataUtil.LogError ("登录用户账号获取游戏记录");
            RequestUserLoginWithBind (ResetUserDataSuccess, ResetUserDataFail);
		} else {
			PlayerDataUtil.LogError("服务器返回绑定失败，重试");
			CommonTools.ShowTheTipsForThisAction(384, null);
            SyncCancel();
		}
	}

	/// <summary>
	/// 绑定游客账号失败
	/// </summary>
	/// <param name="code"></param>
	private void BindFail(short code) {
        PlayerDataUtil.LogError("绑定失败，重试");
        // SyncCancel logs out the channel and restores the first-login buttons, so the player must
        // authorize again.
        SyncCancel ();
        CommonTools.ShowTheTipsForThisAction(385, null);
	}

	/// <summary>
	/// 重置数据成功
	/// </summary>

	private void SyncSure() {
		// Uses the server time from the last login response, so login must be set. Every path in
		// CheckLoginUserData that enters the game without a dialog ends here.
		GameLoginUtil.ResetEveryDayConfig (login.currentServerTime);
		StartGame();
	}

	/// <summary>
	/// 保存缓存openId
	/// </summary>
	private void SaveOpenId() {
		// Stores the user type and openId joined by a comma. For example, type 3 and openId abc
		// give "3,abc". An unknown platform gives "-1,abc", which short.Parse in RequestUserLogin
		// still accepts. The openId field keeps the bare id for RequestUserLoginWithBind.
		PlayerDataUtil.SetOpenId (GetUsetType() + "," + MSDKMessage.instance.ret.open_id);
		openId = MSDKMessage.instance.ret.open_id;
	}

	/// <summary>
	/// 保存缓存玩家Id,账号
	/// </summary>
	private void SaveUser() {
		// userId mirrors the role ID written to PlayerDataUtil; the account value comes from the
		// same response.
		userId = login.role.roleId;
		PlayerDataUtil.SetUserId(login.role.roleId);
		PlayerDataUtil.SetUserAccount(login.role.userAccount);
	}

	/// <summary>
	/// 保存玩家名字
	/// </summary>
	private void SaveUserName(int version) {
		Debug.Log("version========="+version);
		// The name changes only when the server has no data version. A guest still carrying the
		// fixed default name literal gets "游客" plus the last six characters of the device ID,
		// padded on the left with zeros. For example, "ABCDEF12" gives "CDEF12" and "123" gives
		// "000123". Other users take the third-party user name after
		// TipsForChangeNameUiManager.Proc.
		if(version == 0) {
			if(PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST) {
				if(PlayerDataUtil.GetUserName().Equals("美少女玩家")) {
					string deviceId = PlayerDataUtil.GetDeviceID();
					if(deviceId.Length > 6) {
						deviceId = deviceId.Remove(0,deviceId.Length - 6);
					} else {
						int padCount = 6 - deviceId.Length;
						for(int i = 0;i < padCount;i ++) {
						    deviceId = "0" + deviceId;
						}
					}
					Debug.Log("首次游客登陆设置名字游客"+deviceId);
					PlayerDataUtil.SetUserName("游客" + deviceId);
				}
			} else {
				string name = TipsForChangeNameUiManager.Proc(MSDKMessage.instance.UserName);
				PlayerDataUtil.SetUserName(name);
			}
		}
	}

	/// <summary>
	/// 绑定更换账号失败
	/// </summary>
	private void SyncCancel() {
		// Used when a bind step fails or the player declines it. The channel session ends and the
		// first-login buttons, which clear the cached openId, come back.
		MSDKMessage.instance.LogoutChannel();
		SetLoginButton ();
	}
	/// <summary>
	/// 绑定游客账号提示框
	/// </summary>
	private void ShowBindTourstDialog(bool isupdate) {
		// Builds the dialog from language templates 290 and 289 by text replacement: XX and AA get
		// a platform label (only for the wechat type; empty otherwise), BB the account level, CC
		// is removed, and DD the guest max level.
		string item1 = string.Empty;
		string item2 = string.Empty;
		if(PlayerDataUtil.UserType == (int) MSDKUserType.wechat) {
			item1 = CSVDataInfo.Language (290).Replace ("XX", "微信"); 
			item2 = CSVDataInfo.Language (289).Replace ("AA", "微信");
	        int curmap = 0;
            // isupdate is true after the guest data was just uploaded, so the local highest level
            // is used; otherwise the level reported by the server is used.
            if(isupdate) {
                curmap = CommonTools.GetTheHighLevelNow();
			} else {
                curmap = login.role.maxMainLineIndex;
			}
			item2 = item2.Replace ("BB", curmap + string.Empty); 
			item2 = item2.Replace ("CC", string.Empty);
			int tourstmap =  PlayerDataUtil.GetTourstMaxLevel();
			item2 = item2.Replace ("DD", tourstmap + string.Empty);
			// If the account level is at least the guest level, GG is removed. For example, 12
			// versus 8 removes it, while 5 versus 8 puts text 299 there. EE and FF are replaced
			// after GG, so any placeholders inside text 299 are also filled in.
			if(curmap >= tourstmap) {
				item2 = item2.Replace ("GG", string.Empty); 
			} else {
				item2 = item2.Replace ("GG", CSVDataInfo.Language (299));
				item2 = item2.Replace ("EE", "游客模式"); 
				item2 = item2.Replace ("FF", "微信账号");
			}
		} else {
			item1 = CSVDataInfo.Language (290).Replace ("XX", string.Empty); 
			item2 = CSVDataInfo.Language (289).Replace ("AA", string.Empty);
			int curmap = 0;
            if (isupdate) {
                curmap = CommonTools.GetTheHighLevelNow();
			} else {
                curmap = login.role.maxMainLineIndex;
			}
			item2 = item2.Replace ("BB", curmap + string.Empty); 
			item2 = item2.Replace ("CC", string.Empty);
			int tourstmap =  PlayerDataUtil.GetTourstMaxLevel();
			item2 = item2.Replace ("DD", tourstmap + string.Empty);
			if(curmap >= tourstmap) {
				item2 = item2.Replace ("GG", string.Empty); 
			} else {
				item2 = item2.Replace ("GG", CSVDataInfo.Language (299));
				item2 = item2.Replace ("EE", "游客模式"); 
				item2 = item2.Replace ("FF", "账号");
			}
		}
        PlayerDataUtil.LogError(item2);
        // Confirming continues the bind with a guest login; cancelling calls SyncCancel.
        CommonTools.ShowTheTipsForSureButtonAnd(item1, item2, CSVDataInfo.Language (35), CSVDataInfo.Language (36), () => RequestTourstLoginWithBind(), SyncCancel);
	}

	/// <summary>
	/// 保存游客信息并绑定游客账号
	/// </summary>
	private void CheckBindTourstData() {
		// The first bind step after an account login. If the checks allow an upload and a data
		// type is pending, local data is uploaded to the account and the dialog then shows the
		// local level. If not, the dialog shows the server level.
		if (CheckLogoutTourstData ()) {
			short type = PlayerDataUtil.GetBaseFileCommitDataType ();
			PlayerDataUtil.LogError("上传用户数据==="+type);
			if(type == -1) {
				PlayerDataUtil.LogError("数据类型为-1，不上传用户数据");
				ShowBindTourstDialog(false);
			} else {
				ConnectServer.UpdateUserDate(UpdateUserDateSuccess, UpdateUserDateFail, type, ConnectServer.GetDataBuffer(type));
			}
		} else {
			PlayerDataUtil.LogError ("不上传用户数据");
			ShowBindTourstDialog (false);
		}
	}

	/// <summary>
	/// 发送游客账号信息
	/// </summary>

	private void RequestTourstLoginWithBind() {
		// Uses the default callbacks, which continue with a guest data upload and RequestBind.
		RequestTourstLoginWithBind(TourstLoginWithBindSuccess, TourstLoginWithBindFail);
	}

	/// <summary>
	/// 绑定游客账号以后请求游客账号登陆
	/// </summary>

	private void RequestTourstLoginWithBind(UnityAction<ConnectEventData> success, UnityAction<short> fail) {
		// The guest type is passed directly, but PlayerDataUtil.UserType stays unchanged until a
		// success callback sets it.
		PlayerDataUtil.isLogin = false;
		string deviceId = PlayerDataUtil.GetDeviceID();
		PlayerDataUtil.LogError ("绑定登陆游客账号=="+deviceId);
		ConnectServer.LoginUser(success, fail, MessageSend.SetLoginCommon(deviceId, ConnectServer.USER_TYPE_TOURST, PlayerDataUtil.GetDataVersion(deviceId)));
	}

	/// <summary>
	/// 绑定游客账号以后请求用户账号登陆
	/// </summary>

	private void RequestUserLoginWithBind(UnityAction<ConnectEventData> success, UnityAction<short> fail) {
		PlayerDataUtil.isLogin = false;
		// Relies on the openId field that SaveOpenId set earlier in the same bind flow. UserType
		// is recalculated from the authorization result, because the guest login changed it.
		PlayerDataUtil.UserType = GetUsetType();
		PlayerDataUtil.LogError ("绑定登陆用户账号=="+openId);
		ConnectServer.LoginUser(success, fail, MessageSend.SetLoginCommon(openId,PlayerDataUtil.UserType, PlayerDataUtil.GetDataVersion(openId)));
	}

	/// <summary>
	/// 绑定游客账号后用户账号登陆成功
	/// </summary>

	private void ResetUserDataSuccess(ConnectEventData data) {
		login = (NetAccountLogin) data;
		// Mirrors the normal success branch of LoginMsdkUserSuccess, but always goes to
		// CheckLoginUserData because the local data was just removed. A rejected login shows tip
		// 387 from the fail path or tip 386 here.
		if (login.loginResult == 1) {
            PlayerDataUtil.MemoryCommitDataType = PlayerDataUtil.GetBaseFileCommitDataType();
            ConnectServer.StartUpdatePay(null);
            if ((PlayerDataUtil.MemoryCommitDataType & DatTypeNeed.DataTypeMap) != DatTypeNeed.DataTypeMap && CommonTools.LevelKeysForThisGame.Count > 0)
            {
                PlayerDataUtil.LogError("登陆发现有没上传的地图3");
                PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeMap);
            }
            PlayerDataUtil.isLogin = true;
			ConnectServer.isAutoUpdate = true;
			PlayerDataUtil.LogError("用户账号登录成功，初始化用户数据，开始游戏----" + PlayerDataUtil.UserType);
            PlayerDataUtil.LogError ("保存openid++++++++++");
            SaveOpenId();
			SaveUser();
			SaveUserName (login.role.dataVersion);
			YIJIEUtil.SetRoleData (login.role.roleId.ToString(), login.role.roleName, login.role.maxMainLineIndex.ToString());
			CheckLoginUserData();
		} else {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
			PlayerDataUtil.LogError ("用户账号登录失败，不能初始化用户数据");
			SetLoginButton ();
            CommonTools.ShowTheTipsForThisAction(386, null);
		}
	}

	/// <summary>
	/// 绑定游客账号后用户账号登陆失败
	/// </summary>

	private void ResetUserDataFail(short code) {
		// Like the other fail handlers, -1 redraws through ShowLoginUI, while any other code
		// clears the session flags and shows tip 387.
		if (code != -1) {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
			SetLoginButton ();
       	    CommonTools.ShowTheTipsForThisAction(387, null);
		} else {
            CloseLoading();
			ShowLoginUI();
		}
	}

	/// <summary>
	/// 发送更换账号信息成功
	/// </summary>
	/// <param name="data"></param>
	private void TourstLoginWithBindSuccess(ConnectEventData data) {
		login = (NetAccountLogin) data;
		// The guest login inside the bind flow. It saves the guest role, uploads guest data when
		// CheckLogoutTourstData allows and a type is pending, and then binds. isAutoUpdate is not
		// switched on here.
		if (login.loginResult == 1) {
            PlayerDataUtil.LogError("登录游客账号成功");
			PlayerDataUtil.isLogin = true;
			PlayerDataUtil.UserType = ConnectServer.USER_TYPE_TOURST;
			SaveUser();
			SaveUserName(login.role.dataVersion);
			// CheckLogoutTourstData now compares against this guest response, because login was
			// just replaced.
			if (CheckLogoutTourstData ()) {
				short type = PlayerDataUtil.GetBaseFileCommitDataType();
				PlayerDataUtil.LogError("上传游客记录---" + type);
				if(type == -1) {
					PlayerDataUtil.LogError("数据类型为-1，不上传游客记录");
					RequestBind();
				} else {
					ConnectServer.UpdateUserDate(UpdateTourstDateSuccess, UpdateTourstDateFail, type, ConnectServer.GetDataBuffer(type));
				}
			} else {
				PlayerDataUtil.LogError ("不上传游客记录");
				RequestBind();
			}
		} else {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
			PlayerDataUtil.LogError ("获取本地服务器返回登录游客账号失败");
			SetLoginButton ();
		}
	}

	/// <summary>
	/// 发送更换账号信息失败
	/// </summary>
	/// <param name="code"></param>
	private void TourstLoginWithBindFail(short code) {
		// Failure ends the bind at the login buttons; -1 redraws through ShowLoginUI instead.
		if (code != -1) {
			PlayerDataUtil.isLogin = false;
			ConnectServer.isAutoUpdate = false;
			PlayerDataUtil.LogError ("登录游客账号失败");
			SetLoginButton ();
		} else {
            CloseLoading();
			ShowLoginUI();
		}
	}

	/// <summary>
	/// 上传用户成功
	/// </summary>
	private void UpdateUserDateSuccess(ConnectEventData data) {
		PlayerDataUtil.LogError("上传用户数据接收成功");
		NetCommitDataInfo info = (NetCommitDataInfo)data;
		// On UpdateLevelSuccess the local data version goes up by one (for example, 4 to 5) and
		// the commit type becomes -1, the value the upload checks read as nothing pending. Any
		// other status shows tip 380 and returns to the login buttons.
		switch(info.status) {
		case (int)UpdateLevelType.UpdateLevelSuccess:
			PlayerDataUtil.SetDataVersion(PlayerDataUtil.GetDataVersion() + 1);
			PlayerDataUtil.SetCommitDataType(-1);
			PlayerDataUtil.LogError("上传用户数据成功，登录游客账号");
			// isupdate is true so the dialog shows the local level that was just uploaded.
			ShowBindTourstDialog(true);
			break;
		default:
			PlayerDataUtil.LogError("上传用户数据服务器返回失败");
			CommonTools.ShowTheTipsForThisAction(380, null);
            SetLoginButton ();
			break;
		}
	}

	/// <summary>
	/// 上传用户失败
	/// </summary>
	private void UpdateUserDateFail(short code) {
		PlayerDataUtil.LogError("上传用户数据失败");
        // A failed transport ends the bind at the login buttons and shows tip 381.
        SetLoginButton();
        CommonTools.ShowTheTipsForThisAction(381, null);
	}
	/// <summary>
	/// 上传游客成功
	/// </summary>
	private void UpdateTourstDateSuccess(ConnectEventData data) {
		PlayerDataUtil.LogError("上传游客数据接收成功");
        NetCommitDataInfo info = (NetCommitDataInfo)data;
		// Same version bump and reset as after the account upload, but it continues directly to
		// RequestBind without a dialog.
		switch(info.status) {
		case (int)UpdateLevelType.UpdateLevelSuccess:
			PlayerDataUtil.SetDataVersion(PlayerDataUtil.GetDataVersion() + 1);
			PlayerDataUtil.SetCommitDataType(-1);
			PlayerDataUtil.LogError("上传游客数据成功，发送绑定协议");
			RequestBind();
			break;
		default:
			PlayerDataUtil.LogError("上传游客数据服务器返回失败");
			SetLoginButton();
            CommonTools.ShowTheTipsForThisAction(382, null);
            break;
		}
	}

	/// <summary>
	/// 上传游客失败
	/// </summary>
	private void UpdateTourstDateFail(short code) {
		PlayerDataUtil.LogError("上传游客数据失败");
        // A failed guest upload stops before binding and shows tip 383.
        SetLoginButton();
        CommonTools.ShowTheTipsForThisAction(383, null);
	}

	/// <summary>
	/// 设置登录、游客模式按钮
	/// </summary>
	private void SetLoginButton() {
		// Clearing the cached openId makes the next ShowLoginUI also choose this layout. The
		// package name is read through an Android Java static call, so this runs only on the
		// Android runtime.
		CloseLoading ();
		PlayerDataUtil.SetOpenId (string.Empty);
		LoginAndStart.gameObject.SetActive (true);
		TourstAndChange.gameObject.SetActive (true);
		AndroidJavaClass jc = new AndroidJavaClass("com.privirex.msnzs.MsnzsUtil");
		string packagename = jc.CallStatic<string>("GetPackageName");
	    // One specific package shows a single button wired to third-party login and hides the
	    // other two. Every other package shows the login and guest buttons.
	    if(packagename.Equals("com.kaixin.msnmmx.leshi")){
	    LoginOutLineText.text = CSVDataInfo.Language (474);
	    LoginOutLine.onClick.RemoveAllListeners ();
	    LoginOutLine.onClick.AddListener (UserLoginOnClick);
		LoginAndStart.gameObject.SetActive (false);
		TourstAndChange.gameObject.SetActive (false);
		LoginOutLine.gameObject.SetActive (true);
	    }else{
		LoginAndStartText.text = CSVDataInfo.Language (473);	
		TourstAndChangeText.text = CSVDataInfo.Language (377);	
		LoginAndStart.onClick.RemoveAllListeners ();	
		LoginAndStart.onClick.AddListener (UserLoginOnClick);	
		TourstAndChange.onClick.RemoveAllListeners ();	
		TourstAndChange.onClick.AddListener (RequestTourstLogin);
        LoginOutLine.gameObject.SetActive (false);
	    LoginAndStart.gameObject.SetActive (true);
	    TourstAndChange.gameObject.SetActive (true);
	    }
	}

	/// <summary>
	/// 单机模式，首次装新游戏，记录游戏启动次数
	/// </summary>
	public void CheckLogoutuserData() {
		//第一次登录单机模式添加启动游戏
		List<long> outLineTimes = PlayerDataUtil.GetOutLineTimes ();
		outLineTimes.Add (PlayerDataUtil.DateTimeNowToMillisecond ());
		PlayerDataUtil.SetOutLineTimes (outLineTimes);
	}

	/// <summary>
	/// 用户有穿越事件时的服务器弹框
	/// </summary>
	public void ShowRemoveUserDataDialog(int num) {
        // Confirming replaces local data with the server account data from login and then enters
        // the game. Callers pass 460 for a clock problem, 461 for mismatched versions and 462 for
        // too much clock drift.
        CommonTools.ShowTheTipsForThisAction (num, delegate {
			PlayerDataUtil.DownLoadTheAccountData(login);
			SyncSure();
		});
	}

    /// <summary>
    /// Used when the server version is 0 but local data exists. Confirming clears local data
    /// against the server role and queues a full upload with type 61.
    /// </summary>
    public void ShowServerRemoveUserDataDialog(int num) {
        CommonTools.ShowTheTipsForThisAction(num, delegate {
            PlayerDataUtil.ServerRemoveClientData(login);
            short type = 61;
            // The first mapSize entries of login.role.maps become the stored level keys, and the
            // map bit is added. For example, mapSize 2 stores two map IDs and sets type to 61 |
            // DataTypeMap.
            if (login.role.mapSize > 0)
            {
                List<string> keys = new List<string>();
                for (int i = 0; i < login.role.mapSize; i++)
                {
                    keys.Add(login.role.maps[i].mapId);
                }
                DataEncryption.SetDatasInList(CommonTools.KeyOfForCurLevelString, keys);
                type |= DatTypeNeed.DataTypeMap;
            }
            PlayerDataUtil.SetCommitDataType(type);
            SyncSure();
        });
    }

    /// <summary>
    /// 用户已经授权并且上传服务器登陆成功，检测是否有穿越事件，是否可以直接进入游戏
    /// </summary>
    public void CheckLoginUserData()
    {
        PlayerDataUtil.LogError(PlayerDataUtil.GetTimeDifference() + "----上次登陆完毕的时间差");
        // "nul" means no clock difference is stored yet, so the first check skips the drift test.
        if (PlayerDataUtil.GetTimeDifference().Equals("nul"))
        {
            long nowtimedifference = PlayerDataUtil.DateTimeNowToMillisecond() - login.currentServerTime;
            PlayerDataUtil.LogError(nowtimedifference + "======客户端与服务器的时间差");
            // Clock rollback found in the offline launches: the server data is offered through
            // dialog 460.
            if (IsCrossingTimeEvent())
            {
                PlayerDataUtil.LogError("首次登陆有穿越事件不上传");
                ShowRemoveUserDataDialog(460);
            }
            else
            {
                // Once the rollback check passes, the offline launch list is emptied so the next
                // check starts fresh.
                PlayerDataUtil.SetOutLineTimes(new System.Collections.Generic.List<long>());
                PlayerDataUtil.LogError("首次登陆不判断直接进入dataVersion=" + login.role.dataVersion);
                // Order matters. A matching clientKey wins first and adopts the server version.
                // Next, a server version above 0 with local 0 downloads, and both at 0 uploads
                // everything. Server 0 with local above 0 opens dialog 463, and differing versions
                // open 461. For example, server 5 with local 3 and different keys reaches 461,
                // while 3 and 3 enters directly.
                if (login.role.clientKey == PlayerDataUtil.GetClientKey())
                {
                    PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                    PlayerDataUtil.LogError("客户端钥匙相同，正常开始游戏1");
                    SyncSure();
                }
                else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("服务器版本大于本地版本使用服务器数据1");
                    PlayerDataUtil.DownLoadTheAccountData(login);
                    SyncSure();
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("服务器没有数据或者本地有数据开始上传所数据1");
                    PlayerDataUtil.SetCommitDataType(61);
                    SyncSure();
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                {
                    PlayerDataUtil.LogError("服务器版本重置为0本地有数据使用本地初始数据上传1");
                    ShowServerRemoveUserDataDialog(463);
                }
                else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                {
                    PlayerDataUtil.LogError("服务器版本和本地版本号不统一，本地记录小于服务器使用服务器1");
                    ShowRemoveUserDataDialog(461);
                }
                else
                {
                    SyncSure();
                }
            }
            // The new difference is stored whichever branch ran, so the next login compares
            // against this value.
            PlayerDataUtil.SetTimeDifference(nowtimedifference);
        }
        else
        {
            long nowtimedifference = PlayerDataUtil.DateTimeNowToMillisecond() - login.currentServerTime;
            PlayerDataUtil.LogError(nowtimedifference + "======客户端与服务器的时间新差");
            long oldttime;
            try
            {
                // An unparseable stored value falls back to the current difference, making the
                // change 0 so it passes the drift test.
                oldttime = long.Parse(PlayerDataUtil.GetTimeDifference());
            }
            catch (Exception)
            {
                oldttime = nowtimedifference;
            }
            // The change in client-minus-server time must stay under 600000 ms. For example,
            // stored 5000 and now 8000 give 3000 and pass; now 900000 fails and dialog 462 offers
            // the server data.
            if (Mathf.Abs(nowtimedifference - oldttime) < 600000)
            {
                PlayerDataUtil.LogError("时间误差在2分钟之内，检查是否有穿越事件");
                if (IsCrossingTimeEvent())
                {
                    PlayerDataUtil.LogError("有穿越事件，使用服务器存档" + PlayerDataUtil.GetTimeDifference());
                    ShowRemoveUserDataDialog(460);
                }
                else
                {
                    PlayerDataUtil.SetOutLineTimes(new System.Collections.Generic.List<long>());
                    PlayerDataUtil.LogError("正常进入游戏，清空断网游戏次数" + PlayerDataUtil.GetTimeDifference());
                    if (login.role.clientKey == PlayerDataUtil.GetClientKey())
                    {
                        PlayerDataUtil.LogError("客户端钥匙相同，正常开始游戏2");
                        PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                        SyncSure();
                    }
                    else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("服务器版本大于本地版本使用服务器数据2");
                        PlayerDataUtil.DownLoadTheAccountData(login);
                        SyncSure();
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("服务器没有数据或者本地有数据开始上传所数据2");
                        PlayerDataUtil.SetCommitDataType(61);
                        SyncSure();
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                    {
                        PlayerDataUtil.LogError("服务器版本重置为0本地有数据使用本地初始数据上传2");
                        ShowServerRemoveUserDataDialog(463);
                    }
                    else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                    {
                        PlayerDataUtil.LogError("服务器版本和本地版本号不统一，本地记录小于服务器使用服务器2");
                        ShowRemoveUserDataDialog(461);
                    }
                    else
                    {
                        SyncSure();
                    }
                }
            }
            else
            {
                PlayerDataUtil.LogError("时间误差在2分钟之外，回档，使用网络数据" + PlayerDataUtil.GetTimeDifference());
                ShowRemoveUserDataDialog(462);
            }
            PlayerDataUtil.SetTimeDifference(nowtimedifference);
        }
    }

    /// <summary>
    /// 判断单机模式下，有没有修改过时间戳
    /// </summary>
    public bool IsCrossingTimeEvent()
    {
        // Returns true when the offline launch times go backwards at any point, which means the
        // device clock was set back. The current time is appended to the list that was read, but
        // this method never calls SetOutLineTimes.
        List<long> outLineTimes = PlayerDataUtil.GetOutLineTimes();
        PlayerDataUtil.LogError("单机运行游戏的次数==" + outLineTimes.Count);
        long lastTime = 0;
        bool isError = false;
        outLineTimes.Add (PlayerDataUtil.DateTimeNowToMillisecond ());
        for (int i = 0; i < outLineTimes.Count; i ++) {
            PlayerDataUtil.LogError ("单机运行游戏==" + outLineTimes[i]);
            // For example, [100, 200, 150, now] fails at 150. An empty stored list holds only now
            // and returns false.
            if (lastTime <= outLineTimes [i]) {
                lastTime = outLineTimes [i];
			} else {
				isError = true;
				break;
			}
		}
		return isError;
    }

    /// <summary>
    /// 验证账号与本地记录是否相同，包括穿越事件，如果相同是否可以继续进行游戏并上传数据
    /// </summary>
    public bool CheckLogoutTourstData()
    {
        // Runs the same clock and version checks as CheckLoginUserData, but returns whether local
        // data may be uploaded instead of opening dialogs. It is true only for a matching
        // clientKey, for both versions at 0 (which also queues type 61), or for equal versions.
        bool ret = false;
        if (PlayerDataUtil.GetTimeDifference().Equals("nul"))
        {
            if (IsCrossingTimeEvent())
            {
                PlayerDataUtil.LogError("Tourst--绑定首次登陆有穿越事件不上传");
                ret = false;
            }
            else
            {
                PlayerDataUtil.SetOutLineTimes(new System.Collections.Generic.List<long>());
                if (login.role.clientKey == PlayerDataUtil.GetClientKey())
                {
                    PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                    PlayerDataUtil.LogError("Tourst--绑定首次客户端钥匙相同，上传缓存的type类型数据");
                    ret = true;
                }
                else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("Tourst--绑定首次登陆服务器版本大于本地版本不上传");
                    ret = false;
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                {
                    PlayerDataUtil.LogError("Tourst--绑定首次服务器没有数据或者本地没有上传过数据开始上传");
                    PlayerDataUtil.SetCommitDataType(61);
                    ret = true;
                }
                else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                {
                    PlayerDataUtil.LogError("Tourst--绑定首次服务器版本重置为0本地有数据不上传");
                    ret = false;
                }
                else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                {
                    PlayerDataUtil.LogError("Tourst--绑定首次 服务器版本和本地版本号不统一，本地记录小于服务器使用服务器不上传");
                    ret = false;
                }
                else
                {
                    ret = true;
                }
            }
            // Even when the result is false, the current clock difference is stored, so the next
            // check compares against it.
            PlayerDataUtil.SetTimeDifference(PlayerDataUtil.DateTimeNowToMillisecond() - login.currentServerTime);
        }
        else
        {
            long nowtimedifference = PlayerDataUtil.DateTimeNowToMillisecond() - login.currentServerTime;
            PlayerDataUtil.LogError("Tourst--" + nowtimedifference + "======客户端与服务器的时间新差");
            long oldttime;
            try
            {
                oldttime = long.Parse(PlayerDataUtil.GetTimeDifference());
            }
            catch (Exception)
            {
                oldttime = nowtimedifference;
            }
            // Uses the same 600000 ms drift limit as CheckLoginUserData; beyond it the upload is
            // refused.
            if (Mathf.Abs(nowtimedifference - oldttime) < 600000)
            {
                PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内，检查是否有穿越事件");
                if (IsCrossingTimeEvent())
                {
                    PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内，有穿越事件不上传");
                    ret = false;
                }
                else
                {
                    PlayerDataUtil.SetOutLineTimes(new System.Collections.Generic.List<long>());
                    if (login.role.clientKey == PlayerDataUtil.GetClientKey())
                    {
                        PlayerDataUtil.SetDataVersion(login.role.dataVersion);
                        PlayerDataUtil.LogError("Tourst--客户端钥匙相同，上传缓存的type类型数据");
                        ret = true;
                    }
                    else if (login.role.dataVersion > 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内登陆服务器版本大于本地版本不上传");
                        ret = false;
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() == 0)
                    {
                        PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内服务器没有数据或者本地没有上传过数据开始上传");
                        PlayerDataUtil.SetCommitDataType(61);
                        ret = true;
                    }
                    else if (login.role.dataVersion == 0 && PlayerDataUtil.GetDataVersion() > 0)
                    {
                        PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内服务器版本重置为0本地有数据不上传");
                        ret = false;
                    }
                    else if (login.role.dataVersion != PlayerDataUtil.GetDataVersion())
                    {
                        PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之内 服务器版本和本地版本号不统一，本地记录小于服务器使用服务器不上传");
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            else
            {
                PlayerDataUtil.LogError("Tourst--绑定时间误差在2分钟之外，不上传");
                ret = false;
            }
            PlayerDataUtil.SetTimeDifference(nowtimedifference);
        }
        return ret;
    }
}
