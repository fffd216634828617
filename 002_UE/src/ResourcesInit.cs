using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开场资源预加载, done in steps while the logos play (LoadingManager): step 0 loads the data tables,
/// steps 2-6 the UI prefabs of the loading, login and tip screens, step 1 (once the start scene is up)
/// the map's prefabs. Prefabs go into ResourceManager's prefab cache; each step runs once.
/// </summary>
public class ResourcesInit : MonoBehaviour
{
    private static ResourcesInit _instance;

    /// <summary>
    /// 预加载器; made (and kept across scenes) on first use when no scene holds one
    /// </summary>
    public static ResourcesInit instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("ResourcesInit").AddComponent<ResourcesInit>();
            }
            return _instance;
        }
    }

    //每一步要预加载的界面 (Prefabs/Prefabs_ForUi/...)
    private static readonly Dictionary<int, string[]> stepPrefabs = new Dictionary<int, string[]>
    {
        { 1, new[] { "MapSceneForLevelManagerGmaeobject", "LevelButtonObjs", "BoxObjectOnMapUiManagerGamebject", "GoToFightUIManagerGameObject" } },
        { 2, new[] { "LoadingGmaeObject", "LoadingAnimationImages" } },
        { 3, new[] { "MsdkLogin" } },
        { 4, new[] { "TipsOnUIManager", "TipsNoActionGameGameObject", "TipsForSureAndCancleActionGameGameObject" } },
        { 5, new[] { "BulletinUiManager", "NewGift" } },
        { 6, new[] { "ClockinManager", "TimeShopManager" } },
    };

    private readonly HashSet<int> doneSteps = new HashSet<int>();

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void Init(int step)
    {
        if (!doneSteps.Add(step))
        {
            return;
        }
        if (step == 0)
        {
            //读取所有的表格 (CSVDataInfo loads them all on first use)
            Debug.Log("ResourcesInit: " + CSVDataInfo.LvlInfo.Count + " levels");
            return;
        }
        string[] prefabs;
        if (!stepPrefabs.TryGetValue(step, out prefabs))
        {
            return;
        }
        for (int i = 0; i < prefabs.Length; i++)
        {
            ResourceManager.CreateAndSetTheUi(null, prefabs[i]);
        }
    }
}
