/*
 * Base for popup managers that use a UiToolsForTabList frame. The first instance of each T becomes
 * the static Instance, the frame is hidden in Awake, and OnClickTheSureButton clears _sureAction
 * before handing it to CloseTheUi, so it runs once after the panel closes.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 用 UiToolsForTabList 界面框的界面的共同部分：单例，界面框 _uiTools（开始时隐藏），确定按钮先关闭界面再执行回调
/// </summary>
public abstract class UiToolsManagerBase<T> : MonoBehaviour where T : UiToolsManagerBase<T>
{
    public static T Instance;

    [SerializeField] protected UiToolsForTabList _uiTools;

    protected UnityAction _sureAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
        // Runs for every instance, including one that did not become Instance.
        _uiTools.MyGameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    protected void OnClickTheSureButton()
    {
        var action = _sureAction;
        // Cleared first, so a second click during the close passes null.
        _sureAction = null;
        _uiTools.CloseTheUi(action);
    }
}
