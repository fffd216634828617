/// <summary>
/// 界面开关时是否播放音效 (CommonTools.SetTheObjsActive 的 playOutSound); any other value is silent
/// </summary>
public enum MusicState
{
    //播放开关界面的音效
    PlayInMusic = 1
}
