/*
 * Fills one row of a map ranking list from a NetMapRankingItem, showing the player's name and
 * score, the character portrait and a rank badge. Places 1 to 3 get a two-part medal built from
 * ranking1 and ranking2, with sprites named per place. Every other place gets a crown in ranking1
 * plus the rank spelled in digit sprites. Each branch sets the active state of all five rank
 * images, so a row can be refilled with a different rank without leftovers from the last fill. No
 * item is kept after FillItemUI returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapRankingItemManager : MonoBehaviour
{
    public Image Icon;

    public Image ranking1;

    public Image ranking2;

    /// <summary>
    /// Shows the single digit for ranks 4 to 9.
    /// </summary>
    public Image ranking11;

    /// <summary>
    /// Shows the units digit for ranks 10 and above.
    /// </summary>
    public Image rangking12;

    /// <summary>
    /// Shows the tens digit for ranks 10 and above, paired with rangking12.
    /// </summary>
    public Image rangking13;

    public Text name;

    public Text score;

    /// <summary>
    /// Takes the display rank as id, already decided by the caller; nothing here compares scores.
    /// </summary>
    public void FillItemUI(NetMapRankingItem item, int id)
    {
        CommonTools.SetTheTextString(name, item.roleName, false);
        CommonTools.SetTheTextString(score, item.score, false);
        SetIcon(item.icon);
        // Ids 1, 2 and 3 each load a matching pair of medal sprites and hide all three digit
        // images.
        switch (id)
        {
            case 1:
                ranking1.sprite = ResourceManager.SpriteOfHero("ranking1_00");
                ranking2.sprite = ResourceManager.SpriteOfHero("ranking1_01");
                ranking1.gameObject.SetActive(true);
                ranking2.gameObject.SetActive(true);
                ranking11.gameObject.SetActive(false);
                rangking12.gameObject.SetActive(false);
                rangking13.gameObject.SetActive(false);
                break;
            case 2:
                ranking1.sprite = ResourceManager.SpriteOfHero("ranking2_00");
                ranking2.sprite = ResourceManager.SpriteOfHero("ranking2_01");
                ranking1.gameObject.SetActive(true);
                ranking2.gameObject.SetActive(true);
                ranking11.gameObject.SetActive(false);
                rangking12.gameObject.SetActive(false);
                rangking13.gameObject.SetActive(false);
                break;
            case 3:
                ranking1.sprite = ResourceManager.SpriteOfHero("ranking3_00");
                ranking2.sprite = ResourceManager.SpriteOfHero("ranking3_01");
                ranking1.gameObject.SetActive(true);
                ranking2.gameObject.SetActive(true);
                ranking11.gameObject.SetActive(false);
                rangking12.gameObject.SetActive(false);
                rangking13.gameObject.SetActive(false);
                break;
            // For ranks past 3, ranking1 is reused for the crown, while ranking2, the second medal
            // half, is hidden.
            default:
                ranking1.sprite = ResourceManager.SpriteOfHero("ranking_crown");
                ranking1.gameObject.SetActive(true);
                ranking2.gameObject.SetActive(false);
                // For id 15, units 5 goes to rangking12 and tens 1 goes to rangking13. From 100
                // upward tens is 10 or more, which SetNumImage ignores, so rangking13 keeps its
                // previous sprite.
                if (id > 9)
                {
                    int units = id % 10;
                    int tens = id / 10;
                    SetNumImage(units, rangking12);
                    SetNumImage(tens, rangking13);
                    ranking11.gameObject.SetActive(false);
                    rangking12.gameObject.SetActive(true);
                    rangking13.gameObject.SetActive(true);
                }
                else
                {
                    // Ids 4 to 9 land here, along with 0 and negative ids; SetNumImage draws 0 but
                    // ignores negatives.
                    SetNumImage(id, ranking11);
                    ranking11.gameObject.SetActive(true);
                    rangking12.gameObject.SetActive(false);
                    rangking13.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same digit mapping as the overall list, but with the btn_stage_num00 to
    /// btn_stage_num09 sprites. Values outside 0 to 9 leave the sprite unchanged.
    /// </summary>
    private void SetNumImage(int num, Image img)
    {
        switch (num)
        {
            case 0:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num00");
                break;
            case 1:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num01");
                break;
            case 2:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num02");
                break;
            case 3:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num03");
                break;
            case 4:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num04");
                break;
            case 5:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num05");
                break;
            case 6:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num06");
                break;
            case 7:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num07");
                break;
            case 8:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num08");
                break;
            case 9:
                img.sprite = ResourceManager.SpriteOfHero("btn_stage_num09");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Indices 0 to 14 select icon_chara00 to icon_chara14, and anything else falls back to
    /// icon_chara00.
    /// </summary>
    private void SetIcon(int num)
    {
        switch (num)
        {
            case 0:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara00");//龙
                break;
            case 1:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara01");//土狼
                break;
            case 2:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara02");//骨面猴
                break;
            case 3:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara03");//树人
                break;
            case 4:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara04");//龟
                break;
            case 5:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara05");//鼯鼠
                break;
            case 6:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara06");//赤鼻狒
                break;
            case 7:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara07");//鹅
                break;
            case 8:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara08");//绿毛野人
                break;
            case 9:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara09");//狮子
                break;
            case 10:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara10");//艾儿
                break;
            case 11:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara11");//雷扎
                break;
            case 12:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara12");//洛娜
                break;
            case 13:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara13");//乌鸦
                break;
            case 14:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara14");//赛斯
                break;
            default:
                Icon.sprite = ResourceManager.SpriteOfHero("icon_chara00");//龙
                break;
        }
    }
}
