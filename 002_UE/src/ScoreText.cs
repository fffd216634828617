using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 连击文字 (prefab Prefabs/Prefabs_ForUi/UITextCombo): ShowCombo shows the combo count with a small pop,
/// an empty string hides it
/// </summary>
public class ScoreText : MonoBehaviour
{
    public const string PrefabName = "UITextCombo";

    //场景里所有的连击文字
    private static readonly List<ScoreText> allTexts = new List<ScoreText>();

    private Text comboText;

    /// <summary>
    /// 关卡开始: preloads the prefab and hides combo texts left from the previous board
    /// </summary>
    public static void Init()
    {
        ResourceManager.CreateAndSetTheUi(null, PrefabName);
        allTexts.RemoveAll(item => item == null);
        for (int i = 0; i < allTexts.Count; i++)
        {
            allTexts[i].ShowCombo(string.Empty);
        }
    }

    void Awake()
    {
        if (!allTexts.Contains(this))
        {
            allTexts.Add(this);
        }
    }

    void OnDestroy()
    {
        allTexts.Remove(this);
    }

    public void ShowCombo(string combo)
    {
        if (comboText == null)
        {
            comboText = GetComponentInChildren<Text>();
        }
        if (string.IsNullOrEmpty(combo))
        {
            if (comboText != null)
            {
                comboText.text = string.Empty;
            }
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        if (comboText != null)
        {
            comboText.text = combo;
        }
        transform.DOKill();
        transform.localScale = Vector3.one * 1.3f;
        transform.DOScale(Vector3.one, 0.2f);
    }
}
