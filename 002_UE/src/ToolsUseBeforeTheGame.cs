/*
 * Plays the intro shown when a prop is granted at the start of a game. Init plays a sound effect
 * and fills the name and icon sprite renderers with sprites from the CSV purchase table. It then
 * waits out the child animation clip in a coroutine before invoking the callback, and also plays a
 * voice line.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using JetBrains.Annotations;

public class ToolsUseBeforeTheGame : MonoBehaviour
{
    #region Esential fields
    [SerializeField] //根节点_开局获得道具后的演出
    private Transform _toolsShowUseTransform;
    [SerializeField] //道具名称指示器
    private Image _toolsNameImage;
    [SerializeField] //道具指示器
    private Image _toolsImage;
    [SerializeField] //道具名称指示器_prefab版
    private SpriteRenderer _toolsNameSprite;
    [SerializeField] //道具指示器_prefab版
    private SpriteRenderer _toolsSprite;
    #endregion
    public void Init(PropsType propsType, UnityAction action)
    {
        PlaysoundForGetTools(propsType); //播放获得道具的特效音
        // The enum's integer value is the row index into ToolsPurchaseInfo.
        int useTool = (int) propsType;
        CommonTools.SetTheSpriteOfImage(_toolsNameSprite, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[useTool].ToolsNameImage)); 
        CommonTools.SetTheSpriteOfImage(_toolsSprite, ResourceManager.SpriteOfHero(CSVDataInfo.ToolsPurchaseInfo[useTool].ToolsIcon));
        
        Animation anim = GetComponentInChildren<Animation>();
        // With no child Animation, the wait defaults to 2 seconds.
        float value = anim == null ? 2 : anim.clip.length;
        // The coroutine runs on this component, so disabling or destroying it stops the callback.
        StartCoroutine(AfterAnimation(value, action));
       //再后摇后回调

        CommonTools.HumanSound("s_moon_023a");
    }


    //道具动画之后
    private IEnumerator AfterAnimation(float time, [CanBeNull]UnityAction action)
    {
        yield return new WaitForSeconds(time);
        if (action == null) yield break;
        action();
    }    
    #region utilities

    /// <summary>
    /// 播放获得道具的特效音
    /// </summary>
    private static void PlaysoundForGetTools(PropsType propsType)
    {
        // Every prop type plays the same launchTool clip at 0.7 volume.
        SoundControl.Instance.PlaySound(SoundInfo.launchTool,0.7f);
    }

    #endregion
}
