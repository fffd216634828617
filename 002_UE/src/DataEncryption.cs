using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// 存档: every value the game keeps goes through here into PlayerPrefs, one string per key.
/// A record is Base64 of "owner\u001Fvalue" (an encoding, not a secret): owner is the account the local
/// save belonged to when the value was written (the open id of the cached "type,openId" login, else the
/// device id). Get with an account returns the value only when the record belongs to that account, so
/// GetDataVersion(openId) / GetTheHighLevelNow(deviceId) see the local save only if it is that account's.
/// Values are kept as invariant text, so a number written as one type reads back as another
/// (long jewels read as int, a float star lock read as int).
/// </summary>
public static class DataEncryption
{
    const char OwnerSeparator = '\u001F';
    const char ListSeparator = ',';
    const string OpenIdKey = "OpenId";

    private static string _deviceId;

    /// <summary>
    /// 读取; defaultValue when the key is missing, unreadable as T, or (with account) saved by another account
    /// </summary>
    public static T Get<T>(string key, T defaultValue = default(T), string account = null)
    {
        string value;
        if (!TryRead(key, account, out value))
        {
            return defaultValue;
        }
        T result;
        if (TryConvert(value, out result))
        {
            return result;
        }
        Debug.LogWarning("DataEncryption: " + key + " = \"" + value + "\" is not a " + typeof(T).Name);
        return defaultValue;
    }

    public static void Set<T>(string key, T value)
    {
        Write(key, ToText(value));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// 读取列表; an empty list when the key is missing (never null)
    /// </summary>
    public static List<T> GetDatasFromList<T>(string key, string account = null)
    {
        List<T> result = new List<T>();
        string value;
        if (!TryRead(key, account, out value) || value.Length == 0)
        {
            return result;
        }
        string[] items = value.Split(ListSeparator);
        for (int i = 0; i < items.Length; i++)
        {
            string item = FromBase64(items[i]);
            T data;
            if (item != null && TryConvert(item, out data))
            {
                result.Add(data);
            }
            else
            {
                Debug.LogWarning("DataEncryption: item " + i + " of " + key + " is not a " + typeof(T).Name);
            }
        }
        return result;
    }

    public static void SetDatasInList<T>(string key, List<T> datas)
    {
        StringBuilder builder = new StringBuilder();
        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(ListSeparator);
                }
                builder.Append(ToBase64(ToText(datas[i])));
            }
        }
        Write(key, builder.ToString());
    }

    #region 记录

    static void Write(string key, string value)
    {
        PlayerPrefs.SetString(key, ToBase64(CurrentAccount() + OwnerSeparator + value));
    }

    static bool TryRead(string key, string account, out string value)
    {
        value = null;
        if (string.IsNullOrEmpty(key) || !PlayerPrefs.HasKey(key))
        {
            return false;
        }
        string record = FromBase64(PlayerPrefs.GetString(key, string.Empty));
        if (record == null)
        {
            return false;
        }
        int split = record.IndexOf(OwnerSeparator);
        if (split < 0)
        {
            return false;
        }
        if (account != null && record.Substring(0, split) != account)
        {
            return false;
        }
        value = record.Substring(split + 1);
        return true;
    }

    /// <summary>
    /// 当前存档的账号: the open id of the saved "type,openId" login, else this device
    /// </summary>
    static string CurrentAccount()
    {
        string openId;
        if (TryRead(OpenIdKey, null, out openId) && !string.IsNullOrEmpty(openId))
        {
            int comma = openId.IndexOf(',');
            return comma >= 0 ? openId.Substring(comma + 1) : openId;
        }
        return DeviceId();
    }

    static string DeviceId()
    {
        if (string.IsNullOrEmpty(_deviceId))
        {
            try
            {
                _deviceId = PlayerDataUtil.GetDeviceID();
            }
            catch (Exception exc)
            {
                Debug.LogWarning("DataEncryption: no device id (" + exc.Message + ")");
            }
        }
        return _deviceId ?? string.Empty;
    }

    static string ToBase64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
    }

    static string FromBase64(string text)
    {
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
        catch (FormatException)
        {
            return null;
        }
    }

    #endregion

    #region 类型转换

    static string ToText<T>(T value)
    {
        object boxed = value;
        if (boxed == null)
        {
            return string.Empty;
        }
        if (boxed is float)
        {
            return ((float)boxed).ToString("R", CultureInfo.InvariantCulture);
        }
        if (boxed is double)
        {
            return ((double)boxed).ToString("R", CultureInfo.InvariantCulture);
        }
        IConvertible convertible = boxed as IConvertible;
        if (convertible != null && !(boxed is Enum))
        {
            return convertible.ToString(CultureInfo.InvariantCulture);
        }
        return boxed.ToString();
    }

    static bool TryConvert<T>(string text, out T result)
    {
        result = default(T);
        Type type = typeof(T);
        Type target = Nullable.GetUnderlyingType(type) ?? type;
        CultureInfo inv = CultureInfo.InvariantCulture;
        object value = null;
        try
        {
            if (target == typeof(string) || target == typeof(object))
            {
                value = text;
            }
            else if (target.IsEnum)
            {
                value = Enum.Parse(target, text, true);
            }
            else if (target == typeof(bool))
            {
                bool b;
                long n;
                if (bool.TryParse(text, out b)) value = b;
                else if (long.TryParse(text, NumberStyles.Integer, inv, out n)) value = n != 0;
                else return false;
            }
            else if (IsWhole(target))
            {
                long n;
                double d;
                if (long.TryParse(text, NumberStyles.Integer, inv, out n)) value = Convert.ChangeType(n, target, inv);
                else if (double.TryParse(text, NumberStyles.Float, inv, out d)) value = Convert.ChangeType((long)Math.Truncate(d), target, inv);
                else return false;
            }
            else if (target == typeof(float) || target == typeof(double) || target == typeof(decimal))
            {
                double d;
                if (!double.TryParse(text, NumberStyles.Float, inv, out d)) return false;
                value = Convert.ChangeType(d, target, inv);
            }
            else
            {
                value = Convert.ChangeType(text, target, inv);
            }
        }
        catch (Exception)
        {
            return false;
        }
        result = (T)value;
        return true;
    }

    static bool IsWhole(Type type)
    {
        return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
            || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte);
    }

    #endregion
}
