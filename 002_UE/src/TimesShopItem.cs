// TimesShopItem.cs
//
// Synopsis: 限时商店道具


using UnityEngine;
using UnityEngine.UI;

public class TimesShopItem : MonoBehaviour
{
    public Image ICon;
    public Image Num;
    void Start()
    {

    }

    /// <summary>
    /// numname must parse as an integer and is shown by SetNumImage as a digit sprite; iconname
    /// names a hero sprite.
    /// </summary>
    public void Init(string iconname, string numname)
    {
        TimeShopManager.SetNumImage(int.Parse(numname), Num);
        ICon.sprite = ResourceManager.SpriteOfHero(iconname);
    }
}
