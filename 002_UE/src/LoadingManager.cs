/*
 * Runs the startup splash chain and offers the static entry point for scene changes. Start calls
 * ResourcesInit, then StartToNext fades a black overlay and walks LoadingNextAnimation through
 * steps 0 to 4. Those steps switch between the logo, white and girl images, call ResourcesInit
 * with steps 2 to 6, record a statistic per screen and finally load the start scene. LoadLevel
 * picks a loading-screen mode on LoadingObjsManager by scene name, creating that manager on
 * demand, and records LastSceneName. ShowTheBlackBack lazily builds one full-screen fading image
 * under the canvas.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using JetBrains.Annotations;
using Random = UnityEngine.Random;

/// <summary>
/// 加载管理器,加载场景的唯一入口
/// </summary>
public class LoadingManager : MonoBehaviour
{
	[SerializeField]
	private GameObject loadingBlackGameObject;

	[SerializeField]
	private GameObject loadingAnimationGameObject;

	[SerializeField]
	private GameObject ButtonForObation;

	[SerializeField]
	private Button ObationButton;

	[SerializeField]
	private GameObject _logoForDalmeTiaGameObject;

	[SerializeField]
	private GameObject ImageWhite;
	
	[SerializeField]
	private GameObject girlImageGameObject;

	[SerializeField]
	private Transform _blackImageForFadeGameObject;
	
	public static string LastSceneName = SceneManager.SceneStart;

	private static Image _blackBackImage;

	private IEnumerator Start () {
		// Step 0 runs here, while step 1 is deferred until the start scene's loading screen ends.
		ResourcesInit.instance.Init( 0 );
		//加载logo图,黑色渐入
		SetTheNext();
		yield return null;
	}

	public void SetTheNext() {
		StartCoroutine(StartToNext());
	}
	
	private IEnumerator StartToNext () {
		ObationButton.gameObject.SetActive(false);
		ButtonForObation.gameObject.SetActive ( false );

		ResourcesInit.instance.Init( 2 );
		//加载logo图
		DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 1, 0.1f, () => {
			Destroy(loadingBlackGameObject);
			DataEyeStatistics.GameStatisticsNumBeforeLogin("万代");
			_logoForDalmeTiaGameObject.SetActive(true);
			StartCoroutine(LoadingNextAnimation(0));
		} );
		yield return null;
	}

	/// <summary>
	/// Each step starts the next one, either from a fade's completion callback or after fixed
	/// waits; an index outside 0 to 4 only yields once.
	/// </summary>
	public IEnumerator LoadingNextAnimation(int index) {
		yield return null;

		switch (index) {
			case 0:
				yield return  new WaitForSeconds ( 0.2f );
				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 0, 0.5f, () => {
					StartCoroutine(LoadingNextAnimation(1));
				} );
				break;
			case 1:
				ResourcesInit.instance.Init( 3 );
				yield return  new WaitForSeconds ( 0.8f );

				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 1, 0.5f, () => {
					_logoForDalmeTiaGameObject.SetActive(false);
					DataEyeStatistics.GameStatisticsNumBeforeLogin("开心");
					ImageWhite.SetActive(true);
					StartCoroutine(LoadingNextAnimation(2));
				} );
				break;
			case 2:
				ResourcesInit.instance.Init( 4 );
				yield return  new WaitForSeconds ( 0.2f );
				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 0, 0.5f );
				yield return  new WaitForSeconds ( 1.2f );
				StartCoroutine(LoadingNextAnimation(3));
				break;
			case 3:
				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 1, 0.5f, () => {
					ImageWhite.SetActive(false);
					DataEyeStatistics.GameStatisticsNumBeforeLogin("20周年");
					girlImageGameObject.SetActive(true);
					StartCoroutine(LoadingNextAnimation(4));
				} );
				break;
			case 4:
				ResourcesInit.instance.Init( 5 );
				yield return  new WaitForSeconds ( 0.2f );
				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 0, 0.5f );
				yield return  new WaitForSeconds ( 0.8f );
				ResourcesInit.instance.Init( 6 );
				yield return  new WaitForSeconds ( 0.7f );
				DoTweenAnimationCtrl.HideInFade ( _blackImageForFadeGameObject, 1, 0.5f, () => {
					// The listener is added before LoadLevel, so ResourcesInit step 1 runs when
					// the start scene's loading screen finishes; the listeners are cleared after
					// firing, so it runs once.
					LoadingObjsManager.Instance.LoadingEndEvent.AddListener(()=>ResourcesInit.instance.Init( 1 ));
					LoadLevel(SceneManager.SceneStart);
				} );
				break;
		}
	}

	public static void LoadLevel(string sceneName, bool mandatory = false) {
		// Unless mandatory, a request made while any loading visual is active is dropped, and
		// LastSceneName keeps its old value.
		if (!mandatory && GetLoadingGameManager().IsInLoading) return;

		// The map scene gets the random illustrated screen, SceneLvMenber gets the black screen
		// followed by the fight-scene call, and every other scene gets the black screen only.
		switch (sceneName) {
			case SceneManager.SceneMap:
				GetLoadingGameManager().Init(() => LoadSceneOnly(sceneName));
				LastSceneName = sceneName;
				break;
			case SceneManager.SceneLvMenber:
				GetLoadingGameManager().ShowTheGirlForTheGame(() => {
					LoadSceneOnly(sceneName);
				});
				LastSceneName = sceneName;
				break;
			default:
				GetLoadingGameManager().InitOnlyLoading(() => LoadSceneOnly(sceneName));
				LastSceneName = sceneName;
				break;
		}
	}

	public static void LoadSceneOnly(string sceneName) {
		if (ResPreLoad.instance != null) {
			ResPreLoad.instance.LoadScene(sceneName);
		}
		// The asynchronous load starts whether or not ResPreLoad exists.
		Application.LoadLevelAsync(sceneName);
	}

	private static LoadingObjsManager GetLoadingGameManager() {
		// An instance whose object was destroyed fails Unity's null check and is rebuilt below.
		if (LoadingObjsManager.Instance != null &&LoadingObjsManager.Instance.transform!=null) return LoadingObjsManager.Instance;

		LoadingObjsManager loadingManager = ResourceManager.CreateAndSetTheUi<LoadingObjsManager>(null,"LoadingGmaeObject");

		LoadingObjsManager loadinginstance = Instantiate ( loadingManager );
		// Activating the copy ensures its Awake runs, which assigns Instance when none is alive,
		// so the return below sees the new copy.
		loadinginstance.gameObject.SetActive( true );
		
		return LoadingObjsManager.Instance;
	}

	/// <summary>
	/// The first call copies its sprite from LoadingObjsManager.Instance, which must exist by then.
	/// </summary>
	public static void ShowTheBlackBack(bool state, float time, UnityAction action = null) {
		// Unity's null check also catches an image destroyed with its scene, so it is rebuilt
		// under the current canvas.
		if (_blackBackImage == null) {
			_blackBackImage = new GameObject ( "BlackBackImage" ).AddComponent<Image> ( );
			Transform parent = CommonTools.GetTheCanvas ( ).transform;

			CommonTools.SetTheSpriteOfImage ( _blackBackImage, LoadingObjsManager.Instance.BlackBackImage.sprite );
			_blackBackImage.transform.SetParent ( parent );
			_blackBackImage.transform.localPosition = Vector3.zero;
			_blackBackImage.transform.localScale = Vector3.one;
			_blackBackImage.transform.SetAsLastSibling();
			
			// Full anchors with zero size delta and zero position stretch the image over the whole
			// parent.
			_blackBackImage.rectTransform.anchorMax = Vector2.one;
			_blackBackImage.rectTransform.anchorMin = Vector2.zero;
			_blackBackImage.rectTransform.anchoredPosition = Vector2.zero;
			_blackBackImage.rectTransform.sizeDelta = Vector2.zero;
			
			// The image starts fully transparent so that the first show fades it in.
			_blackBackImage.DOFade ( 0, 0 );
		}
		if (state) {
			_blackBackImage.gameObject.SetActive ( true );
		}
		// After the fade, a hide deactivates the image and then the optional action runs.
		DoTweenAnimationCtrl.HideInFade ( _blackBackImage.transform, state ? 1 : 0, time, ()=> {
			if (_blackBackImage != null) {
				_blackBackImage.gameObject.SetActive ( state );
			}
			if (action != null) action.Invoke ( );
		} );
	}
}
