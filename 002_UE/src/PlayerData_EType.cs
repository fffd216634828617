/// <summary>
/// 上传数据的类型 (PlayerDataUtil.SetCommitDataType 的位): 16 是任务数据, 32 是宝石和奖杯
/// </summary>
public enum PlayerData_EType
{
    //奖杯兑换: 奖杯 (32) 和兑换次数 (16) 一起上传
    CommitData_ChangeCost = 48
}
