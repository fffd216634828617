/*
 * Applies order as a sorting order at Start. A UI object gets an overriding Canvas, added if
 * missing. Otherwise the order goes on each Renderer on this object and its children.
 */
using UnityEngine;

//管理UI层级
public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    // Use this for initialization
    void Start()
    {
        if (isUI)
        {//是UI物体
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {//3D物体
            Renderer[] renders = GetComponentsInChildren<Renderer>();
            foreach (var item in renders)
            {
                item.sortingOrder = order;
            }
        }
    }
}
