using DG.Tweening;
using Debug = UnityEngine.Debug;
/// <summary>
/// 属性 常量 表 对应不同的属性
/// </summary>
public class TagInfo
{
    public const string a = "a";//红
    public const string b = "b";//蓝 - 绿
    public const string c = "c";//黄
    public const string d = "d";//红
    public const string e = "e"; //紫色
    public const string f = "f";//绿
    public const string g = "g";//黑
    /// <summary>
    /// Empty string marks an element with no colour tag.
    /// </summary>
    public const string none = "";

}
