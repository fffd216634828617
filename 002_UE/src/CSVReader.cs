// 功能描述 : C#读取CSV文件。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// 读取 Resources 下的 CSV 表: the first row holds the column names; each later row becomes one T whose
/// fields tagged [CSVColumnAttributer("name")] take the cell of that column. Cells may be quoted
/// ("a,b", "say ""hi"""), and a quoted cell may hold line breaks.
/// </summary>
public static class CSVReader
{
    /// <summary>
    /// 读取表格. A missing file gives an empty list (with a warning).
    /// </summary>
    public static List<T> LoadCSV<T>(string path) where T : new()
    {
        // The result list is created up front, so every early exit returns an empty list rather
        // than null.
        List<T> result = new List<T>();
        // Resources.Load takes a path under a Resources folder without the file extension.
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null || asset.text == null)
        {
            Debug.LogWarning("CSVReader: " + path + " not found");
            return result;
        }

        // The whole text is split before anything is read, so a line break inside a quoted cell
        // stays in that cell instead of starting a new record.
        List<List<string>> rows = ParseRows(asset.text);
        // An empty file has no header row, so there is nothing to match and the list stays empty.
        if (rows.Count == 0)
        {
            return result;
        }

        CSVItemHead head = ReadHead(rows[0]);
        // Columns are matched to fields once per file, not once per row; each row then only needs
        // column indexes.
        List<CSVClassFieldInfo> fields = MatchFields(typeof(T), head, path);

        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            // A row whose cells are all whitespace, such as a trailing ",,,", adds no item at all,
            // not even one with default values.
            if (IsBlank(row))
            {
                continue;
            }
            T item = new T();
            for (int f = 0; f < fields.Count; f++)
            {
                CSVClassFieldInfo field = fields[f];
                // A short row leaves the later fields at their defaults: with a 5-column header
                // and a 3-cell row, a field on column index 4 is skipped.
                if (field.iColumnIndex >= row.Count)
                {
                    continue;
                }
                SetField(item, field, row[field.iColumnIndex], path, r + 1);
            }
            result.Add(item);
        }
        return result;
    }

    //表头
    static CSVItemHead ReadHead(List<string> headRow)
    {
        CSVItemHead head = new CSVItemHead();
        head.iColumnCount = headRow.Count;
        head.columns = new CSVItemColumn[headRow.Count];
        for (int i = 0; i < headRow.Count; i++)
        {
            // Header names are trimmed, so " Id " matches a field tagged "Id"; the tag's own name
            // is not trimmed.
            head.columns[i] = new CSVItemColumn { iIndex = i, sColumnName = headRow[i].Trim() };
        }
        return head;
    }

    //类的字段和表头的对应关系
    static List<CSVClassFieldInfo> MatchFields(Type type, CSVItemHead head, string path)
    {
        List<CSVClassFieldInfoAttr> tagged = new List<CSVClassFieldInfoAttr>();
        // Instance fields, public or private, are searched; private fields declared in a base
        // class are not returned by GetFields and so cannot be filled.
        FieldInfo[] all = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        for (int i = 0; i < all.Length; i++)
        {
            // Inherited attributes count; when several are present only the first is used.
            object[] attrs = all[i].GetCustomAttributes(typeof(CSVColumnAttributer), true);
            if (attrs.Length > 0)
            {
                tagged.Add(new CSVClassFieldInfoAttr { attr = (CSVColumnAttributer)attrs[0], filedInfo = all[i] });
            }
        }

        List<CSVClassFieldInfo> fields = new List<CSVClassFieldInfo>();
        for (int i = 0; i < tagged.Count; i++)
        {
            string name = tagged[i].attr.sColumnName;
            // An exact match wins first; only if none exists is case ignored, so a header "ID"
            // still fills a field tagged "Id". Among case-only matches the leftmost column wins.
            int index = FindColumn(head, name, StringComparison.Ordinal);
            if (index < 0)
            {
                index = FindColumn(head, name, StringComparison.OrdinalIgnoreCase);
            }
            if (index < 0)
            {
                // The field keeps its default value.
                continue;
            }
            fields.Add(new CSVClassFieldInfo { iColumnIndex = index, sColumnName = name, filedInfo = tagged[i].filedInfo });
        }
        return fields;
    }

    static int FindColumn(CSVItemHead head, string name, StringComparison comparison)
    {
        for (int i = 0; i < head.iColumnCount; i++)
        {
            if (string.Equals(head[i].sColumnName, name, comparison))
            {
                // iIndex equals the position i, as ReadHead sets it.
                return head[i].iIndex;
            }
        }
        return -1;
    }

    //把单元格的值写入字段; an empty or unreadable cell leaves the field's default
    static void SetField(object item, CSVClassFieldInfo field, string cell, string path, int line)
    {
        Type type = field.filedInfo.FieldType;
        // String fields take the raw cell untrimmed, and an empty cell sets "" instead of leaving
        // the default null.
        if (type == typeof(string))
        {
            field.filedInfo.SetValue(item, cell);
            return;
        }
        // Other types are trimmed first; an empty cell keeps the field's default without a
        // warning.
        string text = cell.Trim();
        if (text.Length == 0)
        {
            return;
        }
        object value;
        if (TryConvert(text, type, out value))
        {
            field.filedInfo.SetValue(item, value);
        }
        else
        {
            // Only unreadable cells are warned about; the field keeps its default and the row is
            // still added.
            Debug.LogWarning("CSVReader: " + path + " line " + line + " column " + field.sColumnName + ": \"" + cell + "\" is not a " + type.Name);
        }
    }

    static bool TryConvert(string text, Type type, out object value)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        value = null;
        if (type.IsEnum)
        {
            try
            {
                // Enum names match ignoring case, and Enum.Parse also accepts a number string such
                // as "2".
                value = Enum.Parse(type, text, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        if (type == typeof(bool))
        {
            bool b;
            // "true" or "False" parse directly; otherwise any number counts, so "0" gives false
            // and "1" or "0.5" give true.
            if (bool.TryParse(text, out b))
            {
                value = b;
                return true;
            }
            double n;
            if (double.TryParse(text, NumberStyles.Float, inv, out n))
            {
                value = n != 0;
                return true;
            }
            return false;
        }
        if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
        {
            double d;
            // Fractions are parsed as double and then converted, so "1.5" becomes 1.5f for a float
            // field.
            if (!double.TryParse(text, NumberStyles.Float, inv, out d))
            {
                return false;
            }
            value = Convert.ChangeType(d, type, inv);
            return true;
        }
        if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
            || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte))
        {
            long l;
            // Whole numbers are parsed as long first; "3.0" or "-2.7" fail there and are truncated
            // toward zero to 3 and -2.
            if (!long.TryParse(text, NumberStyles.Integer, inv, out l))
            {
                // "3.0" in a whole-number column
                double d;
                if (!double.TryParse(text, NumberStyles.Float, inv, out d))
                {
                    return false;
                }
                l = (long)Math.Truncate(d);
            }
            try
            {
                // Narrowing may overflow: "300" into a byte or "-1" into a uint fails and is
                // reported as unreadable.
                value = Convert.ChangeType(l, type, inv);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
        try
        {
            // Any other type goes through Convert.ChangeType; a type it cannot convert to gives
            // false rather than an exception.
            value = Convert.ChangeType(text, type, inv);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    static bool IsBlank(List<string> row)
    {
        for (int i = 0; i < row.Count; i++)
        {
            if (row[i].Trim().Length > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 拆分行和单元格 (RFC 4180 style: quotes, doubled quotes, line breaks inside quotes)
    /// </summary>
    static List<List<string>> ParseRows(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool inQuotes = false;
        int i = 0;
        // A leading byte-order mark is skipped so it does not become part of the first column
        // name.
        if (text.Length > 0 && text[0] == '\uFEFF')
        {
            i = 1;
        }
        for (; i < text.Length; i++)
        {
            char c = text[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    // Inside quotes a doubled quote adds one quote character and skips the second;
                    // a single quote ends the quoted part.
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
                continue;
            }
            switch (c)
            {
                // A quote opens quoted mode wherever it appears in a cell: ab"c,d"e gives the
                // single cell abc,de.
                case '"':
                    inQuotes = true;
                    break;
                case ',':
                    row.Add(cell.ToString());
                    cell.Length = 0;
                    break;
                // Carriage returns outside quotes are dropped so CRLF files split like LF files;
                // inside quotes they are kept.
                case '\r':
                    break;
                // A newline closes both the current cell and the row.
                case '\n':
                    row.Add(cell.ToString());
                    cell.Length = 0;
                    rows.Add(row);
                    row = new List<string>();
                    break;
                default:
                    cell.Append(c);
                    break;
            }
        }
        // Adds a last line that has no trailing newline; a file ending in "\n" leaves cell and row
        // empty here and adds no extra empty row.
        if (cell.Length > 0 || row.Count > 0)
        {
            row.Add(cell.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
