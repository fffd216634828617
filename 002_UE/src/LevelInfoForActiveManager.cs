/*
 * Shows one activity level button: its number, lit stars, a chest icon and an open or locked
 * background. Init, called by the owning LevelSetManager, does all of this in one pass. The label
 * comes from the last '_' segment of the level key, and the stars from the saved value for that
 * key. The background comes from the saved values of neighbouring levels, and the chest from the
 * level's CSV row. The open/locked result is kept in levelOpenNow, which LevelSetManager reads on
 * each press.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

#endregion

public class LevelInfoForActiveManager : MonoBehaviour
{
		#region public members

		/// <summary>
		/// True after SetTheNormalLevelButtonBack and false after SetTheLockLevelButton;
		/// ChanggeTheBackState picks one during Init.
		/// </summary>
		public bool levelOpenNow;

		#endregion

		#region Serialized

		[SerializeField] private List<Image> _starSpriteRenderers;

		[SerializeField] private TextInImages _leveTextInImages;
		[SerializeField] private TextInImages branchLevelTextInImages;
		[SerializeField] private Image _levelButtonBack;

		[SerializeField] private GameObject branchGameObject;

		[SerializeField] private Image _boxImage;
		[SerializeField] private GameObject _boxBackGameObject;

		#endregion
		

		private BoxInformation _boxInfor;
		private LevelSetManager _parentSelfLvlInfo;
		/// <summary>
		/// Filled on the first RefreshStars call with each star image's starting sprite, so later
		/// calls can restore unlit stars.
		/// </summary>
		private Sprite[] _emptyStarSprites;

		#region Life is here

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="level"></param>
		/// <param name="selfLvlInfo"></param>
		public void Init(string level,LevelSetManager selfLvlInfo)
		{
			_parentSelfLvlInfo = selfLvlInfo;
			// A key such as "2_5" shows "5"; a key with no '_' is shown whole.
			string[] stateString = level.Split('_');
			_leveTextInImages.ShowText(stateString[stateString.Length - 1]);
			
			Debug.Log("_____________" + stateString[stateString.Length - 1]);

			branchGameObject.SetActive(false);

			// The saved value for this key is used as the number of lit stars, so 0 leaves every
			// star at its starting sprite.
			int getStarNum = CommonTools.GetTheInfoOfLevel(level);
			
			RefreshStars(getStarNum);

			ChanggeTheBackState(level);

			var lvlInfo = CSVDataInfo.LvlInfo.FirstOrDefault(item => item.x == level);
			// Without a CSV row, the chest image and its backing keep the state the prefab gave
			// them.
			if (lvlInfo == null) return;

			_boxInfor = new BoxInformation(lvlInfo);

			_boxImage.transform.localScale = Vector3.one * 0.009f;
			_boxImage.transform.localPosition = new Vector3(0,0.26f,0);

			if (_boxInfor.IsBoxDrop)
			{
				_boxImage.gameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
				_boxBackGameObject.SetActive(!_boxInfor.IsBoxDropHadGotten);
				if (_boxInfor.IsBoxDropHadGotten) return;
				// Only the first BoxDrops entry picks the icon; an untaken drop chest with no star
				// chest ends here with the image shown.
				_boxImage.SetTheSpriteOfImage(CommonTools.GetImageForBox(_boxInfor.BoxDrops[0]));
				if (!_boxInfor.IsBoxStar) return;
			}

			if (_boxInfor.IsBoxStar)
			{
				_boxImage.gameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
				_boxBackGameObject.SetActive(!_boxInfor.IsBoxStarHadGotten);
				if (_boxInfor.IsBoxStarHadGotten) return;
				_boxImage.SetTheSpriteOfImage(CommonTools.GetImageForBox(_boxInfor.BoxStars[0]));
			}

			// Reached when no chest applies or a star chest was set, so the chest image is hidden; the chest
			// backing is left as it was.
			_boxImage.gameObject.SetActive(false);
		}

		private void ShowTheBoxCollection()
		{
			if (_parentSelfLvlInfo != null)
				if (_parentSelfLvlInfo.transform.parent.gameObject.activeSelf)
				{
				}
		}
	
		#region about Star

		/// <summary>
		/// 设置星级
		/// </summary>
		/// <param name="starNum"></param>
		private void RefreshStars(long starNum)
		{
			// Stars beyond the count go back to the sprite each image had when first shown.
			if (_emptyStarSprites == null)
				_emptyStarSprites = _starSpriteRenderers.Select(item => item.sprite).ToArray();
			// Example: starNum 2 with three images lights images 0 and 1 and returns image 2 to
			// its cached sprite; a starNum at or above the count lights all of them.
			for (int i = 0; i < _starSpriteRenderers.Count; i++)
			{
				var image = _starSpriteRenderers[i];
				image.sprite = i < starNum ? ResourceManager.SpriteOfHero("StarFull") : _emptyStarSprites[i];
			}
		}

		#endregion

		#region about back of bottom button

		private void ChanggeTheBackState(string level)
		{
			var stateString = level.Split('_');
			var lastLevel = stateString[stateString.Length - 1];

			// A key whose last segment is "1" always gets the open background.
			if (lastLevel == "1")
			{
				SetTheNormalLevelButtonBack();
				return;
			}

			var levelVector3 = CommonTools.GetTheLevel(level);

			// Here the button is locked only when the saved values for x, x + 1 and x - 1 are all
			// 0; any nonzero one opens it.
			if (levelVector3.y <= 0)
			{
				if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "") == 0)
				{
					if (CommonTools.GetTheInfoOfLevel(levelVector3.x + 1 + "") == 0)
					{
						if (CommonTools.GetTheInfoOfLevel(levelVector3.x - 1 + "") == 0)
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
						SetTheNormalLevelButtonBack();
					}
				}
				else
				{
					SetTheNormalLevelButtonBack();
				}
			}
			else if (levelVector3.y == 1 && CommonTools.GetTheInfoOfLevel(levelVector3.x + "") > 0)
			{
				if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "") == 0 &&
				    CommonTools.GetTheInfoOfLevel(levelVector3.x + "_" + levelVector3.y) == 0)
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
				// Reached for y of 2 or more, and for y of 1 when x's value is 0; for a vector of
				// (3, 4), key "3_3" must be nonzero to open.
				if (CommonTools.GetTheInfoOfLevel(levelVector3.x + "_" + (levelVector3.y - 1)) == 0)
				{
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
			_levelButtonBack.SetTheSpriteOfImage(ResourceManager.SpriteOfHero(CommonTools.NormalLevelBackName));
			levelOpenNow = true;
			// The parent transform, not this one, takes the open or locked size.
			transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
		}

		public void SetTheLockLevelButton()
		{
			_levelButtonBack.SetTheSpriteOfImage(ResourceManager.SpriteOfHero(CommonTools.LockLevelBackName));
			levelOpenNow = false;
			transform.parent.localScale = levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
		}

		#endregion

		#endregion

}
