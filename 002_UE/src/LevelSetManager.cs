/*
 * Drives one level button on the activity map. The GameObject's name is its level key; it
 * registers under that key in CommonTools.LevelPlaceDictionary and hides itself when the CSV level
 * table lacks it. Start finds or creates the LevelInfoForActiveManager that draws the button and
 * initialises it. A press shrinks the button and release restores it. A click tweens down and
 * back, then EndDo plays a sound and runs OnTapLevel, either at once when all levels are open or
 * after a short delay. OnTapLevel checks the unlock rule, then opens the level's story and its
 * ready screen.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

#endregion

public class LevelSetManager : SelfLvlInfo, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    #region public members

    [HideInInspector]
    public string LevelForActive = "1";

    [HideInInspector]
    public LevelInfoForActiveManager LevelInfoActive;

    #endregion

    #region private members

    private ParticleSystem _eff3;
    private ParticleSystem _eff4;

    /// <summary>
    /// Set while a ReSetTheeffect coroutine is pending; EndDo calls in that window still play their
    /// sound, but their action is dropped.
    /// </summary>
    private bool _isOnlyNow;

    #endregion
 
    #region Unity lifecircle

    [UsedImplicitly]
    private void Awake()
    {
        // The GameObject name becomes the level key used by Init, OnTapLevel and the dictionary.
        LevelForActive = name;
        CommonTools.LevelPlaceDictionary.Add( LevelForActive, this);
        // Unity gives deactivated objects no Start call, so buttons without a CSV row never build
        // their level display.
        gameObject.SetActive(CSVDataInfo.LvlInfo.Any(item => item.x == LevelForActive));
    }

    [UsedImplicitly]
    private void Start()
    {
        LevelInfoActive = transform.GetComponentInChildren<LevelInfoForActiveManager>();
        if (LevelInfoActive == null )
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                // Existing children are hidden before the prefab is created, so only the new
                // display is visible.
                transform.GetChild(i).gameObject.SetActive(false);
            }
          
            LevelInfoActive = ResourceManager.CreateAndSetTheUi<LevelInfoForActiveManager>(transform, "LevelButtonObjsInActive");
            LevelInfoActive.Init(LevelForActive,this);
        }
        else
        {
            LevelInfoActive.Init(LevelForActive,this);
        }
    }

    private void EndDo(UnityAction action=null)
    {
	    if (UiForActivityLevelManage.Instance.CanNotPlayGameNow)
	    {
		    return;
	    }
	    
	    // With every level open the action runs now, and the delay only resets the button scale.
	    if (UiForActivityLevelManage.Instance.OpenAllLevel)
	    {
		    action?.Invoke();
		    action = null;
	    }

	    SoundControl.Instance.PlaySound(LevelInfoActive.levelOpenNow ? "SM01_036_SE" : "SM01_037_SE", SoundControl.BaseSoundVolumeNum);

	    if (_isOnlyNow) return;
        _isOnlyNow = true;
        // After 0.2 s the coroutine clears _isOnlyNow, then runs the action, or resets the scale
        // when the action was null or has already run.
        StartCoroutine(ReSetTheeffect(0.2f, action));
    }

    private IEnumerator ReSetTheeffect(float time, [CanBeNull] UnityAction action)
    {
        yield return new WaitForSeconds(time);
        _isOnlyNow = false;
        if (action!=null)
        {
            action.Invoke();
        }
        else
        {
            ResetTheLevelButtonScale();
        }
        
    }

    #endregion

    #region UI lifecircle

    #region pointer Down

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
	    Debug.Log("_____________________");
	    if (UiForActivityLevelManage.Instance.CanNotPlayGameNow)
	    {
		    return;
	    }
	    CommonTools.CanNotPlayNow();
	    
	    // Canvas raycasts are switched off before the tweens start.
	    CommonTools.SetTheCanvasRaycastEnable(false);
	    
	    var scale = CommonTools.NormalLevelButtonVector3;
	    if (!LevelInfoActive.levelOpenNow)
	    {
		    scale = CommonTools.LockLevelButtonVector3;
	    }
	    // Subtracting (-0.1, 0.2, 0) adds 0.1 to x and takes 0.2 from y, so a base of (1, 1, 1)
	    // becomes (1.1, 0.8, 1).
	    scale = scale - new Vector3(-0.1f, 0.2f, 0f);
	    
	    transform.ChangeScale(scale, 0.2f, () =>
	    {
		    if (LevelInfoActive.levelOpenNow)
		    {
			    // Only open buttons play the tap particle, but locked ones still bounce and still
			    // reach EndDo.
			    transform.PlayTheParticl(CommonTools.EffectNameWhenTapEndLevelButton);
		    }

		    transform.ChangeScale(LevelInfoActive.levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3, 0.2f, () =>
		    {
			    EndDo(() =>
			    {
				    OnTapLevel(LevelForActive);
			    });
		    });
	    });
    }
 
    public void OnPointerDown(PointerEventData eventData)
    {
	    if (UiForActivityLevelManage.Instance.CanNotPlayGameNow)
	    {
		    return;
	    }
	    
	    var scale = CommonTools.NormalLevelButtonVector3;
	    if (!LevelInfoActive.levelOpenNow)
	    {
		    scale = CommonTools.LockLevelButtonVector3;
	    }

	    scale = scale - new Vector3(-0.1f, 0.2f, 0f);
	    
	    transform.ChangeScale(scale, 0.2f);
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
	    ResetTheLevelButtonScale();
    }

    #endregion

    /// <summary>
    ///  点击选择关卡
    /// </summary>
    /// <param name="level"></param>
    private void OnTapLevel(string level)
    {
	    if (UiForActivityLevelManage.Instance.CanNotPlayGameNow)
	    {
		    return;
	    }
	    
	    if (!UiForActivityLevelManage.Instance.OpenAllLevel)
	    {
		    //回退到默认关卡
		    if (CSVDataInfo.LvlInfo.All(item => item.x != level))
		    {
			    level = ActiveLevelTools.ActiveFirstLevel();
		    }
		    else if (level != ActiveLevelTools.ActiveFirstLevel())
		    {
			    // The first level skips every check. Others use the rules from
			    // ChanggeTheBackState, except that for y of 0 or less only x and x - 1 are
			    // consulted here, not x + 1.
			    var levelVector3 = CommonTools.GetTheLevel(level);

			    if (levelVector3.y <= 0)
			    {
				    if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "") == 0)
				    {
					    if (CommonTools.GetTheInfoOfLevel(levelVector3.x - 1 + "") == 0)
					    {
						    // A locked level returns with no further feedback; its sound was
						    // already played in EndDo.
						    return;
					    }
				    }
			    }
			    else if (levelVector3.y == 1)
			    {
				    // For y of 1, the level stays locked only while x and x_1 both have a saved
				    // value of 0.
				    if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "") == 0 && 
				        CommonTools.GetTheInfoOfLevel(levelVector3.x + "_" + levelVector3.y) == 0)
				    {
					    return;
				    }
			    }
			    else
			    {
				    if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "_" + (levelVector3.y - 1)) == 0)
				    {
					    return;
				    }
			    }
		    }
	    }

	    // The ready screen opens from the story callback, so it follows this level's story.
	    StoryAnimationsOnUiManager.OnClickTheLevelStory(level, () =>
	    {
		    CommonTools.ShowTheReadyUi(level);
	    });
    }
    #endregion

}
