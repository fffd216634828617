/*
 * Fills one row of the overall ranking list from a NetAllRankingItem. FillItemUI stores the item,
 * then sets the rank badge, the category label and value, the character portrait and the player
 * name. Places 1 to 3 get a single medal sprite, and every other place is spelled out in one or
 * two digit sprites. Each branch switches every rank image on or off itself, so a row can be
 * refilled with a different rank without leftovers. The type argument picks which of the item's
 * fields is shown as the value, and SetType reads the stored item, so it must run after the field
 * is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllRankingItemManager : MonoBehaviour
{
    public Image RankingId;

    public Image RankingId1;

    public Image RankingId2;

    public Image RankingId3;

    public Image Icon;

    public Image TypeIcon;

    public Text TypeName;

    public Text TypeNum;

    public Text PlayerName;

    /// <summary>
    /// Set by FillItemUI before the helpers run; SetType reads star, maxLineIndex or totalCup from
    /// it.
    /// </summary>
    private NetAllRankingItem item;

    public void FillItemUI(NetAllRankingItem item, int id, int type)
    {
        // This must come first because SetType below reads this.item, which on a first fill would
        // otherwise still be null.
        this.item = item;
        SetId(id);
        SetType(type);
        SetIcon(item.icon);
        CommonTools.SetTheTextString(PlayerName, item.roleName);
    }

    private void SetType(int type)
    {
        // A type other than 0, 1 or 2 matches no case, so TypeName, TypeNum and TypeIcon keep
        // whatever they showed from the previous fill.
        switch (type)
        {
            case 0://综合星数
                CommonTools.SetTheTextString(TypeName, CSVDataInfo.Language(294));
                CommonTools.SetTheTextString(TypeNum, item.star);
                TypeIcon.gameObject.SetActive(true);
                TypeIcon.sprite = ResourceManager.SpriteOfHero("icon_ranking_star");
                break;
            case 1://最高线索
                CommonTools.SetTheTextString(TypeName, CSVDataInfo.Language(295));
                CommonTools.SetTheTextString(TypeNum, item.maxLineIndex);
                // This category has no icon, so the image is hidden rather than left showing the
                // star or trophy sprite from an earlier fill.
                TypeIcon.gameObject.SetActive(false);
                break;
            case 2://总奖杯数
                CommonTools.SetTheTextString(TypeName, CSVDataInfo.Language(296));
                CommonTools.SetTheTextString(TypeNum, item.totalCup);
                TypeIcon.gameObject.SetActive(true);
                TypeIcon.sprite = ResourceManager.SpriteOfHero("icon_ranking_trophy");
                break;
        }
    }

    private void SetId(int id)
    {
        // Places 1 to 3 use the single RankingId medal image. Any other id is spelled with digit
        // images: one image for 4 to 9 and two for 10 and up.
        switch (id)
        {
            case 1:
                RankingId.sprite = ResourceManager.SpriteOfHero("ranking1_02");
                RankingId.gameObject.SetActive(true);
                RankingId1.gameObject.SetActive(false);
                RankingId2.gameObject.SetActive(false);
                RankingId3.gameObject.SetActive(false);
                break;
            case 2:
                RankingId.sprite = ResourceManager.SpriteOfHero("ranking2_02");
                RankingId.gameObject.SetActive(true);
                RankingId1.gameObject.SetActive(false);
                RankingId2.gameObject.SetActive(false);
                RankingId3.gameObject.SetActive(false);
                break;
            case 3:
                RankingId.sprite = ResourceManager.SpriteOfHero("ranking3_02");
                RankingId.gameObject.SetActive(true);
                RankingId1.gameObject.SetActive(false);
                RankingId2.gameObject.SetActive(false);
                RankingId3.gameObject.SetActive(false);
                break;
            default:
                // For two-digit ranks such as id 27, units is 7 and goes into RankingId2, and tens
                // is 2 and goes into RankingId3. From 100 upward tens is 10 or more, which
                // SetNumImage ignores, so RankingId3 keeps its earlier sprite.
                if (id > 9)
                {
                    int units = id % 10;
                    int tens = id / 10;
                    SetNumImage(units, RankingId2);
                    SetNumImage(tens, RankingId3);
                    RankingId1.gameObject.SetActive(false);
                    RankingId2.gameObject.SetActive(true);
                    RankingId3.gameObject.SetActive(true);
                }
                else
                {
                    // Ids 4 to 9 land here, as do 0, which is drawn as num0, and negative ids,
                    // which SetNumImage ignores.
                    SetNumImage(id, RankingId1);
                    RankingId1.gameObject.SetActive(true);
                    RankingId2.gameObject.SetActive(false);
                    RankingId3.gameObject.SetActive(false);
                }
                // The medal image is hidden for every id past 3, so a row that earlier showed a
                // top-three rank now shows only digits.
                RankingId.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Maps a single digit 0 to 9 to the sprite named "num" plus that digit. Any value outside 0 to
    /// 9 leaves the image's current sprite untouched.
    /// </summary>
    private void SetNumImage(int num, Image img)
    {
        switch (num)
        {
            case 0:
                img.sprite = ResourceManager.SpriteOfHero("num0");
                break;
            case 1:
                img.sprite = ResourceManager.SpriteOfHero("num1");
                break;
            case 2:
                img.sprite = ResourceManager.SpriteOfHero("num2");
                break;
            case 3:
                img.sprite = ResourceManager.SpriteOfHero("num3");
                break;
            case 4:
                img.sprite = ResourceManager.SpriteOfHero("num4");
                break;
            case 5:
                img.sprite = ResourceManager.SpriteOfHero("num5");
                break;
            case 6:
                img.sprite = ResourceManager.SpriteOfHero("num6");
                break;
            case 7:
                img.sprite = ResourceManager.SpriteOfHero("num7");
                break;
            case 8:
                img.sprite = ResourceManager.SpriteOfHero("num8");
                break;
            case 9:
                img.sprite = ResourceManager.SpriteOfHero("num9");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the portrait from the item's icon index. Indices 0 to 14 map to icon_chara00 through
    /// icon_chara14, and any other value falls back to icon_chara00.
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
