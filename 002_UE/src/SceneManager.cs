using UnityEngine.SceneManagement;

/// <summary>
/// 游戏的场景名. "0" is the start (login) scene, "1" the world map, "2" the match-3 level,
/// "ActivityLevel" the event maps; the logo scene is "Start" (LoadingManager).
/// This global class hides UnityEngine.SceneManagement.SceneManager, so it also forwards GetActiveScene.
/// </summary>
public static class SceneManager
{
    //登录 / 开始界面
    public const string SceneStart = "0";
    //大地图
    public const string SceneMap = "1";
    //关卡 (消除)
    public const string SceneLvMenber = "2";
    //活动地图
    public const string ActivityLevel = "ActivityLevel";

    public static Scene GetActiveScene()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene();
    }
}
