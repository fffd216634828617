// 功能描述 : C#读取CSV文件。
using System;

/// <summary>
/// Empty attribute that AttributeUsage allows on any target.
/// </summary>
[AttributeUsage((AttributeTargets.All))]
public class CSVClassAttributer : Attribute
{
}
