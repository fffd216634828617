using UnityEngine;

/// <summary>
/// Holds one guide dialogue step: the speaking role, animation, position, type, close flags, image
/// type, wait time, layer, name, audio name, close type, keep-position flag and message text.
/// </summary>
public class GuidTalkMsgInfo {
	[CSVColumnAttributer("id")]
	public int Id;

	[CSVColumnAttributer("rolename")]
	public string Rolename;

	[CSVColumnAttributer("animation")]
	public string Animation;

	[CSVColumnAttributer("position")]
	public int Position;

	[CSVColumnAttributer("type")]
	public int Type;
	
	[CSVColumnAttributer("closeeffect")]
	public int Closeeffect;

	[CSVColumnAttributer("imagetype")]
	public int Imagetype;

	[CSVColumnAttributer("closeall")]
	public int Closeall;

	/// <summary>
	/// Waittime is the only float column, and the rest of the numeric columns are ints.
	/// </summary>
	[CSVColumnAttributer("waittime")]
	public float Waittime;

	[CSVColumnAttributer("layer")]
	public int Layer;

	[CSVColumnAttributer("name")]
	public string Name;

	[CSVColumnAttributer("audioname")]
	public string Audioname;

    [CSVColumnAttributer("closeType")]
    public int CloseType;

    [CSVColumnAttributer("keepPos")]
    public int KeepPos;

    /// <summary>
    /// Defaults to string.Empty, so a row whose last column is missing leaves an empty string here
    /// rather than null.
    /// </summary>
    [CSVColumnAttributer("talkmsg")]
	public string Talkmsg = string.Empty; // 最后的 talkmsg 一项不能为空 , 改为 string.Empty , 防止解析报错 
}
