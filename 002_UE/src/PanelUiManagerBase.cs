/*
 * Shared singleton base for panels: the first instance to wake becomes Instance, and Awake gathers
 * the panel's other parts under _myGameObject.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 界面的共同部分：单例，界面上的东西都在 _myGameObject 下面，随它显示和隐藏
/// </summary>
public abstract class PanelUiManagerBase<T> : MonoBehaviour where T : PanelUiManagerBase<T>
{
    public static T Instance;

    [SerializeField] protected GameObject _myGameObject;

    [UsedImplicitly]
    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
        // The children are copied into a list first, because reparenting would change the child
        // set while it is being walked.
        foreach (Transform part in new List<Transform>(transform.Cast<Transform>()))
        {
            if (part.gameObject != _myGameObject) part.SetParent(_myGameObject.transform);
        }
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
