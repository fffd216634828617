/*
 * Shows a one-time welcome gift panel and grants its contents when the player accepts. Init sets
 * the shared Instance, blocks play, fills the texts, shows the panel and rewires both buttons.
 * Show and close run through CommonTools activation callbacks and fade a cached backdrop image.
 * Only the get button calls GetData and CanPlayNow. Either button forwards the caller's action
 * once the close animation ends.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NewGiftManager : MonoBehaviour {

    /// <summary>
    /// Persisted through DataEncryption with a default of 0; GetData sets it to 1 once the gift is
    /// claimed.
    /// </summary>
    public static int IsFirstCome {
        get {
            return DataEncryption.Get<int>("NewGiftManagerFirstCome", 0);
        }
        set {
            DataEncryption.Set<int>("NewGiftManagerFirstCome", value);
        }
    }

    public static int Openclock {
        get {
            return DataEncryption.Get<int>("NewGiftOpenLock",0);
        }
        set {
            DataEncryption.Set<int>("NewGiftOpenLock", value);
        }
    }

    

    public Text TsText;
    public Text TitleText;
    public Button CloseBtn;
    public Button GetBtn;
    public static NewGiftManager Instance;

    Image _backImage;
    /// <summary>
    /// Listeners are removed before adding, so calling Init again does not stack duplicate handlers
    /// on either button.
    /// </summary>
    public void Init(UnityAction action = null) {
        Instance = this;
        CommonTools.CanNotPlayNow();
        SetData();
        ShowTheUi(() => {

        });
        CloseBtn.onClick.RemoveAllListeners();
        CloseBtn.onClick.AddListener(() => {
            CloseTheUi(() => {
                if (action != null) {
                    action.Invoke();
                }
            });
        });

        GetBtn.onClick.RemoveAllListeners();
        GetBtn.onClick.AddListener(() => {
            Debug.Log("获得了什么什么道具");
            GetData();
            CloseTheUi(() => {
                if (action != null) {
                    action.Invoke();
                }
                CommonTools.CanPlayNow();

            });
        });
    }

    /// <summary>
    /// Starts infinite energy with an argument of 1800, adds 88 jewels and reports the grant. It
    /// flags item and diamond data for commit. The pay string is built by concatenation as "1!88!"
    /// followed by the current time.
    /// </summary>
    private void GetData() {
        IsFirstCome = 1;
        EnergyInfo.instance.StartInfiniteEnergy(1800);
        CommonTools.Jewel += 88;
        DataEyeStatistics.sendCoin("新手大礼包",88,CommonTools.Jewel);
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeItemOther | DatTypeNeed.DataTypeDiamon);
        ConnectServer.StartUpdatePay(1 + "!88!" + PlayerDataUtil.GetNowTime());

    }

    void SetData() {
        CommonTools.SetTheTextString(TsText, "欢迎来到美少女战士消除世界，这是我们为您准备的见面礼，请您一定要收下哦，祝您玩得愉快~");
        CommonTools.SetTheTextString(TitleText, "欢迎大礼包");
    }



    /// <summary>
    /// The backdrop is hidden at once, with time 0, before activation. The activation callback then
    /// fades it to 0.5 over 0.5 seconds and re-enables canvas raycasts.
    /// </summary>
    public void ShowTheUi([CanBeNull]UnityAction action) {
        HideAndShowTheUiBack(false, 0, null);
        CommonTools.SetTheObjsActive(gameObject, true, () => {
            if (action != null) {
                action.Invoke();
            }
            HideAndShowTheUiBack(true, 0.5f, null);
            CommonTools.SetTheCanvasRaycastEnable(true);
        });

    }

    /// <summary>
    /// Deactivation runs first. The backdrop then fades to 0 over 0.25 seconds, and only after that
    /// is the object disabled and the action invoked.
    /// </summary>
    public void CloseTheUi([CanBeNull]UnityAction action) {
        CommonTools.SetTheObjsActive(gameObject, false, () => {
            HideAndShowTheUiBack(false, 0.25f, () => {
                gameObject.SetActive(false);
                if (action != null) {
                    action.Invoke();
                }
            });

        }, 1);
    }

    /// <summary>
    /// PanelBack is looked up once and cached in _backImage; showing targets a value of 0.5, hiding
    /// targets 0.
    /// </summary>
    public void HideAndShowTheUiBack(bool isShow, float time, UnityAction action) {

        if (_backImage == null) {
            _backImage = transform.FindChild("PanelBack").GetComponent<Image>();
        }
        float value = isShow ? 0.5f : 0;
        DoTweenAnimationCtrl.HideInFade(_backImage.transform, value, time, action);
        if (isShow) {
            CommonTools.PlayTheParticl(Camera.main.transform, "eff_yumao");
        }

    }
}
