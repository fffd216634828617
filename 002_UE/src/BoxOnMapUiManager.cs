/*
 * A tappable gift box on the map. Init reads its row in GiftBoxAfterLevelInfor, picks a sprite
 * from the gift type, and unlocks the box when its lock level has a positive record, playing an
 * unlock sound only the first time. While enabled, it listens to EasyTouch touch events and reacts
 * only when it is the picked object. Tapping an unlocked box plays the opening animation, shows
 * the gift and hides the box, while touch start and release squash and then restore its scale.
 */
using System.Collections;
using UnityEngine;

public class BoxOnMapUiManager : MonoBehaviour
{
    [HideInInspector]
    public string _lockLevel;
    [HideInInspector]
    public string _boxType;
    [SerializeField]
    public SpriteRenderer _boxRenderer;
    [SerializeField]
    public GameObject _lockObj;
    [SerializeField]
    public GameObject _tapMeAni;
    [HideInInspector]
    public Vector3 origionVector3;

    [HideInInspector]
    public bool _isCanGet;
    [HideInInspector]
    public bool _isHadOpenTheBox;

    [HideInInspector]
    public string _keyForGet;
    [HideInInspector]
    public int _boxIndex;

    public ParticleSystem _eff1;

    public ParticleSystem _eff2;

    public bool _isOnly = false;

    public static UnityEngine.Events.UnityEvent<string> OnTapEvent = new UnityEngine.Events.UnityEvent<string>();


    public void Init(int index, string boxkey)
    {
        _boxIndex = index;
        _keyForGet = boxkey;
        // The resting scale is saved before any squash so that touch release can restore it.
        origionVector3 = transform.localScale;

        _lockLevel = CSVDataInfo.GiftBoxAfterLevelInfor[index].GiftLockLevel;
        _boxType = CSVDataInfo.GiftBoxAfterLevelInfor[index].GiftType;

        // Only the part before the first '_' picks the sprite, so "gold_2" uses "gold".
        CommonTools.SetTheSpriteOfImage(_boxRenderer, CommonTools.GetImageForGiftOnMapBox(_boxType.Split('_')[0]));

        _isCanGet = CommonTools.GetTheInfoOfLevel(_lockLevel) > 0;

        _tapMeAni.SetActive(_isCanGet);
        _lockObj.SetActive(!_isCanGet);


        if (!_isCanGet)
            return;

        string hadOpenKeyName = CSVDataInfo.GiftBoxAfterLevelInfor[index].KeyForGiftHadOpened;


        _isHadOpenTheBox = DataEncryption.Get(hadOpenKeyName, 0) == 1;

        if (!_isHadOpenTheBox)
        {
            SoundControl.Instance.PlaySound("SM01_038_SE",SoundControl.BaseSoundVolumeNum);
            // Setting the key to 1 makes later Init calls skip this sound.
            DataEncryption.Set(hadOpenKeyName, 1);
        }
    }

    #region easyTouch相关
    public void OnEnable()
    {
        // These are static events, so each handler is removed in both OnDisable and OnDestroy.
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_TouchStart += On_LongTap;
        EasyTouch.On_TouchUp += On_LongTapEnd;
    }

    public void OnDisable()
    {
        UnsubscribeEvent();
    }

    public void OnDestroy()
    {
        UnsubscribeEvent();
    }

    public void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_TouchStart -= On_LongTap;
        EasyTouch.On_TouchUp -= On_LongTapEnd;
    }


    public void On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            if (_isCanGet)
            {
                //如果没有没有玩某个活动,不能去领取某个礼包
                if (LevelManager.Instance.CanNotPlayGameNow && !LevelManager.Instance.Isleader)
                {
                    // While play is blocked, only a leader gets past here to open the box.
                    return;
                }

                StartCoroutine(GetTheGift());
            }
            SoundControl.Instance.PlaySound(_isCanGet?"SM01_038_SE":"SM01_037_SE" ,SoundControl.BaseSoundVolumeNum);

            // Subtracting (-0.1, 0.2, 0) widens and flattens the box: a scale of (1, 1, 1) becomes
            // (1.1, 0.8, 1).
            Vector3 punch = origionVector3 - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, punch, 0.2f);
        }
    }

    public IEnumerator GetTheGift()
    {
        Collider2D coll = GetComponent<Collider2D>();
        // Turning off the 2D collider before the animation keeps further touches from hitting this
        // box.
        if (coll != null)
            coll.enabled = false;
        //播放开启动画
        Animator ani = _boxRenderer.gameObject.GetComponent<Animator>();
        ani.enabled = true;
        ani.Play(0);
        float time = ani.GetCurrentAnimatorStateInfo(0).length;
        // The wait is the state length read right after Play, plus 0.2 s.
        yield return new WaitForSeconds(time + 0.2f);
        StartCoroutine(CommonTools.ShowTheGetForBoxGift(_keyForGet, _boxType, () => { }, () => { gameObject.SetActive(false); }));
    }


    public void On_LongTap(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            Vector3 punch = origionVector3 - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, punch, 0.2f);
        }
    }

    public void On_LongTapEnd(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            DoTweenAnimationCtrl.ChangeScale(transform, origionVector3, 0.2f, EndDo);
        }
    }

    public void EndDo()
    {
        if (!_isCanGet)
            return;
        if (_isOnly)
            return;

        CommonTools.PlayTheParticl(transform, "eff-guanka-baoquan");
        _isOnly = true;
        // _isOnly blocks the particle for one second, until ReSetTheeffect clears it.
        Invoke("ReSetTheeffect", 1);
    }

    public void ReSetTheeffect()
    {
        _isOnly = false;
    }
    #endregion
}
