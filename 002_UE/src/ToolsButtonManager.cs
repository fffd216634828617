/*
 * Tracks which explanation is showing in a level and plays the tool-use show. The first Awake sets
 * the static Instance, and OnDestroy clears it only on that same object. ShowTheToolsUseOnReadyUi
 * sets IndexNow to TOOLS, brings the show panel to the front and starts it; its completion
 * callback hides the panel, resets IndexNow and then runs the caller's action.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 关卡里道具和技能的说明状态：IndexNow 记录现在正在显示哪一种说明(没有/技能/道具)，
/// ShowTheToolsUseOnReadyUi 播放道具使用的演出(道具名字和图标)，演出结束后执行道具的效果
/// </summary>
public class ToolsButtonManager : MonoBehaviour
{
    public static ToolsButtonManager Instance;

    /// <summary>
    /// 正在显示的说明
    /// </summary>
    public enum ExpToolsType
    {
        NONO,   //没有
        SKILL,  //技能说明
        TOOLS   //道具演出
    }

    /// <summary>
    /// 现在的说明，值为 ExpToolsType
    /// </summary>
    public int IndexNow = (int)ExpToolsType.NONO;

    /// <summary>
    /// 使用道具的演出
    /// </summary>
    [SerializeField] private ToolsUseBeforeTheGame _toolsUseBeforeTheGame;

    [UsedImplicitly]
    private void Awake()
    {
        // A second instance does not replace the first, but it still hides its own show panel.
        if (Instance == null)
        {
            Instance = this;
        }
        _toolsUseBeforeTheGame.gameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 显示道具的使用演出，演出结束后隐藏并执行 action
    /// </summary>
    public void ShowTheToolsUseOnReadyUi(PropsType propsType, [CanBeNull] UnityAction action)
    {
        IndexNow = (int)ExpToolsType.TOOLS;
        _toolsUseBeforeTheGame.gameObject.SetActive(true);
        // As the last sibling, the panel draws above the other children of the same parent.
        _toolsUseBeforeTheGame.transform.SetAsLastSibling();
        _toolsUseBeforeTheGame.Init(propsType, () =>
        {
            _toolsUseBeforeTheGame.gameObject.SetActive(false);
            // It resets only if the value is still TOOLS, so a state that other code set while the
            // show ran is kept.
            if (IndexNow == (int)ExpToolsType.TOOLS)
            {
                IndexNow = (int)ExpToolsType.NONO;
            }
            if (action != null)
            {
                action();
            }
        });
    }
}
