/*
 * Proc returns DefaultName for a null, empty or whitespace-only name. Otherwise it runs the word
 * filter and returns the result, falling back to DefaultName when nothing but asterisks and spaces
 * remains.
 */
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// 修改昵称的对话框；Proc 把名字里的敏感词过滤掉（WordFilter）
/// </summary>
public class TipsForChangeNameUiManager : MonoBehaviour
{
    /// <summary>
    /// 名字为空或者全部被过滤时使用的名字（与 MSDKMessage.UserName 的默认值相同）
    /// </summary>
    public const string DefaultName = "美少女玩家";

    /// <summary>
    /// 过滤名字：去掉首尾空白，敏感词替换成 '*'
    /// </summary>
    public static string Proc([CanBeNull] string name)
    {
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(name.Trim()))
        {
            return DefaultName;
        }
        string result;
        WordFilter.filter(name, out result, 1, false, true);
        // Example: a name that the filter turns into "***" becomes DefaultName, while "a**" is
        // returned as it is.
        if (string.IsNullOrEmpty(result) || result.Replace("*", string.Empty).Trim().Length == 0)
        {
            return DefaultName;
        }
        return result;
    }
}
