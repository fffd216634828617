using UnityEngine;

/// <summary>
/// 元素表 (mapInfo/elementInfo) 的一行: 方块, 障碍和特殊物的代码、颜色、类型和图片
/// </summary>
public class ElementInfo
{
	/// <summary>
	/// 布局里的代码, e.g. "1".."37" tiles, "48" cage, "62" fog
	/// </summary>
	[CSVColumnAttributer("code")]
	public string code;
	/// <summary>
	/// 颜色 a-f, g for the rainbow, empty when the element has none
	/// </summary>
	[CSVColumnAttributer("tag")]
	public string tag;
	/// <summary>
	/// One of the EleType names (normal, h, v, popping, paint, ...)
	/// </summary>
	[CSVColumnAttributer("eleType")]
	public string eleType;
	/// <summary>
	/// 图片名 under PuzzleTile2/ or PuzzleTile/
	/// </summary>
	[CSVColumnAttributer("resName")]
	public string resName;
	[CSVColumnAttributer("explain")]
	public string explain;
}
