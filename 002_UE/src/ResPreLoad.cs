using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景资源预加载: before a scene loads (LoadingManager.LoadSceneOnly), the UI prefabs that scene opens
/// first go into ResourceManager's prefab cache. A scene object; instance is set in Awake.
/// </summary>
public class ResPreLoad : MonoBehaviour
{
    public static ResPreLoad instance;

    //每个场景要预加载的界面 (Prefabs/Prefabs_ForUi/...)
    private static readonly Dictionary<string, string[]> scenePrefabs = new Dictionary<string, string[]>
    {
        { SceneManager.SceneStart, new[] { "MsdkLogin", "TipsOnUIManager" } },
        { SceneManager.SceneMap, new[] { "MapSceneForLevelManagerGmaeobject", "LevelButtonObjs", "BoxObjectOnMapUiManagerGamebject", "GoToFightUIManagerGameObject" } },
        { SceneManager.SceneLvMenber, new[] { "LeveSceneMainControlGameobject", "UITextCombo", "Canvas_BossHp", "SuccessUIManagerGameObject", "BeforeLoseUIManagerGameObject" } },
        { SceneManager.ActivityLevel, new[] { "LevelButtonObjsForActive", "Active_BoxObjectOnMapUiManagerGamebject", "GoToFightUIManagerGameObject" } },
    };

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void LoadScene(string sceneName)
    {
        string[] prefabs;
        if (!scenePrefabs.TryGetValue(sceneName, out prefabs))
        {
            return;
        }
        for (int i = 0; i < prefabs.Length; i++)
        {
            ResourceManager.CreateAndSetTheUi(null, prefabs[i]);
        }
    }
}
