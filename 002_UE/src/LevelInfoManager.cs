/*
 * Drives one level button on the map. Init shows the main number, and for names like "3_1" also
 * the branch number, fills stars from the saved level score, and picks the open or locked
 * background. It also handles a box icon from the level's LvlInfo row. The open or locked state is
 * kept in levelOpenNow and also sets the parent's scale. Star sprites are captured on the first
 * refresh so later refreshes can reset them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
public class LevelInfoManager : MonoBehaviour {

    [SerializeField]
    public TextMesh LevelText;
    [SerializeField]
    public List<SpriteRenderer> _starSpriteRenderers;
    [SerializeField]
    public TextInImages _leveTextInImages;
    [SerializeField]
    public TextInImages branchLevelTextInImages;
    [SerializeField]
    public SpriteRenderer _levelButtonBack;
    [SerializeField]
    public GameObject branchGameObject;

    [SerializeField]
    public UnityEngine.UI.Image _boxImage;
    [SerializeField]
    public GameObject _boxBackGameObject;


    public bool levelOpenNow = false;//控制该关卡是否可以打开
    public BoxInformation _boxInfor;
    public SelfLvlInfo _parentSelfLvlInfo;
    /// <summary>
    /// Captured from the renderers on the first RefreshStars call, indexed the same way as
    /// _starSpriteRenderers.
    /// </summary>
    private Sprite[] _initialStarSprites;


    public void Init(string  level, SelfLvlInfo selfLvlInfo)
    {
        //设置对应物体的图片
        _parentSelfLvlInfo = selfLvlInfo;
        //进行关卡名称的显示
        //0的时候显示主线
		_leveTextInImages.ShowText (level.Split ('_') [0]);

        // A name without '_' is a main level; for example, "12_2" shows 12 and branch 2, while
        // "12" shows 12 only.
        branchGameObject.SetActive(level.Contains('_'));

        if (level.Contains('_'))
        {
            branchLevelTextInImages.ShowText(level.Split('_')[1]);
        }


        //进行星星的显示
        //获取当前的关卡的分数
        var star = CommonTools.GetTheInfoOfLevel(level);
        // Stars are reset to their initial sprites before filling, so a reused button shows only this level's stars.
        RefreshStars(star);

        //进行对应开锁按钮的显示
        ChanggeTheBackState(level);

        //key  level 数值  1 或 没值
        var lvlInfo = CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == level);
        // Levels without a LvlInfo row stop here, and the box visibility from earlier use of the
        // button is left as it was.
        if (lvlInfo == null) return;
        _boxInfor = new BoxInformation(lvlInfo);
        _boxImage.transform.localScale = Vector3.one * 0.009f;
        _boxImage.transform.localPosition = new Vector3(0f, 0.26f, 0f);


        //判断是否为没有领取的宝箱类型，如果都有领取的则直接隐藏
        if (_boxInfor.IsBoxDrop)
        {
            _boxImage.gameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
            _boxBackGameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
            // A claimed drop box is hidden and ends the method.
            if (_boxInfor.IsBoxDropHadGotten) return;
            CommonTools.SetTheSpriteOfImage(_boxImage, CommonTools.GetImageForBox(_boxInfor.BoxDrops[0]));
            // An unclaimed drop box on a level without a star box returns here with its icon
            // showing.
            if (!_boxInfor.IsBoxStar) return;
        }
        if (_boxInfor.IsBoxStar)
        {
            _boxImage.gameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
            _boxBackGameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
            if (_boxInfor.IsBoxStarHadGotten) return;
            CommonTools.SetTheSpriteOfImage(_boxImage, CommonTools.GetImageForBox(_boxInfor.BoxStars[0]));
        }
        _boxImage.gameObject.SetActive(false);
    }

    public void ShowTheBoxCollection()
    {
        if (_parentSelfLvlInfo == null || !_parentSelfLvlInfo.transform.parent.gameObject.activeSelf) return;
    }
    /// <summary>
    /// 刷新关卡上面的星级评价
    /// </summary>
    /// <param name="starNum"></param>
    public void RefreshStars(long starNum)
    {
        // The capture happens once, so the first call must come while the renderers still show
        // their original sprites.
        if (_initialStarSprites == null) _initialStarSprites = _starSpriteRenderers.Select(r => r.sprite).ToArray();
        for (var i = 0; i < _starSpriteRenderers.Count; i++) _starSpriteRenderers[i].sprite = _initialStarSprites[i];
        // starNum must not exceed the renderer count; for example, 2 stars with 3 renderers fills
        // indexes 0 and 1.
        for (var i = 0; i < starNum; i++)
        {
            var image = _starSpriteRenderers[i];
            image.sprite = ResourceManager.SpriteOfHero("StarFull");
        }
    }



    /// <summary>
    /// 改变背景显示状态
    /// </summary>
    public void ChanggeTheBackState(string level)
    {
        // Level "1" is always open.
        if (level== "1")
        {
            SetTheNormalLevelButtonBack();
            return;
        }
        //1获取当前的关卡的划分
        //如果是平主线开的话正常显示
        var levelXy = CommonTools.GetTheLevel(level);

        //首先确定前置的状态
        //确定是支线还是主线
        if (levelXy.y <= 0)
        {
            //上一关没有开打，且自己没有开启过
            if (CommonTools.GetTheInfoOfLevel(levelXy.x.ToString()) == 0 && CommonTools.GetTheInfoOfLevel((levelXy.x + 1).ToString()) == 0 && CommonTools.GetTheInfoOfLevel((levelXy.x - 1).ToString()) == 0)
            {
                // A main level stays locked only when it, the next main level and the previous one
                // all score 0; for example, level 5 opens once level 4 has any score.
                SetTheLockLevelButton();
            }
            else
            {
                SetTheNormalLevelButtonBack();
            }
        }
        else if (levelXy.y == 1 && CommonTools.GetTheInfoOfLevel(levelXy.x.ToString()) > 0)
        {
            //下一关开打，且自己没有开启过

            if (CommonTools.GetTheInfoOfLevel(levelXy.x.ToString()) == 0 && CommonTools.GetTheInfoOfLevel(levelXy.x + "_" + levelXy.y) == 0 && CommonTools.GetTheInfoOfLevel((levelXy.x + 1).ToString()) == 0)
            {
                SetTheLockLevelButton();
            }
            else
            {
                SetTheNormalLevelButtonBack();
            }
        }
        else
        {
            //上一个支线由没有通关则上一关不可选
            if (CommonTools.GetTheInfoOfLevel(levelXy.x + "_" + (levelXy.y - 1)) == 0)
            {
                // Other branches lock until branch y-1 has a score; for example, "7_3" needs
                // "7_2".
                SetTheLockLevelButton();
            }
            else
            {
                SetTheNormalLevelButtonBack();
            }
        }
    }
    public void SetTheNormalLevelButtonBack()
    {
        CommonTools.SetTheSpriteOfImage(_levelButtonBack, ResourceManager.SpriteOfHero(CommonTools.NormalLevelBackName));
        levelOpenNow = true;
        // The parent transform's scale shows whether the button is open or locked.
        transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
    }

    public void SetTheLockLevelButton()
    {
        CommonTools.SetTheSpriteOfImage(_levelButtonBack, ResourceManager.SpriteOfHero(CommonTools.LockLevelBackName));
        levelOpenNow = false;
        transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
    }

   
}
