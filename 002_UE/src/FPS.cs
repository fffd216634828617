using UnityEngine;

/// <summary>
/// HUDFPS 每次读数的回调: 文字 ("59.80 FPS") 和颜色
/// </summary>
public delegate void FPS(string fpsName, Color fpsColor);
