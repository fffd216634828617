/*
 * Drives one row of the friend screens: FillItemUI stores a NetFriendInfo record and a mode
 * constant, sets the shared texts and avatar, then calls a per-mode Fill method that rewires and
 * shows or hides three buttons. Clicks go through LeftOnClick, CenterOnClick and RightOnClick,
 * which switch on the stored ItemUIType to either change the row locally or send a ConnectServer
 * request built by MessageSend. Each request takes a success and a failure callback. Success
 * callbacks cast the reply to a specific Net type and update this row, the daily counters in
 * PlayerDataUtil, or singleton list managers. FillItemUI must run before any click, because every
 * handler reads dataInfo and ItemUIType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// One component serves six list modes, so the same three buttons change label, visibility and
/// click meaning depending on ItemUIType.
/// </summary>
public class FriendListItemManager : MonoBehaviour
{
    /// <summary>
    /// 友情列表体力ui
    /// </summary>
    public const int FriendListPower=1;
    /// <summary>
    /// 友情解除列表
    /// </summary>
    public const int FriendListRemove=2;
    /// <summary>
    /// 友情推荐
    /// </summary>
    public const int FriendRecommend=3;
    /// <summary>
    /// 友情搜索
    /// </summary>
    public const int FriendFind=4;
    /// <summary>
    /// 友情申请
    /// </summary>
    public const int FriendApply=5;
    /// <summary>
    /// 求助
    /// </summary>
    public const int FriendHelper=6;
    [HideInInspector]
    public int ItemUIType;            //Item类型
    //UI界面
    public Image Icon;                //玩家头像
    public Image LeftButtonImage;     //按钮图片
    public Image CenterButtonImage;   //按钮图片
    public Image RightButtonImage;    //按钮图片
    
    public Text MaxMapNum;       //玩家等级
    public Text PlayerName;      //玩家名字
    public Text LeftButtonText;  //按钮文字
    public Text CenterButtonText;//按钮文字
    public Text RightButtonText; //按钮文字
    public Text MaxMapNumText;  //积分文字
    public Text ApplyType;
    #region 按钮
    public Button LeftButton;   //按钮
    public Button CenterButton; //按钮
    public Button RightButton;  //按钮
    #endregion
    [HideInInspector]
    public NetFriendInfo dataInfo;//数据结构
    [HideInInspector]
    public bool isAddFriend = false;

    /// <summary>
    /// 填充Item界面
    /// </summary>
    /// <param name="data">填充数据.</param>
    /// <param name="type">填充类别</param>
    public void FillItemUI(NetFriendInfo data, int type)
    {
        // Stored first because the Fill methods and every click handler read these fields instead
        // of taking parameters.
        dataInfo = data;
        ItemUIType = type;
        CommonTools.SetTheTextString(MaxMapNumText, CSVDataInfo.Language(167));
        // Appending an empty string turns the number into text, so a maxLineIndex of 12 is shown
        // as "12".
        CommonTools.SetTheTextString(MaxMapNum, dataInfo.maxLineIndex + string.Empty);
        CommonTools.SetTheTextString(PlayerName, dataInfo.name);
        // Icon values 0 to 14 pick a hero sprite with a two-digit suffix, so 7 loads
        // "icon_chara07"; any other value, negative ones included, falls back to icon_chara00.
        switch (dataInfo.icon)
        {
            case 0:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara00");
                break;
            case 1:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara01");
                break;
            case 2:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara02");
                break;
            case 3:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara03");
                break;
            case 4:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara04");
                break;
            case 5:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara05");
                break;
            case 6:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara06");
                break;
            case 7:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara07");
                break;
            case 8:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara08");
                break;
            case 9:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara09");
                break;
            case 10:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara10");
                break;
            case 11:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara11");
                break;
            case 12:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara12");
                break;
            case 13:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara13");
                break;
            case 14:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara14");
                break;
            default:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara00");
                break;
        }
        //填充友情列表体力
        switch (ItemUIType)
        {
            case FriendListPower:     FillListPower(); break;
            case FriendListRemove:     FillListRemove(); break;
            case FriendRecommend:    FillListRecommend(); break;
            case FriendFind:     FillListFind(); break;
            case FriendApply:     FillListApply(); break;
            case FriendHelper:     FillListHelper(); break;
        }
    }

    /// <summary>
    /// 填充列表体力
    /// </summary>
    public void FillListPower()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        // Each button is cleared before a listener is added, so one listener per button remains
        // however often the row is refilled; without the clear, one click would send the request
        // several times.
        LeftButton.onClick.AddListener(LeftOnClick);
        CenterButton.onClick.RemoveAllListeners();
        CenterButton.onClick.AddListener(CenterOnClick);
        RightButton.onClick.RemoveAllListeners();
        RightButton.onClick.AddListener(RightOnClick);
        //按钮
        if (dataInfo.takePowerNum > 0 && PlayerDataUtil.GetTakePowerNum() >0)
        {
            // The take button shows only when this friend has energy waiting and the player still
            // has daily takes left; a takePowerNum of 1 with a daily count of 0 hides it.
            RightButton.gameObject.SetActive(true);
            RightButton.interactable = true;
        }
        else
        {
            RightButton.gameObject.SetActive(false);
        }
        // Labels are written even on hidden buttons, so they are already correct if a button is
        // shown again later.
        CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(170), false);
        CenterButton.gameObject.SetActive(false);
        // The send button follows the same rule, using this friend's sendPowerNum and the player's
        // daily give count.
        if (dataInfo.sendPowerNum > 0 && PlayerDataUtil.GetGivePowerNum()>0)
        {
            LeftButton.gameObject.SetActive(true);
        }
        else
        {
            LeftButton.gameObject.SetActive(false);
        }
        CommonTools.SetTheTextString(LeftButtonText, CSVDataInfo.Language(171), false);
    }
    /// <summary>
    /// 填充解除友情列表
    /// </summary>
    public void FillListRemove()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        LeftButton.onClick.AddListener(LeftOnClick);
        CenterButton.onClick.RemoveAllListeners();
        CenterButton.onClick.AddListener(CenterOnClick);
        RightButton.onClick.RemoveAllListeners();
        RightButton.onClick.AddListener(RightOnClick);
        //左按钮
        LeftButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(LeftButtonText, CSVDataInfo.Language(36), false);
        //中间按钮
        CenterButton.gameObject.SetActive(true);
        // Only the center button is visible at first. CenterOnClick switches to a confirm state
        // with left and right visible, and LeftOnClick switches back, so the delete request can
        // only be sent from the right button in the confirm state.
        CommonTools.SetTheTextString(CenterButtonText, CSVDataInfo.Language(156), false);
        //右边按钮
        RightButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(35), false);
    }

    /// <summary>
    /// 填充友情推荐列表
    /// </summary>
    public void FillListRecommend()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        LeftButton.onClick.AddListener(LeftOnClick);
        CenterButton.onClick.RemoveAllListeners();
        // The center listener is cleared here but added back only while isAddFriend is false, so
        // after a successful request the button shows language entry 173 and does nothing.
        RightButton.onClick.RemoveAllListeners();
        RightButton.onClick.AddListener(RightOnClick);
        //左按钮
        LeftButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(LeftButtonText, CSVDataInfo.Language(36), false);
        //中间按钮
        if (!isAddFriend)
        {
            CommonTools.SetTheTextString(CenterButtonText, CSVDataInfo.Language(172), false);
            CenterButton.onClick.AddListener(CenterOnClick);
        }
        else
        {
            CommonTools.SetTheTextString(CenterButtonText, CSVDataInfo.Language(173), false);
        }
        CenterButton.gameObject.SetActive(true);
        //右边按钮
        RightButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(35), false);
    }
    /// <summary>
    /// 填充友情搜索列表
    /// </summary>
    public void FillListFind()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        LeftButton.onClick.AddListener(LeftOnClick);
        CenterButton.onClick.RemoveAllListeners();
        // Unlike the recommend mode, search always binds the center add action and ignores
        // isAddFriend.
        CenterButton.onClick.AddListener(CenterOnClick);
        RightButton.onClick.RemoveAllListeners();
        RightButton.onClick.AddListener(RightOnClick);
        //左按钮
        LeftButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(LeftButtonText, CSVDataInfo.Language(36), false);
        //中间按钮
        CenterButton.gameObject.SetActive(true);
        CommonTools.SetTheTextString(CenterButtonText, CSVDataInfo.Language(172), false);
        //右边按钮
        RightButton.gameObject.SetActive(false);
        CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(35), false);
    }

    /// <summary>
    /// 填充好友申请列表
    /// </summary>
    public void FillListApply()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        LeftButton.onClick.AddListener(LeftOnClick);
        CenterButton.onClick.RemoveAllListeners();
        CenterButton.onClick.AddListener(CenterOnClick);
        RightButton.onClick.RemoveAllListeners();
        RightButton.onClick.AddListener(RightOnClick);
        //左按钮
        LeftButton.gameObject.SetActive(true);
        CommonTools.SetTheTextString(LeftButtonText, CSVDataInfo.Language(174), false);
        //中间按钮
        CenterButton.gameObject.SetActive(false);
        //右边按钮
        RightButton.gameObject.SetActive(true);
        // FillListHelper can set interactable to false, so it is set back here before the accept
        // button is used.
        RightButton.interactable = true;
        CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(175), false);
        // An applyType of 1 takes the friend-request path in RequestAgreeApply; every other value
        // takes the help path, and this label follows the same split.
        if (dataInfo.applyType == 1)
        {
            CommonTools.SetTheTextString(ApplyType, CSVDataInfo.Language(160), false);
        }
        else {
            CommonTools.SetTheTextString(ApplyType, CSVDataInfo.Language(202), false);
        }
    }

    /// <summary>
    /// 填充好友协助列表
    /// </summary>
    public void FillListHelper()
    {
        //初始化按钮
        LeftButton.onClick.RemoveAllListeners();
        CenterButton.onClick.RemoveAllListeners();
        RightButton.onClick.RemoveAllListeners();
        //左按钮
        LeftButton.gameObject.SetActive(false);
        //中间按钮
        CenterButton.gameObject.SetActive(false);
        //右边按钮
        RightButton.gameObject.SetActive(true);
        // A record already marked isHelper gets a disabled right button with no listener;
        // otherwise the right button sends the help request.
        if (dataInfo.isHelper)
        {
            RightButton.onClick.RemoveAllListeners();
            RightButton.interactable = false;
            CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(173), false);
        }
        else {
            RightButton.onClick.AddListener(RightOnClick);
            RightButton.interactable = true;
            CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(198), false);
        }
        
    }
    //左按钮
    void LeftOnClick()
    {
        // Recommend and search do nothing on the left button, and the helper mode has no case here
        // at all.
        switch (ItemUIType)
        {
            case FriendListPower:
                    // The daily give count is checked again at click time, because
                    // SendSucceedFillUI on other rows can bring it to zero after this row was
                    // filled.
                    if (PlayerDataUtil.GetGivePowerNum() <= 0)
                    {
                    FriendUIManager.instance.ShowToast("今日已经没有送体力可赠送了!");
                }
                    else
                    {
                        RequestSendPower();
                    }
                break;
            case FriendListRemove:
                // Cancels the delete confirmation and puts back the plain name that CenterOnClick
                // replaced with the confirm prompt.
                LeftButton.gameObject.SetActive(false);
                CenterButton.gameObject.SetActive(true);
                RightButton.gameObject.SetActive(false);
                CommonTools.SetTheTextString(PlayerName, dataInfo.name);
                break;
            case FriendRecommend:
                break;
            case FriendFind:
                break;
            case FriendApply:
                RequestIgnoreApply();   //忽略好友申请
                break;
        }
    }
    //忽略好友申请请求
    void RequestIgnoreApply()
    {
        // Sends the ignore request for this applicant; the reply arrives at IgnoreSucceed or
        // IgnoreFail.
        ConnectServer.IgnoreSingle(IgnoreSucceed, IgnoreFail, MessageSend.SetIgnoreApply(PlayerDataUtil.GetUserId(), dataInfo.id));
    }
    //忽略好友申请回调
    void IgnoreSucceed(ConnectEventData data)
    {
        IgnoreSucceedFillUI(data);
    }
    //成功填充界面
    void IgnoreSucceedFillUI(ConnectEventData data)
    {
        NetIgnoreFriend net = (NetIgnoreFriend)data;
        // An ignoreNum above zero counts as success; the record is removed from the apply manager,
        // and refilling that list is what makes this row go away.
        if (net.ignoreNum > 0)
        {
            FriendApplyUIManager.instance.RemoveListItem(dataInfo);
            FriendApplyUIManager.instance.FillFriendListItem();
        }
        else
        {
            FriendUIManager.instance.ShowToast("忽略失败！");
        }
    }
    //忽略失败回调
    void IgnoreFail(short code)
    {
        // The error code is not used; the message is the same one shown when ignoreNum is zero.
        FriendUIManager.instance.ShowToast("忽略失败！");
    }
    //接受体力请求
    void RequestTakePower()
    {
        ConnectServer.TakeEnergyFromFriend(TakeSucceed, TakeFail, MessageSend.SetTakeFriendPower(PlayerDataUtil.GetUserId(), dataInfo.id));
    }
    //接受体力成功回调
    void TakeSucceed(ConnectEventData data)
    {
        TakeSucceedFillUI(data);
    }
    //成功填充界面
    void TakeSucceedFillUI(ConnectEventData data)
    {
        NetTakeFriendPower net = (NetTakeFriendPower)data;
        // addPower greater than zero means success and is also the amount of energy granted.
        if (net.addPower > 0)
        {
            // Zeroing the record keeps the take button hidden if FillListPower runs again for this
            // row.
            dataInfo.takePowerNum = 0;
            RightButton.gameObject.SetActive(false);
            // The daily take count goes down by one, so 3 becomes 2; the change is flagged with
            // DataTypeExtendData1 and the counter on the list screen is refreshed.
            int num = PlayerDataUtil.GetTakePowerNum() - 1;
            PlayerDataUtil.SetTakePowerNum(PlayerDataUtil.GetTakePowerNum() - 1);
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1);
            FriendListUIManager.instance.RefreshPowerNum();
            // Once the last take is used, 1 becoming 0, the whole friend list is refreshed with
            // argument 0.
            if (num <= 0)
            {
                FriendListUIManager.instance.RefreshFriendListUI(0);
            }
            // The granted amount is added to the energy collection under EnegryInformationKey.
            CommonTools.AddTheCollectionInNum(CommonTools.EnegryInformationKey, net.addPower);
        }
        else
        {
            FriendUIManager.instance.ShowToast("领取失败！");
        }
    }
    //接受体力失败回调
    void TakeFail(short code)
    {
        FriendUIManager.instance.ShowToast("领取失败！");
    }
    //中间按钮
    void CenterOnClick()
    {
        switch (ItemUIType)
        {
            case FriendListPower:
                break;
            case FriendListRemove:
                // Enters the delete confirm state: cancel and confirm are shown and the name text
                // is replaced with a prompt.
                LeftButton.gameObject.SetActive(true);
                CenterButton.gameObject.SetActive(false);
                RightButton.gameObject.SetActive(true);
                RightButton.interactable = true;
                CommonTools.SetTheTextString(PlayerName, "确定删除：" + dataInfo.name + "?");
                break;
            case FriendRecommend:
                // Recommend and search send the same add request for dataInfo.id.
                RequestAddFriend();
                break;
            case FriendFind:
                RequestAddFriend();
                break;
            case FriendApply:
                break;
        }
    }
    //请求添加好友请求
    void RequestAddFriend()
    {
        ConnectServer.CreateRelation(AddSucceed, AddFail,
            MessageSend.SetFriendAdd(PlayerDataUtil.GetUserId(), dataInfo.id));
    }
    //添加好友成功回调
    void AddSucceed(ConnectEventData data)
    {
        AddSucceedFillUI(data);
    }
    //成功填充UI界面
    void AddSucceedFillUI(ConnectEventData data)
    {
        NetFriendAdd net = (NetFriendAdd)data;
        // Only result 1 is success; any other result and a transport failure both show the same
        // message.
        if (net.result == 1)
        {
            // Clearing the listener stops further requests from this row, and isAddFriend keeps it
            // cleared when FillListRecommend runs again.
            CenterButton.onClick.RemoveAllListeners();
            CommonTools.SetTheTextString(CenterButtonText, CSVDataInfo.Language(173), false);
            isAddFriend = true;
        }
        else
        {
            FriendUIManager.instance.ShowToast("申请失败！");
        }
    }
    //添加好友失败回调
    void AddFail(short code)
    {
        FriendUIManager.instance.ShowToast("申请失败！");
    }
    //右按钮
    void RightOnClick()
    {
        switch (ItemUIType)
        {
            case FriendListPower:
                    // With no takes left a message is shown. With energy at or above
                    // MaxEnegryNumber, for example 50 of 50, no request is sent and no message
                    // appears.
                    if (PlayerDataUtil.GetTakePowerNum() <=0)
                    {
                        FriendUIManager.instance.ShowToast("今日已经不能再领取体力了!");
                    }
                    else if(CommonTools.Enegry < CommonTools.MaxEnegryNumber)
                    {
                        RequestTakePower();
                    }
                break;
            case FriendListRemove:
                RequestRemoveFriend();
                break;
            case FriendRecommend:
                break;
            case FriendFind:
                break;
            case FriendApply:
                RequestAgreeApply();
                break;
            case FriendHelper:
                RequestSeekHelp();
                break;
        }
    }

    //请求求助协助
    void RequestSeekHelp()
    {
        // The map id is read from the UnlockNextUIManager singleton at click time, so that manager
        // must already hold the chapter being unlocked.
        ConnectServer.MapUnlock(SeekSucceed, SeekFail,
            MessageSend.setSeekHelp(PlayerDataUtil.GetUserId(), dataInfo.id, UnlockNextUIManager.instance.mapId));
    }

    //求助协助成功回调
    void SeekSucceed(ConnectEventData data)
    {
        SeekSucceedFillUI(data);
    }

    //成功填充UI界面
    void SeekSucceedFillUI(ConnectEventData data)
    {
        NetSeekHelp net = (NetSeekHelp)data;
        // On success the dialog closes and this button's listener is removed. On failure the
        // dialog text is set and CloseDialog is called with 2.
        if (net.result == 1)
        {
            UnlockChapterUIManager.instance.CloseDialog();
            RightButton.onClick.RemoveAllListeners();
            CommonTools.SetTheTextString(RightButtonText, CSVDataInfo.Language(173), false);
        }
        else {
            UnlockChapterUIManager.instance.SetDialogText("申请失败！");
            UnlockChapterUIManager.instance.CloseDialog(2);
        }
    }

    //求助协助失败回调
    void SeekFail(short code)
    {
        UnlockChapterUIManager.instance.SetDialogText("申请失败！");
        UnlockChapterUIManager.instance.CloseDialog(2);
    }

    //请求同意好友申请
    void RequestAgreeApply()
    {
        // An applyType of 1 accepts a friend request. Any other value accepts a help request,
        // which also sends the player's own name, the chosen role id and the record's mapId. Both
        // paths share the same callbacks.
        if(dataInfo.applyType == 1){
        ConnectServer.AgreeCreateRelation(AgreeSucceed, AgreeFail,
            MessageSend.SetAgreeFriendApply(PlayerDataUtil.GetUserId(),dataInfo.id));
        }else {
        ConnectServer.AgreeFriendHelp(AgreeSucceed, AgreeFail,
            MessageSend.SetAgreeFriendHelp(PlayerDataUtil.GetUserId(),PlayerDataUtil.GetUserName(),
                    CommonTools.GetTheCurrentChosenRoleIcon().RoleId,dataInfo.id,dataInfo.mapId));
        }
    }
    //同意好友发送成功回调
    void AgreeSucceed(ConnectEventData data)
    {
        AgreeSucceedFillUI(data);
    }
    //成功填充UI界面
    void AgreeSucceedFillUI(ConnectEventData data)
    {
        // Replies from both agree paths are cast to NetAgreeFriendApply, and result 1 is the only
        // success value.
        NetAgreeFriendApply net = (NetAgreeFriendApply)data;
        Debug.Log("同意好友申请返回结果=="+net.result);
        if (net.result == 1)
        {
            FriendApplyUIManager.instance.RemoveListItem(dataInfo);
            FriendApplyUIManager.instance.FillFriendListItem();
            if (dataInfo.applyType == 1)
            {
                // lastLoadTime is reset only when a friend request is accepted; accepted help
                // requests leave it unchanged.
                FriendListUIManager.instance.lastLoadTime = 0;
            }
        }
        else
        {
            FriendUIManager.instance.ShowToast("发送失败！");
        }
    }
    //同意好友发送失败回调
    void AgreeFail(short code)
    {
        FriendUIManager.instance.ShowToast("发送失败！");
    }

    //请求赠送体力
    void RequestSendPower()
    {
        // Only reached from LeftOnClick after the daily give count was checked to be above zero.
        ConnectServer.GiveEnergyToFriend(SendSucceed, SendFail,
            MessageSend.SetSendFriendPower(PlayerDataUtil.GetUserId(), dataInfo.id));
    }
    //赠送体力成功回调
    void SendSucceed(ConnectEventData data)
    {
        SendSucceedFillUI(data);
    }
    //成功填充UI界面
    void SendSucceedFillUI(ConnectEventData data)
    {
        NetSendFriendPower net = (NetSendFriendPower)data;
        if (net.result == 1)
        {
            // Works like TakeSucceedFillUI: zero the record, hide the send button, and lower the
            // daily give count, so 1 becomes 0 and triggers the list refresh below.
            dataInfo.sendPowerNum = 0;
            LeftButton.gameObject.SetActive(false);
            int num = PlayerDataUtil.GetGivePowerNum() - 1;
            PlayerDataUtil.SetGivePowerNum(num);
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1);
            FriendListUIManager.instance.RefreshPowerNum();
            if (num <= 0)
            {
                FriendListUIManager.instance.RefreshFriendListUI(0);
            }
        }
        else
        {
            FriendUIManager.instance.ShowToast("发送失败！");
        }
    }
    //赠送体力失败回调
    void SendFail(short code)
    {
        FriendUIManager.instance.ShowToast("发送失败！");
    }
    
    //请求删除朋友
    void RequestRemoveFriend()
    {
        Debug.Log("请求删除好友");
        // Only reached from the right button while the delete confirm state is showing.
        ConnectServer.DeleteRelation(RemoveSucceed, RemoveFail,
            MessageSend.SetFriendDelete(PlayerDataUtil.GetUserId(), dataInfo.id));
    }

    //删除好友成功回调
    void RemoveSucceed(ConnectEventData data)
    {
        RemoveSucceedFillUI(data);
    }
    //成功填充UI界面
    void RemoveSucceedFillUI(ConnectEventData data)
    {
        NetFriendDelete net = (NetFriendDelete)data;
        Debug.Log("删除好友结果==" + net.result);
        // On result 1 the record is removed first, then the list is refreshed with argument 1, so
        // the refresh runs without this record, and finally the friend count is updated.
        if (net.result == 1)
        {
            FriendListUIManager.instance.RemoveFriendListItem(dataInfo);
            FriendListUIManager.instance.RefreshFriendListUI(1);
            FriendListUIManager.instance.RefreshFriendNum();
        }
        else
        {
            FriendUIManager.instance.ShowToast("删除失败！");
        }
    }
    //删除好友失败回调
    void RemoveFail(short code)
    {
        FriendUIManager.instance.ShowToast("删除失败！");
    }
}
