// 功能描述 : C#读取CSV文件。
using System;

[AttributeUsage((AttributeTargets.Field))]
public class CSVColumnAttributer : Attribute
{
	/// <summary>
	/// Column header name given to the constructor.
	/// </summary>
	public string sColumnName;
	/// <summary>
	/// The constructor never sets this, so it stays 0 unless assigned.
	/// </summary>
	public int iIndex;

	public CSVColumnAttributer(string sName)
	{
		sColumnName = sName;
	}
}
/// <summary>
/// Pairs a column position with its header name.
/// </summary>
internal class CSVItemColumn
{
	public int iIndex { get; set; }

	public string sColumnName { get; set; }
}
internal class CSVItemHead
{
	internal int iColumnCount { get; set; }

	internal CSVItemColumn[] columns { get; set; }

	/// <summary>
	/// Indexes straight into columns, so an index outside its length throws.
	/// </summary>
	internal CSVItemColumn this[int index]
	{
		get
		{
			return columns[index];
		}
	}
}
/// <summary>
/// Pairs a reflected field with the CSVColumnAttributer found on it.
/// </summary>
internal class CSVClassFieldInfoAttr
{
	public CSVColumnAttributer attr { get; set; }

	public System.Reflection.FieldInfo filedInfo { get; set; }
}
/// <summary>
/// Links a column's index and name to the field that column maps to.
/// </summary>
internal class CSVClassFieldInfo
{
	public int iColumnIndex { get; set; }

	public string sColumnName { get; set; }

	public System.Reflection.FieldInfo filedInfo { get; set; }
}
