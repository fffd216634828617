/*
 * A shop entry for one diamond top-up: Init binds the buy button and fills the labels, icon and
 * bonus badge from an AdditionInfo record. A buy press first makes sure the player is logged in
 * whenever UserType is not 0. Tourist accounts log in by device id and re-enter the same handler
 * on success, while other accounts go back to the start scene. A logged-in press sends a pay
 * request for the record's Count only while PlayerDataUtil.isPay is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdditionItem : MonoBehaviour
{
    public Text ItemDescription;
    public Text Count;
    public Text Price;
    public Text BuyText;
    public Text AddMore;

    public Image Icon;
    public Image Discount;

    public AdditionInfo Data;

    public Button BuyBtn;


    public void Init(AdditionInfo msg)
    {
        // Clearing the listeners first keeps an item that is initialised again from firing several
        // purchases per click.
        BuyBtn.onClick.RemoveAllListeners();
        BuyBtn.onClick.AddListener(PayDiammond);

        Data = msg;

        if (Data == null)
            return;

        SetItemMsg();
        SetIcon();
    }

    private void PayDiammond()
    {
        // A user id of -1 counts as not logged in; UserType 0 skips this check entirely.
        if (PlayerDataUtil.UserType != 0 && !CheckIsLogin())
        {
            CommonTools.ShowTheLoadingAnimationOnly(true);
            LoginUser();
        }
        else if (PlayerDataUtil.isPay)
        {
            MSDKMessage.instance.Pay(Data.Count, "diamond");

            if (ShopManager.Instance)
            {
                ShopManager.Instance.Refresh();
            }
        }
        else
        {
            CommonTools.ShowTheTipsForThisActionIsNoOpenNow();
        }
    }


    private bool CheckIsLogin()
    {
        if (PlayerDataUtil.GetUserId() == -1)
        {
            return false;
        }

        return true;
    }

    private void LoginUser()
    {
        if (PlayerDataUtil.UserType == ConnectServer.USER_TYPE_TOURST)
        {
            GameLoginUtil.UserLogin(PlayerDataUtil.GetDeviceID(),
                ConnectServer.USER_TYPE_TOURST,
                LoginSuccess,
                LoginFail
            );
            return;
        }
        else
        {
            PlayerDataUtil.SetOpenId(string.Empty);
            PlayerDataUtil.ShowToastType = 2;
            LoadingManager.LoadLevel(SceneManager.SceneStart, true);
        }
    }

    private void LoginSuccess()
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        // Retries the purchase; if the user id is still -1, another login starts.
        PayDiammond();
    }

    private void LoginFail()
    {
        CommonTools.ShowTheLoadingAnimationOnly(false);
        CommonTools.ShowTheTipsForThisAction(363);
    }


    public void SetItemMsg()
    {
        // Description must hold a numeric language id; any other text makes int.Parse throw.
        CommonTools.SetTheTextString(ItemDescription, CSVDataInfo.Language(int.Parse(Data.Description)));
        CommonTools.SetTheTextString(Count, "× " + Data.Count + "");
        CommonTools.SetTheTextString(Price, "¥ " + Data.Price + "  ");
        CommonTools.SetTheTextString(BuyText, "购买", Color.white);
    }

    public void SetIcon()
    {
        Icon.sprite = ResourceManager.SpriteOfHero(Data.icon);

        if (Data.Addmore != 0)
        {
            Discount.gameObject.SetActive(true);
            CommonTools.SetTheTextString(AddMore, Data.Addmore, Color.white);
        }
        else
            Discount.gameObject.SetActive(false);
    }
}
