using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.IO;
using UnityEngine.Events;
using Msdk;
using cn.sharesdk.unity3d;
public class MSDKMessage : MonoBehaviour
{
    public class MsdkLoginEvent< LoginRet> : UnityEvent< LoginRet>
    {

    }
	public  static MSDKMessage instance;
	public string UserName = "美少女玩家";
	public UnityEvent msdkLoginEvent;
	public UnityEvent SharEvent = new UnityEvent();
	[HideInInspector]
	public Msdk.LoginRet ret;
	public ShareSDK ssdk;
    private static bool isExist = false;
    private int payNum;
    private string payType = string.Empty;
    private string code;
    private string message = string.Empty;
    private string shareimage = "ShareImage";
    private bool _isquitTipsNow = false;

    /// <summary>
    /// 登录接口的回包结果
    /// </summary>
    /// <param name="jsonRet"></param>
    public void OnLoginNotify(string jsonRet)
    {
        ret = Msdk.LoginRet.ParseJson(jsonRet);
        if (ret != null && !string.IsNullOrEmpty(ret.open_id))
        {
            switch (ret.flag)
            {
                case 0:
                    switch (ret.platform)
                    {
                        case 1:
                            string QQAccessToken = String.Empty;
                            for (int i = 0; i < ret.token.Count; ++i)
                            {
                                if (ret.token[i].type == 3)
                                {
                                    QQAccessToken = ret.token[i].value;
                                    break;
                                }
                            }
                            break;
                        case 2:
                            string wxAccessToken = String.Empty;
                            for (int i = 0; i < ret.token.Count; ++i)
                            {
                                if (ret.token[i].type == 2)
                                {
                                    wxAccessToken = ret.token[i].value;
                                    break;
                                }
                            }
                            break;
                    }
                    msdkLoginEvent.Invoke();
                    break;
                case -2:
                    msdkLoginEvent.Invoke();
                    break;
                case 2000:
                case 2001:
                case 2002:
                case 2004:
                default:
                    LogoutChannel();
                    msdkLoginEvent.Invoke();
                    break;
            }
        }
        else
        {
            ret = null;
            msdkLoginEvent.Invoke();
            return;
        }
    }

    public void OnRelationNotify(string jsonRet)
    {
        RelationRet ret = RelationRet.ParseJson(jsonRet);
        if (ret != null && ret.persons.Count > 0)
        {
            UserName = ret.persons[0].nickName;
        }
        msdkLoginEvent.Invoke();
    }

    void OnShareNotify(string jsonRet)
    {
        Debug.Log("OnShareNotify=" + jsonRet);
        ShareRet ret = Msdk.ShareRet.ParseJson(jsonRet);
        if (ret != null)
        {
            message = ret.ToString();
            switch (ret.flag)
            {
                case 0:
                    message = ret.desc;
                    SharEvent.Invoke();
                    SharEvent.RemoveAllListeners();
                    if (PlayerDataUtil.GetSharePackageNum() > 0)
                    {
                        PlayerDataUtil.SetSharePackageNum(0);
                        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeDiamon | DatTypeNeed.DataTypeExtendData1);
                    }

                    break;
                case 1001:
                    message = ret.desc;
                    break;
                case 1003:
                    message = ret.desc;
                    break;
                case 2002:
                    message = ret.desc;
                    break;
                case 2000:
                    message = ret.desc;
                    break;
                case 2001:
                    message = ret.desc;
                    break;
                default:
                    break;
            }


        }
        else
        {
            message = "解析json失败，具体请看log日志";
            return;
        }
        Debug.Log(message);
        return;
    }

    void UnipayNeedLogin(string code)
    {
        switch (PlayerDataUtil.UserType)
        {
            case 1:
                instance.msdkLoginEvent.RemoveAllListeners();
                WGPlatform.Instance.WGLoginQQ();
                break;
            case 2:
                instance.msdkLoginEvent.RemoveAllListeners();
                WGPlatform.Instance.WGLoginWX();
                break;
            default:
                CommonTools.ShowTheLoginUI(() =>
                {
                });
                break;
        }
    }
    void UnipayCallBack(string code)
    {
        int flag = int.Parse(code);
        if (payType.Equals("diamond"))
        {
            AdditionManager.Instance.BuyCallBack(flag, payType, "*");
        }
        else
        {
            TimeShopManager.Instance.BuyCallBack(flag, payType);
        }
    }
	// Use this for initialization
	void Awake ()
    {
		if (instance == null)
		instance = this;		
		msdkLoginEvent = new UnityEvent();
	}
	void Start ()
    {
        if (isExist)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        isExist = true;
        #if UNITY_ANDROID
        AndroidJavaClass javaClass = new AndroidJavaClass("com.privirex.msnzs.MsnzsUtil");
        PlayerDataUtil.packagename = javaClass.CallStatic<string>("GetPackageName");
        switch (PlayerDataUtil.packagename)
        {
            case "com.callator.msnmmx.qihoo":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "qihoo");
                break;
            case "com.callator.msnmmx.youku":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "youku");
                break;
            case "com.callator.msnmmx.uc":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "uc");
                break;
            case "com.callator.msnmmx.mi":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "mi");
                break;
            case "com.callator.msnmmx.leshi":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "leshi");
                break;
            case "com.callator.msnmmx.meitu":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "meitu");
                break;
            case "com.tencent.tmgp.msnmmxnew":
                DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "yingyongbao");
                break;
            default:
                break;
        }
        #endif
        YIJIEUtil.SetLoginListener();
        
    }
    void OnApplicationQuit()
    {
        DCAccount.logout();
        DCAgent.onKillProcessOrExit();
    }
    public void Pay(int num, string type)
    {
        payNum = num;
        payType = type;
        if (!PlayerDataUtil.isAuth)
        {
            CommonTools.ShowTheLoginUI(() =>
            {
            });

            return;
        }

        string goodname = "钻石";
        if (payType.Equals("diamond"))

        {
            switch (payNum)
            {
                case 20:
                    goodname = "一碟宝石";
                    break;
                case 60:
                    goodname = "一礼帽宝石";
                    break;
                case 180:
                    goodname = "一背包宝石";
                    break;
                case 280:
                    goodname = "一宝箱宝石";
                    break;
                case 680:
                    goodname = "天马圣杯宝石";
                    break;
                case 1280:
                    goodname = "彩虹月亮圣杯宝石";
                    break;
            }
        }
        else
        {
            switch (payNum)
            {
                case 60:
                    goodname = "月光礼包";
                    break;
                case 1200:
                    goodname = "新手礼包";
                    break;
                case 300:
                    goodname = "彩虹礼包";
                    break;
                case 280:
                    goodname = "加油礼包";
                    break;
            }
        }
        YIJIEUtil.PayDiamond(num, goodname);
    }
    public void ShowProductList(string s)
    {

    }
    public void ProvideContent(string  s)
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        if (payType.Equals("diamond"))
        {
            AdditionManager.Instance.BuyCallBack(payNum, payType, "*");
        }
        else
        {
            TimeShopManager.Instance.BuyCallBack(payNum, payType);
        }
    }
    public void FailedContent(string  s)
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        int flag = int.Parse(s);
        if (payType.Equals("diamond"))
        {
            AdditionManager.Instance.BuyCallBack(flag, payType, "*");
        }
        else
        {
            TimeShopManager.Instance.BuyCallBack(flag, payType);
        }
    }
    
	public void ShareWechat()
	{
		StartCoroutine("Share");
	}
	void ShareSDKWechat()
    {    
		ssdk.shareHandler = OnShareResultHandler;
		ssdk.ShareContent(PlatformType.WeChat, new ShareContent());
    }
    IEnumerator Share()
    {
		float i=0.0f;
		bool isSend = true;
		string newpath=Application.persistentDataPath + "/" + shareimage + ".jpg";
		if(File.Exists(newpath))
		{
		File.Delete(newpath);
		}
		Texture2D tex= (Texture2D)Resources.Load("SharePicture/ShareImage_OutLine");
		byte[] imagebytes = tex.EncodeToJPG();

		File.WriteAllBytes(newpath,imagebytes);

		while(!File.Exists(newpath))
		{
			yield return new WaitForSeconds(0.02f);
			i=i+0.02f;
			if(i>=2.0f)
			{
				break;
			}
		}
		if(isSend)
		ShareSDKWechat();
		yield return null;
	}
	void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable result)
	{

		if (state == ResponseState.Success)
		{
			print ("share successfully - share result :");
			print (MiniJSON.jsonEncode(result));
			SharEvent.Invoke();
			SharEvent.RemoveAllListeners();
            if (PlayerDataUtil.GetSharePackageNum() > 0)
            {
                PlayerDataUtil.SetSharePackageNum(0);
                PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeDiamon | DatTypeNeed.DataTypeExtendData1);
            }

		}
		else if(state == ResponseState.Fail)
		{
			print ("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);

		}
		else if(state == ResponseState.Cancel)
		{
			print ("cancel !");

		}
	}
	void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		switch (state) {
		case ResponseState.Success:
			msdkLoginEvent.Invoke();
			break;
		case ResponseState.Fail:
			{
				ret = null;
				msdkLoginEvent.Invoke();
			}

			break;
		case ResponseState.Cancel:
			ret = null;
			msdkLoginEvent.Invoke();
			break;
		default:
			break;
		}

	}
    public void LoginChannel()
    {
        YIJIEUtil.Login();
    }
    public void LogoutChannel()
    {
        YIJIEUtil.Logout();

    }
    void PayResult(string result)
    {
        Debug.Log("------------PayResult=" + result);
        SFJSONObject jsonObject = new SFJSONObject(result);
        string flag = (string)jsonObject.get("result");
        string data = (string)jsonObject.get("data");
        string code = "*";
        if ("0" == flag)
        {
            Debug.Log("pay result = pay success " + data);
            if (payType.Equals("diamond"))
            {
                AdditionManager.Instance.BuyCallBack(payNum, payType, code);
            }
            else
            {
                TimeShopManager.Instance.BuyCallBack(payNum, payType);
            }

        }
        else if ("1" == flag)
        {
            Debug.Log("pay result = pay failure" + data);
            if (data.Equals("user id is null"))
            {
                CommonTools.ShowTheLoginUI(() =>
                {
                });
            }
            else
            {
                if (payType.Equals("diamond"))
                {
                    AdditionManager.Instance.BuyCallBack(-1, payType, code);
                }
                else
                {
                    TimeShopManager.Instance.BuyCallBack(-1, payType);
                }
            }
        }
        else if ("2" == flag)
        {
            code = data;
            Debug.Log("pay result = pay order No" + data);
        }

    }
    void LoginResult(string result)
    {
        Debug.Log("------------loginResult=" + result);
        SFJSONObject jsonObject = new SFJSONObject(result);
        string flag = (string)jsonObject.get("result");
        string customParams = (string)jsonObject.get("customParams");
        if ("0" == flag)
        {
            Debug.Log("login result = logout" + customParams);

        }
        else if ("1" == flag)
        {
            SFJSONObject singleObj = (SFJSONObject)jsonObject.get("userinfo");
            if (singleObj != null)
            {
                long id = long.Parse((string)singleObj.get("id"));
                string channelId = (string)singleObj.get("channelid");
                string channelUserId = (string)singleObj.get("channeluserid");
                UserName = (string)singleObj.get("username");
                string token = (string)singleObj.get("token");
                string productCode = (string)singleObj.get("productcode");

                SFOnlineUser saveUser = new SFOnlineUser(
                     id,
                     channelId,
                     channelUserId,
                     UserName,
                     token,
                     productCode
                 );
                Debug.Log("***********## id:" + id + " channelId:" + channelId + " ChannelUserId:" + channelUserId + " UserName:" + UserName + " ProductCode:" + productCode);

                ret = new Msdk.LoginRet();
                ret.open_id = channelUserId;
                ret.platform = GetChannelId(channelId);
                msdkLoginEvent.Invoke();
                PlayerDataUtil.isAuth = true;
            }

            Debug.Log("login XXXXXXXXX = login success" + customParams);

        }
        else if ("2" == flag)
        {
            Debug.Log("login result = login failed" + customParams);

        }
    }
    void ExitResult(string result)
    {

        Debug.Log("------------ExitResult=" + result);

        SFJSONObject jsonObject = new SFJSONObject(result);

        string flag = (string)jsonObject.get("result");
        string data = (string)jsonObject.get("data");
            Debug.LogError("0");
        if ("0" == flag)
        {
            if (data.Equals("true"))
            {
                Application.Quit();
            }
        }
        else if ("1" == flag)
        {
            SelfExit();
        }
        else
        {
            Application.Quit();
        }
    }
    private int GetChannelId(string id)
    {
        switch (id)
        {
            case "{E7FDED80-15C8FD56}":
                return 6;
                case "{4F881D64-67D18EC7}":
                return 7;
            case "{8DC30018-87058B7A}":
                return 8;
            case "{F52F35C5-A04A1876}":
                return 9;
            case "{DD72FEA8-BCEE13F4}":
                return 10;
            case "{1536DEC0-CC92A1A4}":
                return 11;
            case "{4CB4C42B-71641CB3}":
                return 12;
            default:
                return -1;
        }
    }
    void SelfExit()
    {
        if (CommonTools.DoesInTheUiShowAnimation)
        {
            return;
        }
        if (LoadingObjsManager.Instance.IsInLoading)
        {
            return;
        }
        switch (Application.loadedLevelName)
        {
            case "2":
                if (GameUiManager.Instance != null)
                {
                    GameUiManager.Instance.ShowTheStopGameObject();
                }
                return;
            case "Start":
                return;
            default:
                {
                    if (_isquitTipsNow)
                    {
                        return;
                    }
                    _isquitTipsNow = true;
                    var cameraState = CommonTools.CanMoveTheEasyTouch;
                    var eastState = CommonTools.GetEasyTouchEnable();
                    CommonTools.SetTheCameraCanOrNot(false);
                    CommonTools.SetEasyTouchEnable(false);
                    CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(221), CSVDataInfo.Language(222), string.Empty, string.Empty,()=>
                    {
                        _isquitTipsNow = false;
                        Application.Quit();
                    },()=>
                    {
                        _isquitTipsNow = false;
                        CommonTools.SetTheCameraCanOrNot(cameraState);
                        CommonTools.SetEasyTouchEnable(eastState);
                    });
                }
                break;
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            YIJIEUtil.Exit();
        }
    }
    public void OnLevelWasLoaded(int level)
    {
        _isquitTipsNow = false;
    }
}
