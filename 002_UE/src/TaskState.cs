/// <summary>
/// 关卡任务的状态; a new task starts as UNDONE (the default value)
/// </summary>
public enum TaskState
{
    //未完成
    UNDONE = 0,
    //任务完成
    COMPLETE
}
