/// <summary>
/// 上传数据的服务器返回状态 (NetCommitDataInfo.status)
/// </summary>
public enum UpdateLevelType
{
    //上传成功; any other status is a failure
    UpdateLevelSuccess = 1
}
