using UnityEngine;

/// <summary>
/// One map resource row; MapType is read as a set of added flag values, such as 24 = 16 + 8.
/// </summary>
public class ActivityMapInformation
{
	/// <summary>
	/// 每个资源有着唯一的ID
	/// </summary>
	[CSVColumnAttributer("IdType")]
	public int IdType;
	/// <summary>
	/// 资源ID
	/// </summary>
	[CSVColumnAttributer("ConfigId")]
	public string ConfigId;
	/// <summary>
	/// 地图图标名称---多帧的名字，方便change。
	/// </summary>
	[CSVColumnAttributer("MapIcon")]
	public string MapIcon;
	/// <summary>
	/// 地图显示的类型0/不显示--
	/// 1/显示--2/显示含人物---4/显示小地图点击进入的入口---8/显示左上角坐标---16显示子图标-32决定多加上一关的入口
	/// 24/为16--8，进入小地图时创建如果是从大地图进入小地图不能创建那么+16表示头上有进入标识, 但是点击进入用8判断，防止误点击；32是进入了小地图+4的图标类型，如果进入从大地图进入就caiyong+32oh，
	/// </summary>
	[CSVColumnAttributer("MapType")]
	public int MapType;
	/// <summary>
	/// 左上角小提示的名字
	/// </summary>
	[CSVColumnAttributer("RoleTipsIcon")]
	public string RoleTipsIcon;
}
