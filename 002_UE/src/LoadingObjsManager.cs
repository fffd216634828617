/*
 * A loading screen kept across scenes with three modes. Init shows a random background with its
 * matching girl sprite and object, InitOnlyLoading shows a plain black layer, and
 * ShowTheGirlForTheGame shows the black layer and then opens the fight scene after one second.
 * Each mode runs the caller's scene-load action at once. IsInLoading stays true while any of the
 * three visuals is active. DinishTheLoading or DinishTheLoadinForGame hides them, deactivates the
 * object, and fires LoadingEndEvent once before clearing its listeners.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using JetBrains.Annotations;
using Random = UnityEngine.Random;

public class LoadingObjsManager : MonoBehaviour
{
    public static LoadingObjsManager Instance;

    [SerializeField]
    private Image _backImage;

    [SerializeField]
    private Image _girlImage;

    [SerializeField]
    public Image BlackBackImage;

    [SerializeField]
    private List<GameObject> Objs = new List<GameObject>();

    [SerializeField]
    private GameObject loadingAnimationGameObject;

    [SerializeField]
    private GameObject onlyForLoadinInBlack;

    /// <summary>
    /// One index selects the background, the girl sprite number and the active Objs entry; index 3
    /// gives "dl_back03_05", "loading_chara03" and Objs[3].
    /// </summary>
    private readonly List<string> _backList = new List<string> () {
        "dl_back00",
        "dl_back01_06",
        "dl_back02",
        "dl_back03_05",
        "dl_back04",
        "dl_back03_05",
        "dl_back01_06"
    };

    public string GetGirl(int index) {
        return "loading_chara0" + index;
    }

    public UnityEvent LoadingEndEvent = new UnityEvent();
    
    [UsedImplicitly]
    void Awake() {
        // A second instance does not replace Instance, but it is still kept across scenes.
        if (Instance == null) {
            Instance = this;
        }
        DontDestroyOnLoad ( gameObject );
    }

    public void Init(UnityAction action) {
        gameObject.SetActive ( true );
        int index = Random.Range ( 0, _backList.Count );
        SetTheImage ( index );

        action.Invoke();
    }

    public IEnumerator DinishTheLoadinForGame(float t = 0.2f) {
        yield return new WaitForSeconds ( t );
        _backImage.gameObject.SetActive(false);
        onlyForLoadinInBlack.SetActive(false);
        StartCoroutine(DinishTheLoading(0.2f));
    }
    
    private void SetTheImage(int index) {
        CommonTools.SetTheSpriteOfImage(_backImage, ResourceManager.SpriteOfHero ( _backList[index] ));
        CommonTools.SetTheSpriteOfImage(_girlImage, ResourceManager.SpriteOfHero ( GetGirl(index) ),true );
        
        foreach ( GameObject obj in Objs ) {
            // IndexOf returns the first match, so an object listed twice is active only for its
            // first index.
            obj.SetActive ( index == Objs.IndexOf ( obj ) );
        }
        _backImage.gameObject.SetActive ( true );
        // The zero-duration fade sets the animation's alpha at once, then activates it.
        DoTweenAnimationCtrl.HideInFade ( loadingAnimationGameObject.transform, 1, 0, ()=> {
            loadingAnimationGameObject.SetActive(true);
        } );
    }

    public void InitOnlyLoading(UnityAction actin) {
        gameObject.SetActive(true);
        loadingAnimationGameObject.SetActive(false);
        _backImage.gameObject.SetActive(false);
        onlyForLoadinInBlack.SetActive(true);
        actin.Invoke();
    }

    public IEnumerator DinishTheLoading(float time) {
        yield return new WaitForSeconds ( time );
        DoTweenAnimationCtrl.HideInFade(loadingAnimationGameObject.transform, 0, 0.3f, () => {
            loadingAnimationGameObject.SetActive(false);
            _backImage.gameObject.SetActive(false);
            onlyForLoadinInBlack.SetActive(false);
            gameObject.SetActive(false);
            LoadingEndEvent.Invoke();
            // Listeners are removed after each firing, so each one added runs for one loading end
            // only.
            LoadingEndEvent.RemoveAllListeners();
        } );
    }

    public void ShowTheGirlForTheGame(UnityAction action) {
        gameObject.SetActive(true);

        if(action!=null) action.Invoke();
        StartCoroutine(StartTheLoadingToGame());
    }

    private IEnumerator StartTheLoadingToGame() {
        // WaitForSeconds uses scaled time, so resetting the time scale lets the one-second wait
        // finish if the game was paused.
        Time.timeScale = 1;
        gameObject.SetActive(true);
        loadingAnimationGameObject.SetActive(false);
        _backImage.gameObject.SetActive(false);
        onlyForLoadinInBlack.SetActive(true);
        yield return new WaitForSeconds(1);
        CommonTools.ShowTheSceneForFight();
    }

    public void SetLoadingState(bool state) {
        onlyForLoadinInBlack.SetActive(state);
    }

    public bool IsInLoading
    {
        get
        {
            // LoadingManager.LoadLevel relies on this to refuse new loads until every visual has
            // been hidden.
            return _backImage.gameObject.activeSelf
                   || loadingAnimationGameObject.activeSelf
                   || onlyForLoadinInBlack.activeSelf;
        }
    }

    public void ShowTheBlackBack(bool state, float time, UnityAction action = null) {
        if (state) {
            BlackBackImage.DOFade ( 0, 0 );
            BlackBackImage.gameObject.SetActive ( true );
        }
        BlackBackImage.color = new Color ( 1, 1, 1, 1 );
    }
}
