/*
 * Runs a per-level tutorial on the game board. Start reads the level and, for normal levels with
 * IsOpenLeader set, calls Init. Init decides whether this level's tutorial may play and fills two
 * parallel step lists: the text ids in showTexts and the highlighted cells in showMIs. Each public
 * Lead call shows the step at curIndex and then increments it. Showing a step sets the
 * screen-blocking button, the arrow or finger hint, and black masks over every active board cell
 * not in that step's list. Skip hides everything, notifies MainControl and records the level in
 * PlayerPrefs so the tutorial is not replayed. IsCanExchange and IsLeaderBuy read curIndex after
 * Lead has advanced it, so they see the step currently on screen as curIndex - 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

/*
 * 新手引导
 */



public class LeaderPlayer : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to whichever LeaderPlayer woke last.
	/// </summary>
	public static LeaderPlayer instance;

	// 是否开启引导
	public bool IsOpenLeader=true;
	// 是否正在播放引导
	public bool isLeading = false;
	// 引导的相关界面
	public GameObject leaderObj;
	// 引导屏蔽按钮
	public GameObject screenBtn;
	// 提示框
	public GameObject PromptObj;
	// 提示文字
	public Text explianText;
	// 手指图
	public GameObject finger;
	// 指向箭头图
	public GameObject arrow;
	/// <summary>
	/// Parent of the prompt box. SetPosition always moves it to local (0, -450, 0), and level 9
	/// step 4 hides it.
	/// </summary>
	public GameObject promptG;
	// 跳过按钮
	public GameObject skipBtn;
	// 点击屏幕继续提示文字
	public Text clickPromptText;
	// 当前的引导序列
	private int curIndex = 0;
	// 关卡等级
	private int lvl;
	// 引导提示文字
	private List<string> showTexts = new List<string>();
	// 引导屏蔽图
	private List<List<MapIndex>> showMIs=new List<List<MapIndex>>();
	// 有引导的关卡等级序列
	private List<int> leaderLvlL = new List<int>
	{
		1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 16, 21, 22, 26, 31, 45, 46, 48, 63, 76, 84, 95
	};
	// 仅遮罩列表
	List<GameObject> blackList = new List<GameObject>();


	void Awake()
	{
		instance = this;
	}

	IEnumerator Start () {
		// The level is read before the 0.1 s wait, and the normal-level check happens after it.
		lvl =(int)GameManager.Instance.CurLVL_V2.x;
		yield return new WaitForSeconds(0.1f);
		// 不是普通关，不播
		if (!GameManager.Instance.IsNormalLvl) 
		{
            yield break;
		}
        if (IsOpenLeader)
        {
			Init();
        }
	}

	#region 初始化
	// 加载工作
	void Init()
	{
		// Checks run in order; any failure returns before isLeading is set, so the tutorial stays
		// inactive for this level.
		if (leaderLvlL.Contains(lvl))
		{
			// 本关播过了
			if (PlayerPrefs.HasKey("leader" + lvl))
			{
				return;
			}
			// 低等级不播
			if (lvl <= CommonTools.GetTheHighLevelNow())
			{
				return;
			}
			// 第九关必须是解锁技能之后
			if(lvl==9&&GameManager.Instance.roleInfo.lvl<2)// 未解锁
			{
				return;
			}
			// Init prepares the steps but does not show the first one; that happens on the first
			// Lead call.
			AddTexts();
			isLeading = true;
			// 特殊关卡特殊处理
			if (lvl == 9)
			{ // 9关给钱
				// Level 9 needs at least role level 2 to get here, and its energy is set to 290
				// before the tutorial starts.
				GameManager.Instance.taskInfo.skillInfo.SetEnergyValue(290);
			}

			if (lvl == 6)
			{
				// Passes the difference between 1 and the current limitNum, e.g. -19 when limitNum
				// is 20.
				GameManager.Instance.taskInfo.ChangeLimitNum(1- GameManager.Instance.taskInfo.limitNum);
			}
		}
	}

	void AddTexts()
	{
		// Each case replaces showTexts but appends to showMIs, so this must run once per level; a
		// second call would shift the cell lists against the texts.
		switch (lvl)
		{
			case 1:
                {
					showTexts = new List<string> 
					{
						"301","302","303","304","305"
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						new MapIndex(2,3),new MapIndex(2,2),new MapIndex(1,3),new MapIndex(3,3)
					};

					List<MapIndex> l4 = new List<MapIndex>
					{
						new MapIndex(5,4),new MapIndex(6,4),new MapIndex(5,2),new MapIndex(5,3)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());
					// Steps 2 and 3 carry cell lists; SetScreenBtnState leaves the screen
					// unblocked at exactly those steps, so the player acts on the board there.
					showMIs.Add(l2);
					showMIs.Add(l4);
					showMIs.Add(new List<MapIndex>());
					
					break;
                }
			case 2:
                {
					showTexts = new List<string>
					{
						"311","312","313","314"
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						new MapIndex(3,4),new MapIndex(3,3),new MapIndex(2,3),new MapIndex(4,3),new MapIndex(5,3)
					};

					List<MapIndex> l3 = new List<MapIndex>
					{
						new MapIndex(3,4),new MapIndex(3,3),new MapIndex(4,4),new MapIndex(5,4)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l2);
					showMIs.Add(l3);
					showMIs.Add(new List<MapIndex>());
					break;
				}
			case 3:
				{
					showTexts = new List<string>
					{
						"316","317","318"
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						new MapIndex(4,6),new MapIndex(4,5),new MapIndex(3,5),new MapIndex(5,5),new MapIndex(4,4),new MapIndex(4,3)
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						 new MapIndex(4,3),new MapIndex(5,3),new MapIndex(6,3),new MapIndex(7,3)
					};

					showMIs.Add(l1);
					showMIs.Add(l2);
					showMIs.Add(new List<MapIndex>());
					break;
				}
			case 4:
                {
					showTexts = new List<string>
					{
						"334","335","336"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						new MapIndex(4,4),new MapIndex(4,3)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l0);
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 5:
                {
					showTexts = new List<string>
					{
						"327","328","329","330","331"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						new MapIndex(2,7),new MapIndex(2,6),new MapIndex(0,6),new MapIndex(1,6),new MapIndex(3,6),new MapIndex(4,6)
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						new MapIndex(2,6),new MapIndex(2,5)
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						new MapIndex(4,4),new MapIndex(4,3),new MapIndex(4,5),new MapIndex(4,6),
						new MapIndex(3,4),new MapIndex(5,4),new MapIndex(6,4)
					};

					List<MapIndex> l3 = new List<MapIndex>
					{
						new MapIndex(4,4),new MapIndex(4,3)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l0);
					showMIs.Add(l1);
					showMIs.Add(l2);
					showMIs.Add(l3);
					break;
                }
			case 6:
                {
					showTexts = new List<string>
					{
						"338","339"
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());

					// Levels 6, 7 and 9 hide the skip button, so these tutorials can only end by
					// running out of steps or through the checks in Lead.
					skipBtn.SetActive(false);
					break;
                }
			case 7:
                {
					showTexts = new List<string>
					{
						"321","322","323"
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						new MapIndex(2,5),new MapIndex(4,3),new MapIndex(6,5)
					};

					List<MapIndex> l3 = new List<MapIndex>
					{
						new MapIndex(4,5),new MapIndex(4,4),new MapIndex(3,4),new MapIndex(5,4),new MapIndex(4,3)
					};

					List<MapIndex> l4 = new List<MapIndex>
					{
						new MapIndex(4,4),new MapIndex(4,3),new MapIndex(3,3),new MapIndex(5,3)
					};

					showMIs.Add(l2);
					showMIs.Add(l3);
					showMIs.Add(l4);

					skipBtn.SetActive(false);
					break;
                }
			case 8:
                {
					showTexts = new List<string>
					{
						"341"
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						new MapIndex(0,0),new MapIndex(1,0),new MapIndex(2,0),new MapIndex(3,0),new MapIndex(4,0),new MapIndex(5,0),new MapIndex(6,0),
						new MapIndex(0,2),new MapIndex(1,2),new MapIndex(2,2),new MapIndex(3,2),new MapIndex(4,2),new MapIndex(5,2),new MapIndex(6,2)
					};

					// Level 8 has a single step whose list holds two full rows, y = 0 and y = 2,
					// for x = 0 to 6.
					showMIs.Add(l1);

					break;
                }
			case 9:
                {
					showTexts = new List<string>
					{
						"343","344","345","346","347","348","349"
					};

					List<MapIndex> l2 = new List<MapIndex>
					{
						new MapIndex(4,3),new MapIndex(4,2),new MapIndex(3,3),new MapIndex(5,3)
					};

					// 工具栏
					List<MapIndex> l3 = new List<MapIndex>
					{
						new MapIndex(4,4)
					};


					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l2);
					// The same list is used for steps 2 and 3.
					showMIs.Add(l3);
					showMIs.Add(l3);
					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());
					skipBtn.SetActive(false);
					break;
                }
			case 10://大箭头
                {
					showTexts = new List<string>
					{
						"351","353"
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());

					break;
                }
			case 15:
                {
					showTexts = new List<string>
					{
						"356"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						new MapIndex(1,2),new MapIndex(7,2)
					};

					showMIs.Add(l0);

					break;
                }
			case 11:
                {
					showTexts = new List<string>
					{
						"405", "406", "407"
					};
					List<MapIndex> l1 = new List<MapIndex>
					{
						new MapIndex(3, 6), new MapIndex(3, 5), new MapIndex(2, 5), new MapIndex(4, 5)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l1);
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 13:
                {
					showTexts = new List<string>
					{
						"409", "410", "411"
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						new MapIndex(1, 7), new MapIndex(5, 7)
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l1);
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 16:
                {
					showTexts = new List<string>
					{
						 "413", "414"
					};

					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());

					break;
                }
			case 21:
                {
					showTexts = new List<string>
					{
						 "416", "417"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						new MapIndex(2, 2), new MapIndex(3, 1), new MapIndex(3, 2), new MapIndex(3, 3),
						new MapIndex(4, 0), new MapIndex(4, 1), new MapIndex(4, 2), new MapIndex(4, 3),
						new MapIndex(5, 1), new MapIndex(5, 2), new MapIndex(5, 3), new MapIndex(6, 2)
					};

					showMIs.Add(l0);
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 22:
                {
					showTexts = new List<string>
					{
						 "419", "420"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						 new MapIndex(1, 1), new MapIndex(4, 1), new MapIndex(4, 4), new MapIndex(4, 6),
						 new MapIndex(7, 1)
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						 new MapIndex(4, 5), new MapIndex(5, 5), new MapIndex(4, 6), new MapIndex(4, 7)
					};

					showMIs.Add(l0);
					showMIs.Add(l1);

					break;
                }
			case 26:
                {
					showTexts = new List<string>
					{
						 "422"
					};

					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 31:
                {
					showTexts = new List<string>
					{
						 "424","425"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						 new MapIndex(1, 3), new MapIndex(4, 0), new MapIndex(4, 3), new MapIndex(4, 6),
						 new MapIndex(7, 3)
					};

					showMIs.Add(l0);
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 45:
                {
					showTexts = new List<string>
					{
						 "427"
					};

					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 46:
                {
					showTexts = new List<string>
					{
						 "429","430"
					};
				
					showMIs.Add(new List<MapIndex>());
					showMIs.Add(new List<MapIndex>());
					break;
                }
			case 48:
                {
					showTexts = new List<string>
					{
						 "432","433"
					};

					List<MapIndex> l1 = new List<MapIndex>
					{
						 new MapIndex(3, 5), new MapIndex(3, 6), new MapIndex(4, 5), new MapIndex(4, 6),
						 new MapIndex(5, 5), new MapIndex(5, 6)
					};
				
					showMIs.Add(new List<MapIndex>());
					showMIs.Add(l1);
					break;
                }
			case 63:
                {
					showTexts = new List<string>
					{
						 "435"
					};

					List<MapIndex> l0 = new List<MapIndex>
					{
						 new MapIndex(2, 8), new MapIndex(8, 0)
					};

					showMIs.Add(l0);
					break;
                }
			case 84:
                {
					showTexts = new List<string>
					{
						 "437"
					};

					showMIs.Add(new List<MapIndex>());

					break;
                }
			case 95:
                {
					showTexts = new List<string>
					{
						 "439"
					};

					showMIs.Add(new List<MapIndex>());

					break;
                }
		}
	}
    #endregion

    #region 播放
    // 播放下一条
    public void Lead(bool isJudgeLeader=true)
	{
		// At level 6, step 1 holds until limitNum reaches 0; Lead returns without advancing.
		// Passing isJudgeLeader = false bypasses this wait.
		if (lvl == 6 && curIndex == 1 && GameManager.Instance.taskInfo.limitNum != 0 && isJudgeLeader)
		{
			return;
		}
		// At level 9, if MainControl reports no skill tutorial when step 2 comes up, the remaining
		// steps are dropped and the tutorial ends.
		if (lvl == 9 && curIndex == 2 && !MainControl.Instance.IsSkillPLeader())
    {
        Skip();
        return;
    }
		// 超出播放完毕则结束
		if (curIndex >= showTexts.Count||curIndex>=showMIs.Count)
		{
			// Skip runs first, so the tutorial is already closed and recorded before level 6 opens
			// its guide panel, whose confirm callback invokes OnEndGame.
			Skip();
			// 引导能量消耗过小时需要弹出引导提示面板
			if (lvl == 6 && GameManager.Instance.taskInfo.limitNum == 0)
			{
				SoundControl.Instance.SetLVLMusicState(true);
				CommonTools.ShowTheGuideUI(CommonTools.GetAllGuideTakjInfos(3), () =>
				{
					GameManager.Instance.taskInfo.OnEndGame.Invoke(GameManager.Instance.taskInfo);
				}, () => { });
			}
			return;
		}
		// 开始播放
		promptG.SetActive(true);
		arrow.SetActive(false);
		leaderObj.SetActive(true);
		// Must come before OnClickLeader, which reads screenBtn.activeSelf to decide whether masks
		// are drawn.
		SetScreenBtnState();
		SetPosition();
		OnClickLeader(true);
		CommonTools.SetTheTextString(explianText,
			CSVDataInfo.Language(int.Parse(showTexts[curIndex])));

		SetPosition();
		PromptObj.SetActive(true);
		// Incremented last so SetScreenBtnState, OnClickLeader and SetArrowInfo all index the step
		// being displayed.
		curIndex++;
	}

	// 查询引导按钮是否被屏蔽
	public bool IsLeaderBuy()
	{
		// 只有第六关有
		if (!isLeading)
		{
			return false;
		}
        // True only while level 6 sits on step 1 and limitNum has reached 0, the same moment Lead
        // stops holding that step.
        if (lvl == 6 && curIndex == 1&&GameManager.Instance.taskInfo.limitNum==0)
        {
            return true;
        }
		return false;
	}

	// 设置屏蔽框是否可见
	void SetScreenBtnState()
	{
		// Per-level table of steps that block the board. Blocked steps only wait for a screen tap;
		// unblocked steps let the player act on the highlighted cells. Example: level 1 blocks
		// steps 0, 1 and 4 and leaves steps 2 and 3 open.
		bool screenBtnState = false;
		// 第一关
		if (lvl == 1)
		{
			if (curIndex <= 1 || curIndex >= 4)
			{
				screenBtnState = true;
			}
		}
        // 第二关
        else if (lvl == 2)
        {
			if (curIndex==0||curIndex==3)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 3)
		{
			if (curIndex == 2)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 4)
		{
			if (curIndex == 0 || curIndex == 2)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 5)
		{
			if (curIndex == 0)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 6)
		{
			if (curIndex == 0 || curIndex == 1)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 7)
		{
			if (curIndex == 0)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 8)
		{
			if (curIndex == 0)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 9)
		{
			if (curIndex == 0 || curIndex == 2||curIndex>=5)
			{
				screenBtnState = true;
			}
		}
		else if (lvl == 10)
		{
			screenBtnState = true;
		}
		else if (lvl == 15)
		{
			screenBtnState = true;
		}
		else if(lvl == 11)
        {
			// Level 11 blocks every step except 1, the only step with a cell list.
			if (curIndex != 1)
				screenBtnState = true;
		}
		else if (lvl == 13 || lvl == 16 || lvl ==21 || lvl == 26 || lvl == 31
			|| lvl == 45 || lvl == 46 || lvl == 48 || lvl == 63 || lvl == 84 || lvl == 95)
		{
			screenBtnState = true;
		}
		else if (lvl == 22)
		{
			if (curIndex == 0)
            {
				screenBtnState = true;
			}
		}
		// The tap-to-continue hint follows the blocker: it is moved to local (177, 134, 0) and
		// shown only when the blocker is active.
		screenBtn.SetActive(screenBtnState);
		// 修改下点击屏幕来继续，如果空格可以点击屏幕来开始游戏
		if (screenBtnState)
        {
			clickPromptText.transform.localPosition = new Vector3(177, 134, 0);
			clickPromptText.enabled = true;
        }
        else
        {
			clickPromptText.enabled = false;
        }
	}

	#region 相关跳过逻辑
	// 引导玩完毕后
	public void SetMiss()
	{
		// Hides every tutorial visual and kills their tweens, but leaves curIndex and isLeading
		// unchanged, so it serves both between steps and at the end.
		leaderObj.SetActive(false);
		screenBtn.SetActive(false);
		OnClickLeader(false);
		finger.SetActive(false);
		finger.transform.DOKill();

		arrow.SetActive(false);
		arrow.transform.DOKill();
		// FingerForLeaderManager is null-checked here, unlike the calls in SetArrowInfo.
		if(FingerForLeaderManager.Instance!=null)
        {
			FingerForLeaderManager.Instance.SetState(false);
        }
	}

	// 跳过全部引导
	public void Skip()
	{
		// Stores lvl under "leader" + lvl; Init only checks that the key exists.
		SetMiss();
		isLeading = false;
		// 回调
		MainControl.Instance.LeaderCallBack();
		// 播完则存储
		PlayerPrefs.SetInt("leader" + lvl, lvl);
	}

	// 调整提示框位置
	void SetPosition()
	{
		promptG.transform.localPosition = new Vector3(0, -450, 0);
	}

	// 在棋盘上添加黑色轮廓
	public void OnClickLeader(bool isOnSelect)
	{
		// With false, every pooled mask is hidden and nothing else changes.
		if (!isOnSelect)
		{
			// 取消所有显示
			for(int i=0;i<blackList.Count; i++)
			{
				blackList[i].SetActive(false);
			}
			return;
		}

		// The hint is set before the early returns below, so the finger and arrow appear even on
		// steps that draw no masks.
		SetArrowInfo();
		// Level 9 step 4 shows only the finger and draws no masks.
		if (lvl == 9 && curIndex == 4)
		{
			return;
		}
		// 屏蔽框开启时，仅以下情况仍需添加遮罩
		if (screenBtn.activeSelf &&lvl!=8)
		{
			bool isNeedMask = (lvl == 7 && curIndex == 0)
				|| (lvl == 9 && curIndex == 2)
				|| lvl == 15
				|| (lvl == 13 && curIndex == 1)
				|| (lvl == 21 && curIndex == 0)
				|| (lvl == 22 && curIndex == 0)
				|| lvl == 26 || lvl == 84
				|| (lvl == 31 && curIndex == 0)
				|| (lvl == 48 && curIndex == 1)
				|| lvl == 63;
			if (!isNeedMask)
			{
				return;
			}
		}
		// Counts masks used this call; pool entries beyond count keep their last state until
		// hidden.
		int count = 0;
		int M = MainControl.Instance.M;
		int N = MainControl.Instance.N;
		for (int i = 0; i < M; i++)
		{
			for (int j = 0; j < N; j++)
			{
				// 在展示列表中无需显示
				bool isIn = showMIs[curIndex].Any(it => { return it.x == i && it.y == j; });
				if (isIn)
				{
					continue;
				}
				// Inactive cells are never masked.
				if (MainControl.Instance.mapInfo[i, j].isActive)
				{
					// Level 26 leaves cells whose fudge is level 2 unmasked; level 84 leaves cells
					// holding a warp element unmasked.
					if (lvl == 26)
					{
						if (MainControl.Instance.mapInfo[i, j].fudge != null &&
							MainControl.Instance.mapInfo[i, j].fudge.level == 2)
						{
							continue;
						}
					}
					else if (lvl == 84)
					{
						if (MainControl.Instance.mapInfo[i, j].ele != null &&
							MainControl.Instance.mapInfo[i, j].ele.eleInfo.eleType == EleType.warp)
						{
							continue;
						}
					}
					count++;
					if (blackList.Count < count)
					{
						blackList.Add(ResourceManager.Instance.GetSmallBg("black"));
					}
					blackList[count - 1].SetActive(true);
					// Placed at the cell's position moved 3 units along negative z.
					blackList[count - 1].transform.position = MainControl.Instance.mapInfo[i, j].pos + Vector3.back * 3;
				}

			}
		}
	}

    #endregion

    #region 箭头以及位置信息
    // 设置一些位置信息
    void SetArrowInfo()
	{
		// The finger hint is shown only for steps with cells, and only outside the level and step
		// combinations excluded by the nested checks.
		int count = showMIs[curIndex].Count;
		if (count != 0)
		{
			if (!(lvl == 7 && curIndex == 0))
			{
				if (!(lvl == 8))
				{
					if (!(lvl == 9 && curIndex == 2))
					{
						if (!(lvl == 15 || lvl == 13 || lvl == 21))
						{
							if (!(lvl == 22 && curIndex == 0))
							{
								if (!(lvl == 31||lvl==48||lvl==63))
								{
									// GetVecPos needs at least one cell in the step, which the
									// count check above guarantees.
									Vector3 curPos = GetVecPos(1);
									Vector3 targetPos = GetVecPos(2);

									CommonTools.ShowTheFingerForLeader(curPos, 0);
                                        FingerForLeaderManager.Instance.SetState(true);
									
									// Animation 0 for one cell; with two or more, 2 when both
									// cells have the same world x, otherwise 1.
									if (count == 1)
									{
										FingerForLeaderManager.Instance.PlayAnimtion(0);
									}
									else
									{
										if (curPos.x == targetPos.x)
										{
											FingerForLeaderManager.Instance.PlayAnimtion(2);
										}
										else
										{
											FingerForLeaderManager.Instance.PlayAnimtion(1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// Stays at zero unless a branch below sets it. Each branch puts the arrow under a UI
		// anchor or at a fixed point, with a target 0.1 units lower.
		Vector3 arrowTargetPos = Vector3.zero;
		// 第一关
		if (lvl == 1)
		{
			if (curIndex == 4)
			{
				arrow.transform.position = GameUiManager.Instance.TaskPos - new Vector3(0, 0.7f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		else if (lvl == 2)
		{
			if (curIndex == 0)
			{
				arrow.transform.position = GameUiManager.Instance.TaskPos - new Vector3(0, 0.7f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
            else if(curIndex==3)
            {
				arrow.transform.position = GameUiManager.Instance.StarPos- new Vector3(0, 0.5f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		else if (lvl == 3)
		{
			if (curIndex == 2)
			{
				arrow.transform.position = SettlementInfo.instance.limitNum.transform.position - new Vector3(0, 0.5f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		else if (lvl == 5)
		{
			if (curIndex == 0)
			{
				arrow.transform.position = GameUiManager.Instance.TaskPos - new Vector3(0, 0.7f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		else if (lvl == 6)
		{
			arrow.transform.position = SettlementInfo.instance.limitNum.transform.position - new Vector3(0, 0.5f, 0);
			arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
			arrow.SetActive(true);
		}
		else if (lvl == 9)
		{
			if (curIndex == 4)
			{
				// Level 9 step 4 hides the prompt and places the finger object at local (0, 160,
				// 0), then uses its world position for the finger hint.
				promptG.SetActive(false);
				finger.transform.DOKill();
				finger.transform.localPosition = new Vector3(0, 160f, 0);
				
					CommonTools.ShowTheFingerForLeader(finger.transform.position, 0);
					FingerForLeaderManager.Instance.SetState(true);
					FingerForLeaderManager.Instance.PlayAnimtion(0);
			}
		}
		else if (lvl == 10)
		{
			// Level 10 shows the arrow on every step, but only steps 0 and 1 set its position;
			// that is all the steps this level has.
			arrow.SetActive(true);
			if (curIndex == 0)
			{
				arrow.transform.position = new Vector3(-0.3f, -0.5f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
			}
			else if (curIndex == 1)
			{
				arrow.transform.position = new Vector3(0.2f, 0.5f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
			}
		}
		// 11,13号关卡
		else if(lvl==11|| lvl == 13)
        {
            if (curIndex == 0)
            {
				arrow.transform.position = GameUiManager.Instance.TaskPos - new Vector3(0, 0.7f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		// 16号关卡
		else if (lvl == 16)
		{
			if (curIndex == 0)
			{
				arrow.transform.position = GameUiManager.Instance.StarPos - new Vector3(0, 0.5f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}
		// 46号关卡
		else if (lvl == 46)
		{
			if (curIndex == 0)
			{
				arrow.transform.position = GameUiManager.Instance.TaskPos - new Vector3(0, 0.7f, 0);
				arrowTargetPos = arrow.transform.position - new Vector3(0, 0.1f, 0);
				arrow.SetActive(true);
			}
		}

		if (arrow.activeSelf)
		{
			// Loops forever between the two points, each way taking 0.6 s, until SetMiss kills the
			// tween.
			arrow.transform.DOMove(arrowTargetPos, 0.6f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InCubic);
		}
	}

	// 点击屏幕到下一步
	public void OnClickScreenToNext()
	{
		// Masks and hints are cleared first so Lead redraws the next step from a clean state.
		SetMiss();
		Lead();
	}

    #endregion

    #region 装备交换的引导
    /// <summary>
    /// Decides whether a swap of two board cells is allowed during the tutorial.
    /// </summary>
    public bool IsCanExchange(SelfInfo sia, SelfInfo sib)
	{
		// Level 6 step 1 allows any swap, checked before the null test, while limitNum is not 0.
		if (lvl == 6 && curIndex == 1 && GameManager.Instance.taskInfo.limitNum != 0)
		{
			return true;
		}
		if (sia == null || sib == null)
		{
			return false;
		}
		// Lead has already advanced curIndex, so the step on screen is curIndex - 1, clamped to 0
		// before the first step. Example: after level 1 shows step 2, curIndex is 3 and index is
		// 2.
		int index = curIndex;
		index--;
		if (index < 0)
		{
			index = 0;
		}
		if (showMIs[index].Count < 2)
		{
			return false;
		}
		// Only the first two cells of the step count, in either order. For level 1 step 2,
		// swapping (2,3) with (2,2) is allowed; (2,3) with (1,3) is not.
		if (sia.x == showMIs[index][0].x && sia.y == showMIs[index][0].y &&
			sib.x == showMIs[index][1].x && sib.y == showMIs[index][1].y)
		{
			return true;
		}
		if (sia.x == showMIs[index][1].x && sia.y == showMIs[index][1].y &&
			sib.x == showMIs[index][0].x && sib.y == showMIs[index][0].y)
		{
			return true;
		}
		return false;
	}
    #endregion

    /// <summary>
    /// Index 1 gives the world position of the step's first cell. Index 2 gives the second cell's
    /// position, or the first cell's moved down 1 unit when there is only one cell. The step must
    /// have at least one cell.
    /// </summary>
    Vector3 GetVecPos(int index)
	{
		Vector3 resPos = MainControl.Instance.mapInfo[showMIs[curIndex][0].x, showMIs[curIndex][0].y].pos;
		if (index == 2)
		{
			if (showMIs[curIndex].Count >= 2)
			{
				resPos = MainControl.Instance.mapInfo[showMIs[curIndex][1].x, showMIs[curIndex][1].y].pos;
			}
            else
            {
				resPos = resPos + new Vector3(0, -1, 0);
			}
		}

		return resPos;
	}

	#endregion
}
