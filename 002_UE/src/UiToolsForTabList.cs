/*
 * Holds the widgets of one popup panel and opens or closes it. Manager classes read the public
 * text, button and image fields by index and call ShowTheUi and CloseTheUi, which hand the panel's
 * own GameObject, a callback and a sound flag to CommonTools.SetTheObjsActive. Awake fills any
 * array left empty in the Inspector with new child objects: six texts, three images each under its
 * own holder, three stars, and one image per digit for the number display. After that, indexes
 * below those counts exist even on a bare panel.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 通用的界面框架：一个弹出界面的标题、文本、按钮、图片都挂在这里，
/// 由各个界面管理器(暂停、成功、失败、准备、选角色...)引用，打开和关闭都走 ShowTheUi / CloseTheUi。
/// </summary>
public class UiToolsForTabList : MonoBehaviour
{
    #region 文本
    /// <summary>
    /// 标题
    /// </summary>
    public Text TipsNameText;

    /// <summary>
    /// 目标文本
    /// </summary>
    public Text TaskTargetText;

    /// <summary>
    /// 描述文本
    /// </summary>
    public Text TaskDescriptionText;

    /// <summary>
    /// 其余的文本(按钮上的字、说明...)，各界面按下标使用
    /// </summary>
    public Text[] TextListUse;
    #endregion

    #region 按钮
    public Button PlayButton;
    public Button RetryButton;
    public Button BackButton;
    public Button BackButton1;
    public Button HeartButton;
    public Button RankButton;
    #endregion

    #region 图片和其他
    /// <summary>
    /// 图片数字(分数)
    /// </summary>
    public TextInImages ImageForTextNums;

    /// <summary>
    /// 任务/道具/角色的图片，各界面按下标使用
    /// </summary>
    public Image[] TaskImages;

    /// <summary>
    /// 三颗星的位置
    /// </summary>
    public Image[] StarImages;

    /// <summary>
    /// 列表的格子
    /// </summary>
    public GridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// 额外的物体(成功界面的宝箱栏...)
    /// </summary>
    public GameObject OtherGameObject;
    #endregion

    /// <summary>
    /// 界面本身：框架所在的物体就是被打开和关闭的面板
    /// </summary>
    public GameObject MyGameObject
    {
        // Returns the GameObject this component sits on, so opening or closing the panel toggles
        // the frame's own object.
        get { return gameObject; }
    }

    // 数组在面板上拖好的个数：文本6个，图片3个，星星3个
    private const int TextCount = 6;
    private const int ImageCount = 3;
    private const int StarCount = 3;

    /// <summary>
    /// Only empty or null arrays are rebuilt; an array with any entries, even fewer than the
    /// counts, is kept as assigned.
    /// </summary>
    [UsedImplicitly]
    private void Awake()
    {
        // 面板上拖好的数组，没有拖的话按名字建出子物体
        if (TextListUse == null || TextListUse.Length == 0)
        {
            TextListUse = new Text[TextCount];
            for (int i = 0; i < TextCount; i++)
            {
                TextListUse[i] = CreateChild<Text>("TextListUse" + i);
            }
        }
        if (TaskImages == null || TaskImages.Length == 0)
        {
            TaskImages = new Image[ImageCount];
            for (int i = 0; i < ImageCount; i++)
            {
                // 成功界面把宝箱图片的父物体当作宝箱栏来开关，所以每个图片单独放在一个父物体下
                var holder = new GameObject("TaskImageHolder" + i);
                // Passing false keeps the new object's identity local transform, so each holder
                // sits at the panel's origin.
                holder.transform.SetParent(transform, false);
                TaskImages[i] = CreateChild<Image>("TaskImages" + i, holder.transform);
            }
        }
        if (StarImages == null || StarImages.Length == 0)
        {
            StarImages = new Image[StarCount];
            for (int i = 0; i < StarCount; i++)
            {
                StarImages[i] = CreateChild<Image>("StarImages" + i);
            }
        }
        // Runs only when a number display is assigned and its digit list is empty.
        if (ImageForTextNums != null && (ImageForTextNums.TranCh == null || ImageForTextNums.TranCh.Length == 0))
        {
            // 图片数字的每一位：分数是 int，位数最多和 int.MaxValue 一样
            ImageForTextNums.MaxLongLength = int.MaxValue.ToString().Length;
            // int.MaxValue prints as 2147483647, so MaxLongLength is 10 and ten digit images, Num0
            // to Num9, are created.
            ImageForTextNums.TranCh = new Transform[ImageForTextNums.MaxLongLength];
            for (int i = 0; i < ImageForTextNums.MaxLongLength; i++)
            {
                // Each digit is created with an Image component, but only its Transform is stored.
                ImageForTextNums.TranCh[i] = CreateChild<Image>("Num" + i, ImageForTextNums.transform).transform;
            }
        }
    }

    /// <summary>
    /// The parent defaults to this panel; the new object carries only a Transform and the requested
    /// component.
    /// </summary>
    private T CreateChild<T>(string childName, Transform parent = null) where T : Component
    {
        var child = new GameObject(childName);
        child.transform.SetParent(parent == null ? transform : parent, false);
        return child.AddComponent<T>();
    }

    /// <summary>
    /// 打开界面，动画结束后执行回调
    /// </summary>
    /// <param name="action">打开后的回调</param>
    /// <param name="type">是否播放打开的音效(MusicState)</param>
    public void ShowTheUi([CanBeNull] UnityAction action, int type = (int)MusicState.PlayInMusic)
    {
        // The callback and sound flag are passed through unchanged; there is no active check here,
        // so callers test MyGameObject.activeSelf themselves.
        CommonTools.SetTheObjsActive(MyGameObject, true, action, type);
    }

    /// <summary>
    /// 关闭界面，动画结束后执行回调
    /// </summary>
    /// <param name="action">关闭后的回调</param>
    /// <param name="type">是否播放关闭的音效(MusicState)</param>
    public void CloseTheUi([CanBeNull] UnityAction action = null, int type = (int)MusicState.PlayInMusic)
    {
        if (!MyGameObject.activeSelf)
        {
            // 已经关着的界面不再播放关闭动画，直接回调
            MyGameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
            return;
        }
        // Active panel: the hiding and the callback are left to CommonTools.SetTheObjsActive.
        CommonTools.SetTheObjsActive(MyGameObject, false, action, type);
    }
}
