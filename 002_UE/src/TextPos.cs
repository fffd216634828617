/// <summary>
/// 图片文字的对齐方式 (TextInImages)
/// </summary>
public enum TextPos
{
    //居中
    center = 0,
    //左对齐
    onleft,
    //右对齐 (later characters go further left)
    onright
}
