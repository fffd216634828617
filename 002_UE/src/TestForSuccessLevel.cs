/// <summary>
/// If QuicklyEndNow is set, adds the third target score, marks the task complete and fires
/// OnEndGame.
/// </summary>
public class TestForSuccessLevel : UnityEngine.MonoBehaviour
{
   public void SuccessNow()
    {
        if (!ApkForDebugTest.QuicklyEndNow)
            return;
        TaskInfo taskInfo = GameManager.Instance.taskInfo;
        taskInfo.AddIntegeral(taskInfo.targetIntegrals[2]);
        taskInfo.Ts = TaskState.COMPLETE;
        taskInfo.OnEndGame.Invoke(taskInfo);
    }
}
