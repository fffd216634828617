/*
 * Defines element kind names as string constants whose values match their field names; being
 * const, each value is copied into the code that reads it at compile time.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


/// <summary>
/// 方块类型
/// </summary>
public class EleType
{
    //默认普通 格子
    public const string normal = "normal";
    public const string h = "h";
    public const string v = "v";
    //爆炸炸弹
    public const string popping = "popping";
    //上色
    public const string paint = "paint";
    public const string add5 = "add5";
    public const string rainbow = "rainbow";
    public const string warp = "warp";
    public const string drop = "drop";
    public const string mask = "mask";
    public const string p = "p";
    public const string skillp = "skillp";
    public const string powerCrystal = "powerCrystal";
    public const string demon = "demon";
}
