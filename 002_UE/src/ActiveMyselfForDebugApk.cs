/*
 * Shows the debug button only in scene "1" when OpenAllLevel is on, and lets that button start the
 * level-unlock coroutine.
 */
using Assets.Scripts.UI_Scripts.UiManager;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// INFO: 用于控制测试apk中按钮的激活
/// </summary>
public class ActiveMyselfForDebugApk : MonoBehaviour
{
  [SerializeField]
    GameObject buttonForDebuGameObject;
    // Use this for initialization
    public void Start()
    {
        if (buttonForDebuGameObject != null)
        {
            buttonForDebuGameObject.SetActive(SceneManager.GetActiveScene().name == "1" && ApkForDebugTest.OpenAllLevel);
        }
    }

  /// <summary>
  /// Runs on this behaviour, so the unlock steps stop if this object is disabled or destroyed.
  /// </summary>
  public void SetTheDebugInfo(int level)
    {
        StartCoroutine(ApkForDebugTest.OpenAllLevelInfo(level));
    }
}
