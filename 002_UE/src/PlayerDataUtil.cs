/// <summary>
/// Keeps the player's stored state (identity, energy counters, timestamps, pay records and commit
/// flags) in DataEncryption keys, and turns it into and out of the IoBuffer payloads exchanged with
/// the server. The upload builders read CommonTools and the CSV tables, join entries with '|' or
/// '#', prefix a StringDataVersion value and GZip-compress the text. DownLoadTheAccountData first
/// wipes local preferences through RemoveAllData. It then decompresses each section, reads a
/// leading "&lt;n&gt;" tag and hands the rest to the matching parser. A 16-bit commit mask records
/// pending sections: SetCommitDataType ORs bits into an in-memory copy under locker when isLogin is
/// set, or into the stored copy otherwise. Time helpers share a millisecond scale counted from
/// 1970-01-01 08:00, plus a stored client-server difference whose unset marker is "nul".
/// </summary>
public class PlayerDataUtil
{
	public PlayerDataUtil() {}
	
	public const int OneDayUsePowerNum = 5;

	public const int MaxUserPower = 30;

	public const int MaxFriendNum = 50;

	public const int UnlockMapDiamond = 60;

	public static bool isAuth = false;

	public static string packagename = string.Empty;

	public static bool isPay = true;

	/// <summary>
	/// Active-level and shop counters, kept as shared static state alongside the login flags below.
	/// </summary>
	public static short LevelActiveNum = 0;

	public static short ShopActiveNum = 0;

	/// <summary>
	/// Zero sends the device id in GetCommonDataForPlay; any other value sends the second part of
	/// the stored OpenId instead.
	/// </summary>
	public static short UserType = 0;

	/// <summary>
	/// Chooses where SetCommitDataType merges bits: the locked in-memory mask when true, the stored
	/// mask when false.
	/// </summary>
	public static bool isLogin = false;

	public static bool isDeubgLogin = false;

	public static System.Collections.Generic.Dictionary<string, NetMapRankingInfo> MapRankingDic = new System.Collections.Generic.Dictionary<string, NetMapRankingInfo>();

	public static int ShowToastType = 0;

	/// <summary>
	/// Pending upload bitmask held in memory; -1 means nothing is pending, and a real mask is built
	/// by ORing bits onto 0.
	/// </summary>
	public static short MemoryCommitDataType = -1;

	/// <summary>
	/// Guards the read-modify-write of MemoryCommitDataType and its persisted copy in
	/// SetCommitDataType.
	/// </summary>
	public static object locker = new object();

	/// <summary>
	/// Holds commit bits gathered in memory until TempToDataCommitType moves them into the real
	/// commit mask; -1 means empty.
	/// </summary>
	private static short TempCommitType = -1;

	/// <summary>
	/// Set back to false by TempToDataCommitType each time it flushes the temporary commit bits.
	/// </summary>
	public static bool GameTaskIsOver = false;

	public static bool GameLevelIsOver = false;

	public static bool GameItemIsOver = false;

	/// <summary>
	/// Maps the current packagename to a numeric platform id from 2 to 7; one listed name and any
	/// unlisted or empty name return 0.
	/// </summary>
	public static int GetPlatformId()
	{
		switch (packagename)
		{
		case "com.callator.msnmmx.qihoo":
			return 2;
		case "com.callator.msnmmx.youku":
			return 3;
		case "com.callator.msnmmx.uc":
			return 4;
		case "com.callator.msnmmx.mi":
			return 5;
		case "com.callator.msnmmx.leshi":
			return 6;
		case "com.callator.msnmmx.meitu":
			return 7;
		case "com.tencent.tmgp.msnmmxnew":
			return 0;
		default:
			return 0;
		}
	}

	/// <summary>
	/// DateTime.Now has 10,000 ticks per millisecond, so this is local time in milliseconds since
	/// year 1, not since 1970.
	/// </summary>
	public static long DateTimeNowToMillisecond()
	{
		return System.DateTime.Now.Ticks / 10000L;
	}

	/// <summary>
	/// Shifts local time by the stored difference; for example, local 1,000,000 and a stored "200"
	/// give 999,800. The "nul" marker leaves the value unshifted, and a non-numeric stored value
	/// makes long.Parse throw to the caller.
	/// </summary>
	public static long GetClientToServerTime()
	{
		long num = DateTimeNowToMillisecond();
		if (!GetTimeDifference().Equals("nul"))
		{
			num -= long.Parse(GetTimeDifference());
		}
		return num;
	}

	/// <summary>
	/// When PackageVersion is missing or still "1.0.0", it wipes every preference and writes
	/// "1.0.4", so the wipe happens once per install.
	/// </summary>
	public static void UpdateNewPackageRemoveData()
	{
		string packageVersion = UnityEngine.PlayerPrefs.GetString("PackageVersion", "1.0.0");
		if (packageVersion != null)
		{
			if (packageVersion == "1.0.0")
			{
				UnityEngine.Debug.Log("强制更新包，删除存档");
				UnityEngine.PlayerPrefs.DeleteAll();
				UnityEngine.PlayerPrefs.SetString("PackageVersion", "1.0.4");
			}
		}
	}

	/// <summary>
	/// Updates the local player's entry in a cached map ranking and re-sorts it; nothing happens
	/// when the map id has no cached ranking.
	/// </summary>
	public static void RefreshMapRankingList(string id)
	{
		MapRankingDic.TryGetValue(id, out var value);
		if (value != null)
		{
			// FindLast picks the last entry whose roleId matches the stored user id; its score is
			// then replaced with field 1 of the local level info.
			NetMapRankingItem netMapRankingItem = value.items.FindLast((NetMapRankingItem c) => c.roleId.Equals(GetUserId()));
			if (netMapRankingItem != null)
			{
				netMapRankingItem.score = CommonTools.GetTheInfoOfLevel(id, 1);
			}
			// Sorts with the default comparer of NetMapRankingItem, so the order follows however
			// that type compares itself.
			value.items.Sort();
		}
	}

	public static System.Collections.Generic.List<long> GetOutLineTimes()
	{
		return DataEncryption.GetDatasFromList<long>("OutLineTimes");
	}

	public static void SetOutLineTimes(System.Collections.Generic.List<long> list)
	{
		DataEncryption.SetDatasInList("OutLineTimes", list);
	}

	public static long GetSaveTomorrowZeroTime()
	{
		return DataEncryption.Get("TomorrowZeroTime", 0L);
	}

	public static void SetTomorrowZeroTime(long time)
	{
		DataEncryption.Set("TomorrowZeroTime", time);
	}

	public static long GetLastServerTime()
	{
		return DataEncryption.Get("LastServerTime", 0L);
	}

	public static void SetLastserverTime(long time)
	{
		DataEncryption.Set("LastServerTime", time);
	}

	/// <summary>
	/// Milliseconds between now and 1970-01-01 08:00 on the same local clock. For example, now =
	/// 1970-01-01 08:00:01.5 gives 15,000,000 ticks / 10,000 = 1,500.
	/// </summary>
	public static long GetNowTime()
	{
		return decimal.ToInt64(decimal.Divide(System.DateTime.Now.Ticks - new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks, 10000m));
	}

	/// <summary>
	/// Same conversion as GetNowTime() but for given ticks; decimal division truncates toward zero
	/// when converted to long.
	/// </summary>
	public static long GetNowTime(long time)
	{
		return decimal.ToInt64(decimal.Divide(time - new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks, 10000m));
	}

	/// <summary>
	/// Converts a millisecond stamp back to a DateTime, drops the time of day and adds one day. For
	/// example, serverTime 3,600,000 is 1970-01-01 09:00; midnight of the next day is 24 h after
	/// the 00:00 date, which is 16 h after the 08:00 base, so the result is 57,600,000.
	/// </summary>
	public static long GetTomorrowZeroTimeUtil(long serverTime)
	{
		long ticks = serverTime * 10000 + new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks;
		System.DateTime value = new System.DateTime(ticks);
		return GetNowTime(new System.DateTime(value.Year, value.Month, value.Day, 0, 0, 0).AddDays(1.0).Ticks);
	}

	/// <summary>
	/// Reverses the millisecond scale of GetNowTime into a date string with year, month and day;
	/// upTime 0 formats as 1970, 01, 01.
	/// </summary>
	public static string GetUserUploadDate(long upTime)
	{
		long ticks = upTime * 10000 + new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks;
		return new System.DateTime(ticks).ToString("yyyy年MM月dd日");
	}

	public static long GetGameQuitTime()
	{
		return DataEncryption.Get("GameQuitTime", 0L);
	}

	public static void SetGameQuitTime(long time)
	{
		DataEncryption.Set("GameQuitTime", time);
	}

	public static void SetTouristName(string name)
	{
		DataEncryption.Set("TouristName", name);
	}

	public static string GetTouristName()
	{
		return DataEncryption.Get("TouristName", string.Empty);
	}

	public static void SetUserName(string name)
	{
		DataEncryption.Set("UserName", name);
	}

	public static string GetUserName()
	{
		// Falls back to a fixed default display name when no name has been stored yet.
		return DataEncryption.Get("UserName", "美少女玩家");
	}

	public static void SetOpenId(string name)
	{
		DataEncryption.Set("OpenId", name);
	}

	public static string GetOpenId()
	{
		return DataEncryption.Get("OpenId", string.Empty);
	}

	/// <summary>
	/// -1 is the "no user yet" default; RefreshMapRankingList and the upload buffers send this
	/// value unchanged.
	/// </summary>
	public static long GetUserId()
	{
		return DataEncryption.Get("UserId", -1L);
	}

	public static void SetUserId(long id)
	{
		DataEncryption.Set("UserId", id);
	}

	public static long GetUserAccount()
	{
		return DataEncryption.Get("UserAccount", -1L);
	}

	public static void SetUserAccount(long id)
	{
		LogError("萌萌消账号为==" + id);
		DataEncryption.Set("UserAccount", id);
	}

	public static int GetTakePowerNum()
	{
		return DataEncryption.Get("TakePowerNum", 0);
	}

	public static void SetTakePowerNum(int num)
	{
		DataEncryption.Set("TakePowerNum", num);
	}

	public static int GetSharePackageNum()
	{
		return DataEncryption.Get("SharePackageNum", 0);
	}

	public static void SetSharePackageNum(int num)
	{
		DataEncryption.Set("SharePackageNum", num);
	}

	public static void SetGivePowerNum(int num)
	{
		DataEncryption.Set("GivePowerNum", num);
	}

	public static int GetGivePowerNum()
	{
		return DataEncryption.Get("GivePowerNum", 0);
	}

	/// <summary>
	/// Builds the task upload. It writes the AllCup int first, then one compressed string holding
	/// the mission and change records behind MissionDataVersion.
	/// </summary>
	public static IoBuffer GetMsiionData()
	{
		IoBuffer ioBuffer = new IoBuffer();
		System.Collections.Generic.List<MissionInfo> allMissionInfo = CommonTools.GetAllMissionInfo();
		NetAllMissionInfo netAllMissionInfo = new NetAllMissionInfo();
		// Counts are cast to short to match the num and changeNum fields, so a list longer than
		// 32,767 entries would wrap.
		netAllMissionInfo.num = (short)allMissionInfo.Count;
		netAllMissionInfo.MissionInfo = new NetMissionInfo[netAllMissionInfo.num];
		for (int i = 0; i < netAllMissionInfo.num; i++)
		{
			NetMissionInfo netMissionInfo = new NetMissionInfo();
			netMissionInfo.missionid = allMissionInfo[i].ID;
			netMissionInfo.index = CommonTools.GetMissionMsg(allMissionInfo[i].ID);
			// Only Type 0 missions carry a count value; other types send just their id and index
			// with IsWhole false.
			if (allMissionInfo[i].Type == 0)
			{
				netMissionInfo.IsWhole = true;
				netMissionInfo.count = CommonTools.GetMissionValue(allMissionInfo[i].ID);
			}
			else
			{
				netMissionInfo.IsWhole = false;
			}
			netAllMissionInfo.MissionInfo[i] = netMissionInfo;
		}
		System.Collections.Generic.List<ChangeThingInfo> allChangeInfo = CommonTools.GetAllChangeInfo();
		netAllMissionInfo.changeNum = (short)allChangeInfo.Count;
		netAllMissionInfo.ChangeInfo = new NetChangeInfo[netAllMissionInfo.changeNum];
		for (int j = 0; j < netAllMissionInfo.changeNum; j++)
		{
			NetChangeInfo netChangeInfo = new NetChangeInfo();
			netChangeInfo.Changeid = allChangeInfo[j].ID;
			// A change record's index holds the value returned by GetMissionLastTime for that id.
			netChangeInfo.index = CommonTools.GetMissionLastTime(allChangeInfo[j].ID);
			netAllMissionInfo.ChangeInfo[j] = netChangeInfo;
		}
		ioBuffer.PutInt(CommonTools.AllCup);
		string data = StringDataVersion.MissionDataVersion + netAllMissionInfo.ToString();
		LogError(data);
		data = GZipCompress.Compress(data);
		ioBuffer.PutString(data);
		return ioBuffer;
	}

	public static int GetTourstMaxLevel()
	{
		// Looks up the highest level recorded under the device id rather than under an account.
		return CommonTools.GetTheHighLevelNow(GetDeviceID());
	}

	/// <summary>
	/// Field order is user id (long), identity string, adjusted time (long), energy (short), new
	/// client key (int); the reader depends on this order.
	/// </summary>
	public static IoBuffer GetCommonDataForPlay()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutLong(GetUserId());
		if (UserType == 0)
		{
			ioBuffer.PutString(GetDeviceID());
		}
		else
		{
			// OpenId is stored as "accountType,devCode", so index 1 is the device code; with fewer
			// than two parts no identity string is written at all.
			string[] array = GetOpenId().Split(',');
			if (array.Length >= 2)
			{
				ioBuffer.PutString(array[1]);
			}
		}
		long num = DateTimeNowToMillisecond();
		// Unlike GetClientToServerTime, a "nul" or malformed difference is swallowed here, and the
		// unshifted local time is sent.
		try
		{
			long num2 = long.Parse(GetTimeDifference());
			num -= num2;
		}
		catch (System.Exception)
		{
		}
		ioBuffer.PutLong(num);
		ioBuffer.PutShort(CommonTools.Enegry);
		// Each call makes and stores a new key, so only the key from the most recent upload is
		// kept locally.
		ioBuffer.PutInt(CreateClientKey());
		return ioBuffer;
	}

	public static int CreateClientKey()
	{
		// Next(1, int.MaxValue) yields 1 to int.MaxValue - 1, never 0 or negative, so a real key
		// never equals GetClientKey's default of -2.
		System.Random random = new System.Random();
		int num = random.Next(1, int.MaxValue);
		SetClientKey(num);
		return num;
	}

	public static void SetClientKey(int key)
	{
		DataEncryption.Set("ClientKeyVersion", key);
	}

	public static int GetClientKey()
	{
		return DataEncryption.Get("ClientKeyVersion", -2);
	}

	/// <summary>
	/// Writes the display name, then the chosen role icon's RoleId and lvl as shorts.
	/// </summary>
	public static IoBuffer GetNormaleIoBufferForPlayerData()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutString(GetUserName());
		ioBuffer.PutShort(CommonTools.GetTheCurrentChosenRoleIcon().RoleId);
		ioBuffer.PutShort(CommonTools.GetTheCurrentChosenRoleIcon().lvl);
		return ioBuffer;
	}

	/// <summary>
	/// Builds the level upload: star total, highest level, lock marker and last map, followed by
	/// the main levels and then the activity levels, each block behind its own count.
	/// </summary>
	public static IoBuffer GetTheLevelInfosInCurrentMap()
	{
		// Keys containing "ac" are activity levels; all other keys go in the first block. The same
		// test splits them again further down.
		System.Collections.Generic.List<string> list = CommonTools.LevelKeysForThisGame.FindAll((string level) => !level.Contains("ac"));
		int num = list.Count;
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutShort((short)CommonTools.AllLevelStarsOrscoreOfAllHadGet());
		ioBuffer.PutShort(CommonTools.GetTheHighLevelNow());
		ioBuffer.PutShort(DataEncryption.Get("ButterflyForLevelLock_", -1));
		// When no last map is stored, the current level string of GameManager is sent instead.
		ioBuffer.PutString(DataEncryption.Get("MapLevelLastGame", GameManager.Instance.CurLevelStr));
		ioBuffer.PutShort(num);
		for (int i = 0; i < num; i++)
		{
			string text = list[i];
			LogError("关卡ID=" + text + ",分数=" + CommonTools.GetTheInfoOfLevel(text, 1) + ",星星=" + CommonTools.GetTheInfoOfLevel(text, 0) + "，锁定状态=" + CommonTools.GetTheInfoOfLevel(text, 2) + ",上传时间=" + GetNowTime());
			ioBuffer.PutString(text);
			// Per main level: key, score (int, field 1), stars (short, field 0), lock status (one
			// byte, field 2), upload time in ms.
			ioBuffer.PutInt(CommonTools.GetTheInfoOfLevel(text, 1));
			ioBuffer.PutShort(CommonTools.GetTheInfoOfLevel(text, 0));
			ioBuffer.Add((byte)CommonTools.GetTheInfoOfLevel(text, 2));
			ioBuffer.PutLong(GetNowTime());
		}
		System.Collections.Generic.List<string> list2 = CommonTools.LevelKeysForThisGame.FindAll((string level) => level.Contains("ac"));
		int num2 = list2.Count;
		ioBuffer.PutShort(num2);
		for (int j = 0; j < num2; j++)
		{
			string text2 = list2[j];
			// The level's z component is a 1-based index into ActivityMapInfor. For example, z = 3
			// with five entries picks entry 2's ConfigId; z of 0 or out of range falls back to the
			// current activity's configId.
			int z = (int)CommonTools.GetTheLevel(text2).z;
			string configid = (z > 0 && z - 1 < CSVDataInfo.ActivityMapInfor.Count) ? CSVDataInfo.ActivityMapInfor[z - 1].ConfigId : ActiveLevelTools.CurrentActiveInfo.configId;
			NetActiveInfo netActiveInfo = System.Linq.Enumerable.FirstOrDefault(ActiveLevelTools.ActiveInfo.actives, (NetActiveInfo c) => c.configId == configid);
			// Sends the id of the active event whose configId matches, or the current activity id
			// if none matches.
			long value = (netActiveInfo != null) ? netActiveInfo.id : ActiveLevelTools.CurrentActiveInfo.id;
			UnityEngine.Debug.Log("id :" + value + "------level:" + text2 + "______defen :" + CommonTools.GetTheInfoOfLevel(text2, 1) + "______xingxingshu :" + CommonTools.GetTheInfoOfLevel(text2, 0));
			// Activity records carry the activity id first and have no lock byte, unlike
			// main-level records.
			ioBuffer.PutLong(value);
			ioBuffer.PutString(text2);
			ioBuffer.PutInt(CommonTools.GetTheInfoOfLevel(text2, 1));
			ioBuffer.PutShort(CommonTools.GetTheInfoOfLevel(text2, 0));
			ioBuffer.PutLong(GetNowTime());
		}
		return ioBuffer;
	}

	/// <summary>
	/// Builds the hero upload as the current chosen role followed by every role already gotten,
	/// joined with '|', behind HeroDataVersion and compressed.
	/// </summary>
	public static IoBuffer GetTheHerosInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(CommonTools.GetTheCurrentChosenRoleInformation().ToString());
		// Reloads the gotten-role list from storage into the shared CommonTools field before it is
		// appended.
		CommonTools.datasForRoleFromList = DataEncryption.GetDatasFromList<string>("RoleHadGottenInfo_");
		list.AddRange(CommonTools.datasForRoleFromList);
		IoBuffer ioBuffer = new IoBuffer();
		string data = StringDataVersion.HeroDataVersion + StringBuilderTheData(list, '|');
		LogError(data);
		data = GZipCompress.Compress(data);
		ioBuffer.PutString(data);
		// The role cache in CommonTools is cleared after each upload.
		CommonTools._roleinfosDictionary.Clear();
		return ioBuffer;
	}

	/// <summary>
	/// Layout handled here: the first N entries, N being the count of role names, are gotten roles,
	/// and any later entries set the current role, so the last one wins. Fewer than N entries throw
	/// inside the loop; the catch logs it and keeps the roles set so far.
	/// </summary>
	private static void SetTheHeroStringToHeroData(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] dataFromString = GetDataFromString(stringData);
			int count = CSVDataInfo.roleNames.Count;
			if (dataFromString.Length <= 0)
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				RoleInfo information = new RoleInfo(dataFromString[i]);
				CommonTools.SetAllRoleInformationHadGotten(information);
			}
			if (dataFromString.Length <= count)
			{
				return;
			}
			for (int j = count; j < dataFromString.Length; j++)
			{
				RoleInfo information2 = new RoleInfo(dataFromString[j]);
				CommonTools.SetTheCurrentChosenRoleInformation(information2);
			}
		}
		catch (System.Exception ex)
		{
			LogError(ex + "--异常");
		}
	}

	/// <summary>
	/// Layout handled here: entry 0 is the current role and the rest are gotten roles, the same
	/// order GetTheHerosInfo writes them in. The current role is set last, after all gotten roles.
	/// </summary>
	private static void SetTheHeroStringToHeroData_DataTwo(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] dataFromString = GetDataFromString(stringData);
			int num = dataFromString.Length;
			if (num <= 0)
			{
				return;
			}
			for (int i = 1; i < num; i++)
			{
				RoleInfo information = new RoleInfo(dataFromString[i]);
				CommonTools.SetAllRoleInformationHadGotten(information);
			}
			RoleInfo information2 = new RoleInfo(dataFromString[0]);
			CommonTools.SetTheCurrentChosenRoleInformation(information2);
		}
		catch (System.Exception ex)
		{
			LogError(ex + "--异常");
		}
	}

	/// <summary>
	/// Collects "key,value" pairs from every item category, keeping only values above 0, and joins
	/// them with '#' behind ItemDataVersion.
	/// </summary>
	public static IoBuffer GetTheToolsInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		int count = CommonTools.ToolsNum.Count;
		for (int i = 0; i < count; i++)
		{
			int theToolsNumInformation = CommonTools.GetTheToolsNumInformation(i);
			if (theToolsNumInformation > 0)
			{
				list.Add(StringForItemData(CommonTools.GetkeyForTheTool(i), theToolsNumInformation));
			}
		}
		int count2 = CSVDataInfo.CollectionForOthersInformation.Count;
		for (int j = 0; j < count2; j++)
		{
			string collectionKeyForSetInfo = CSVDataInfo.CollectionForOthersInformation[j].CollectionKeyForSetInfo;
			int theCollectionNumber = CommonTools.GetTheCollectionNumber(collectionKeyForSetInfo);
			if (theCollectionNumber > 0)
			{
				list.Add(StringForItemData(collectionKeyForSetInfo, theCollectionNumber));
			}
		}
		System.Collections.Generic.List<CollecTextureInformation> list2 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(CSVDataInfo.CollecTextureInfo, (CollecTextureInformation item) => !string.IsNullOrEmpty(item.CollectionCompleteIcon)));
		foreach (CollecTextureInformation item2 in list2)
		{
			for (int i = 0; i < ShowTheCollectionTextureManager.PiecesOfTexture; i++)
			{
				string imageKeyForSingleComplete = CommonTools.GetImageKeyForSingleComplete(item2.CollectionCompleteIcon, i);
				int num = DataEncryption.Get(imageKeyForSingleComplete, 0);
				if (num > 0)
				{
					list.Add(StringForItemData(imageKeyForSingleComplete, num));
				}
			}
		}
		System.Collections.Generic.List<LvlInfo> list3 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(CSVDataInfo.LvlInfo, (LvlInfo item) => !string.IsNullOrEmpty(item.BoxStar) || !string.IsNullOrEmpty(item.BoxDrop)));
		foreach (LvlInfo boxinfo in list3)
		{
			BoxInformation boxInformation = new BoxInformation(boxinfo);
			string key = string.Empty;
			if (boxInformation.IsBoxDrop)
			{
				key = CommonTools.GetBoxKey(boxinfo.x + boxInformation.BoxDrop);
			}
			// When a box has both flags, the star key is assigned last and replaces the drop key.
			if (boxInformation.IsBoxStar)
			{
				key = CommonTools.GetBoxKey(boxinfo.x + boxInformation.BoxStar);
			}
			int num2 = DataEncryption.Get(key, 0);
			if (num2 > 0)
			{
				list.Add(StringForItemData(key, num2));
			}
			// Each box also has a second key, derived from the first, whose count is uploaded too.
			string keyForCollectionButNotShowTheGetAnimation = CommonTools.GetKeyForCollectionButNotShowTheGetAnimation(key);
			int num3 = DataEncryption.Get(keyForCollectionButNotShowTheGetAnimation, 0);
			if (num3 > 0)
			{
				list.Add(StringForItemData(keyForCollectionButNotShowTheGetAnimation, num3));
			}
		}
		int count3 = CSVDataInfo.GiftBoxAfterLevelInfor.Count;
		for (int i = 0; i < count3; i++)
		{
			string keyForGiftHadGotten = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadGotten;
			string keyForGiftHadOpened = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadOpened;
			int num4 = DataEncryption.Get(keyForGiftHadGotten, 0);
			if (num4 > 0)
			{
				list.Add(StringForItemData(keyForGiftHadGotten, num4));
			}
			int num5 = DataEncryption.Get(keyForGiftHadOpened, 0);
			if (num5 > 0)
			{
				list.Add(StringForItemData(keyForGiftHadOpened, num5));
			}
		}
		System.Collections.Generic.List<RoleNamesInfo> list4 = CSVDataInfo.roleNames;
		int count4 = list4.Count;
		for (int i = 0; i < count4; i++)
		{
			string keyForFirstGetRole = CommonTools.GetKeyForFirstGetRole(list4[i].name);
			int num6 = DataEncryption.Get(keyForFirstGetRole, 0);
			if (num6 > 0)
			{
				list.Add(StringForItemData(keyForFirstGetRole, num6));
			}
		}
		int num7 = DataEncryption.Get("KeyForRoleIconHadChosenForLastHero", 0);
		if (num7 > 0)
		{
			list.Add(StringForItemData("KeyForRoleIconHadChosenForLastHero", num7));
		}
		System.Collections.Generic.List<ActiveGiftAfterThrowTheSmallMap> activeGiftAfterThrow = CSVDataInfo.ActiveGiftAfterThrow;
		for (int i = 0; i < activeGiftAfterThrow.Count; i++)
		{
			string giftHadGetkey = activeGiftAfterThrow[i].GiftHadGetkey;
			int num8 = DataEncryption.Get(giftHadGetkey, 0);
			if (num8 > 0)
			{
				list.Add(StringForItemData(giftHadGetkey, num8));
			}
		}
		System.Collections.Generic.List<ActiveStarsLockForTheLevel> activeStarsLockForLevel = CSVDataInfo.ActiveStarsLockForLevel;
		for (int i = 0; i < activeStarsLockForLevel.Count; i++)
		{
			string text = activeStarsLockForLevel[i].KeyLockName;
			if (string.IsNullOrEmpty(text))
			{
				continue;
			}
			string keyForHadUnlockedTheStar = ActiveLevelTools.GetKeyForHadUnlockedTheStar(null, ActiveLevelTools.IsStringContSpace(text));
			string keyLockName = activeStarsLockForLevel[i].KeyLockName;
			int num9 = DataEncryption.Get(keyForHadUnlockedTheStar, 0);
			// A star-unlock record is sent only while its level still shows 0 stars in field 0.
			if (num9 > 0 && CommonTools.GetTheInfoOfLevel(keyLockName, 0) <= 0)
			{
				list.Add(StringForItemData(keyForHadUnlockedTheStar, num9));
			}
		}
		IoBuffer ioBuffer = new IoBuffer();
		string data = StringDataVersion.ItemDataVersion + StringBuilderTheData(list, '#');
		LogError(data);
		data = GZipCompress.Compress(data);
		ioBuffer.PutString(data);
		return ioBuffer;
	}

	/// <summary>
	/// Version 1 item format: values only, split by '|', and matched by position to a key list
	/// built in a fixed category order. Missing trailing values leave those keys untouched, and
	/// extra values are ignored. A bad number stops the loop in the catch, but values already
	/// written stay.
	/// </summary>
	private static void SetTheItemDataFromString(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			int count = CommonTools.ToolsNum.Count;
			for (int i = 0; i < count; i++)
			{
				list.Add(CommonTools.GetkeyForTheTool(i));
			}
			int count2 = CSVDataInfo.CollectionForOthersInformation.Count;
			for (int i = 0; i < count2; i++)
			{
				string collectionKeyForSetInfo = CSVDataInfo.CollectionForOthersInformation[i].CollectionKeyForSetInfo;
				list.Add(collectionKeyForSetInfo);
			}
			System.Collections.Generic.List<CollecTextureInformation> list2 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(CSVDataInfo.CollecTextureInfo, (CollecTextureInformation item) => !string.IsNullOrEmpty(item.CollectionCompleteIcon)));
			foreach (CollecTextureInformation item2 in list2)
			{
				for (int i = 0; i < ShowTheCollectionTextureManager.PiecesOfTexture; i++)
				{
					string imageKeyForSingleComplete = CommonTools.GetImageKeyForSingleComplete(item2.CollectionCompleteIcon, i);
					list.Add(imageKeyForSingleComplete);
				}
			}
			System.Collections.Generic.List<LvlInfo> list3 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(CSVDataInfo.LvlInfo, (LvlInfo item) => !string.IsNullOrEmpty(item.BoxStar) || !string.IsNullOrEmpty(item.BoxDrop)));
			foreach (LvlInfo boxinfo in list3)
			{
				BoxInformation boxInformation = new BoxInformation(boxinfo);
				string key = string.Empty;
				if (boxInformation.IsBoxDrop)
				{
					key = CommonTools.GetBoxKey(boxinfo.x + boxInformation.BoxDrop);
				}
				if (boxInformation.IsBoxStar)
				{
					key = CommonTools.GetBoxKey(boxinfo.x + boxInformation.BoxStar);
				}
				list.Add(key);
				list.Add(CommonTools.GetKeyForCollectionButNotShowTheGetAnimation(key));
			}
			int count3 = CSVDataInfo.GiftBoxAfterLevelInfor.Count;
			for (int i = 0; i < count3; i++)
			{
				string keyForGiftHadGotten = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadGotten;
				string keyForGiftHadOpened = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadOpened;
				list.Add(keyForGiftHadGotten);
				list.Add(keyForGiftHadOpened);
			}
			System.Collections.Generic.List<RoleNamesInfo> list4 = CSVDataInfo.roleNames;
			int count4 = list4.Count;
			for (int i = 0; i < count4; i++)
			{
				list.Add(CommonTools.GetKeyForFirstGetRole(list4[i].name));
			}
			// The positional list stops after this key, so the throw-gift and star-unlock
			// categories of GetTheToolsInfo are never filled by this format.
			list.Add("KeyForRoleIconHadChosenForLastHero");
			string[] dataFromString = GetDataFromString(stringData);
			for (int i = 0; i < list.Count; i++)
			{
				string key2 = list[i];
				if (i < dataFromString.Length)
				{
					DataEncryption.Set(key2, int.Parse(dataFromString[i]));
				}
			}
		}
		catch (System.Exception ex)
		{
			LogError(ex + "--异常");
		}
	}

	/// <summary>
	/// Version 1 extend format "tomorrowZero,takePower,givePower". A short or bad array throws
	/// after the earlier setters have already run, so partial writes remain.
	/// </summary>
	private static void SetTheExtendsDataFromString(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] array = stringData.Split(',');
			SetTomorrowZeroTime(long.Parse(array[0]));
			SetTakePowerNum(int.Parse(array[1]));
			SetGivePowerNum(int.Parse(array[2]));
		}
		catch (System.Exception)
		{
			UnityEngine.Debug.Log("保存发送体力限制时间失败");
		}
	}

	/// <summary>
	/// Version 2 adds the share-package count as the fourth comma field.
	/// </summary>
	private static void SetTheExtendsDataFromString2(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] array = stringData.Split(',');
			SetTomorrowZeroTime(long.Parse(array[0]));
			SetTakePowerNum(int.Parse(array[1]));
			SetGivePowerNum(int.Parse(array[2]));
			SetSharePackageNum(int.Parse(array[3]));
		}
		catch (System.Exception)
		{
			UnityEngine.Debug.Log("保存发送体力限制时间失败");
		}
	}

	/// <summary>
	/// Version 3 adds the first-addition flag as the fifth field, matching the field order
	/// getExtendsData1 writes.
	/// </summary>
	private static void SetTheExtendsDataFromString3(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] array = stringData.Split(',');
			SetTomorrowZeroTime(long.Parse(array[0]));
			SetTakePowerNum(int.Parse(array[1]));
			SetGivePowerNum(int.Parse(array[2]));
			SetSharePackageNum(int.Parse(array[3]));
			AdditionManager.IsFirstAddition = int.Parse(array[4]);
		}
		catch (System.Exception)
		{
			UnityEngine.Debug.Log("保存发送体力限制时间失败");
		}
	}

	/// <summary>
	/// Version 2 item format: '|'-separated "key,value" pairs. Entries without a comma are skipped,
	/// and a bad number ends the loop through the catch.
	/// </summary>
	private static void SetTheItemDataFromString_Two(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] dataFromString = GetDataFromString(stringData);
			foreach (string item in dataFromString)
			{
				string[] stringFromItemData = GetStringFromItemData(item);
				if (stringFromItemData.Length > 1)
				{
					DataEncryption.Set(stringFromItemData[0], int.Parse(stringFromItemData[1]));
				}
			}
		}
		catch (System.Exception ex)
		{
			LogError(ex + "--异常__第四段用户的物品数据存储本地—ItemData__版本号 ：  2");
		}
	}

	/// <summary>
	/// Version 3 item format: '#'-separated "key,value" pairs, matching GetTheToolsInfo. Parsing
	/// stops at the first entry without a comma; pairs before it are already stored.
	/// </summary>
	private static void SetTheItemDataFromString_Three(string stringData)
	{
		if (string.IsNullOrEmpty(stringData))
		{
			return;
		}
		try
		{
			string[] dataFromString = GetDataFromString(stringData, '#');
			for (int i = 0; i < dataFromString.Length; i++)
			{
				string text = dataFromString[i];
				string[] stringFromItemData = GetStringFromItemData(text);
				if (stringFromItemData.Length > 1)
				{
					DataEncryption.Set(stringFromItemData[0], int.Parse(stringFromItemData[1]));
					continue;
				}
				LogError(text + "--数据 异常__第四段用户的物品数据存储本地—ItemData__版本号 ：  3");
				break;
			}
		}
		catch (System.Exception ex)
		{
			LogError(ex + "--异常__第四段用户的物品数据存储本地—ItemData__版本号 ：  3");
		}
	}

	/// <summary>
	/// Jewel is cast to int before writing, and the current cup count follows it.
	/// </summary>
	public static IoBuffer GetTheJewel()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutInt((int)CommonTools.Jewel);
		ioBuffer.PutInt(CommonTools.Cup);
		return ioBuffer;
	}

	public static IoBuffer getExtendsData1()
	{
		IoBuffer ioBuffer = new IoBuffer();
		// Writes the five extend fields in the order SetTheExtendsDataFromString3 reads them back.
		string data = StringDataVersion.ExtendsData1 + GetSaveTomorrowZeroTime() + "," + GetTakePowerNum() + "," + GetGivePowerNum() + "," + GetSharePackageNum() + "," + AdditionManager.IsFirstAddition;
		LogError(data);
		data = GZipCompress.Compress(data);
		ioBuffer.PutString(data);
		return ioBuffer;
	}

	/// <summary>
	/// Writes only an empty string, so this extend slot is present but carries no data.
	/// </summary>
	public static IoBuffer getExtendsData2()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutString(string.Empty);
		return ioBuffer;
	}

	public static IoBuffer getExtendsData3()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutString(string.Empty);
		return ioBuffer;
	}

	public static IoBuffer getExtendsData4()
	{
		IoBuffer ioBuffer = new IoBuffer();
		ioBuffer.PutString(string.Empty);
		return ioBuffer;
	}

	/// <summary>
	/// Produces "key,value", the pair form that GetStringFromItemData splits apart.
	/// </summary>
	private static string StringForItemData(object mKey, object mValue)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(mKey).Append(",").Append(mValue);
		return stringBuilder.ToString();
	}

	private static string[] GetStringFromItemData(string items)
	{
		return items.Split(',');
	}

	/// <summary>
	/// Joins with the separator between entries only, with no trailing separator; an empty list
	/// gives "".
	/// </summary>
	private static string StringBuilderTheData(System.Collections.Generic.List<string> str, char ch)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < str.Count; i++)
		{
			string value = str[i];
			stringBuilder.Append(value);
			if (i != str.Count - 1)
			{
				stringBuilder.Append(ch);
			}
		}
		return stringBuilder.ToString();
	}

	private static string[] GetDataFromString(string str, char ch)
	{
		return str.Split(ch);
	}

	/// <summary>
	/// The default separator is '|', used by the older hero and item formats.
	/// </summary>
	private static string[] GetDataFromString(string str)
	{
		return str.Split(System.Convert.ToChar("|"));
	}

	/// <summary>
	/// A leading '&lt;' marks a "&lt;n&gt;"-tagged payload; anything else is parsed as the untagged
	/// version 1 form.
	/// </summary>
	private static bool IsSetVersionData(string data)
	{
		if (data.StartsWith("<"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Grants offline energy only when no local energy timestamp exists and power is below the cap.
	/// </summary>
	public static void CompensationEnergy(NetAccountLogin login)
	{
		if (!string.IsNullOrEmpty(GetKeyTimeStamp(string.Empty)) || login.role.power >= CommonTools.MaxEnegryNumber)
		{
			return;
		}
		long num = login.currentServerTime - login.role.clientTime;
		if (num < 1800000)
		{
			return;
		}
		// One point per full 30 minutes (1,800,000 ms). For example, 95 minutes is 5,700,000 ms,
		// giving 3 points, so power 25 with a cap of 30 becomes 28. A total that would reach the
		// cap is clamped to it.
		long num2 = num / 1800000;
		if (login.role.power + num2 >= CommonTools.MaxEnegryNumber)
		{
			login.role.power = CommonTools.MaxEnegryNumber;
		}
		else
		{
			login.role.power += (short)num2;
		}
	}

	/// <summary>
	/// Wipes local data, then keeps only the identity and the server's data version, without
	/// restoring any game data.
	/// </summary>
	public static void ServerRemoveClientData(NetAccountLogin data)
	{
		RemoveAllData();
		if (data.accountType != ConnectServer.USER_TYPE_TOURST)
		{
			SetOpenId(data.accountType + "," + data.devCode);
		}
		SetUserId(data.role.roleId);
		SetUserAccount(data.role.userAccount);
		UnityEngine.Debug.Log("服务器版本号为==" + data.role.dataVersion);
		SetDataVersion(data.role.dataVersion);
	}

	public static void DownLoadTheAccountData(NetAccountLogin data)
	{
		if (data == null)
		{
			return;
		}
		// The wipe must run before any Set call below, or DeleteAll would erase the freshly
		// downloaded values.
		RemoveAllData();
		if (data.accountType != ConnectServer.USER_TYPE_TOURST)
		{
			SetOpenId(data.accountType + "," + data.devCode);
		}
		if (data.role != null)
		{
			NetRoleInfo role = data.role;
			SetUserId(role.roleId);
			SetUserAccount(role.userAccount);
			SetUserName(role.roleName);
			SetDataVersion(data.role.dataVersion);
			// Same offline energy rule as CompensationEnergy, applied to the downloaded role
			// before it is stored.
			if (string.IsNullOrEmpty(GetKeyTimeStamp(string.Empty)) && data.role.power < CommonTools.MaxEnegryNumber)
			{
				long num = data.currentServerTime - data.role.clientTime;
				UnityEngine.Debug.Log("计算登出账号体力回复      服务器当前时间=" + data.currentServerTime + "     最后上传数据时间=" + data.role.clientTime);
				if (num >= 1800000)
				{
					long num2 = num / 1800000;
					if (data.role.power + num2 >= CommonTools.MaxEnegryNumber)
					{
						UnityEngine.Debug.Log("账号离线回复全部体力");
						data.role.power = CommonTools.MaxEnegryNumber;
					}
					else
					{
						UnityEngine.Debug.Log("账号离线回复体力===" + num2);
						data.role.power += (short)num2;
					}
				}
			}
			DataEncryption.Set<int>("EnegryInformationKey_", role.power);
			CommonTools.CurEnergy = role.power;
			DataEncryption.Set<int>("JewelInformationKey_", role.diamond);
			if (!string.IsNullOrEmpty(role.heroData))
			{
				string stringData;
				// Sections may arrive uncompressed; a failed Decompress falls back to the raw
				// string.
				try
				{
					stringData = GZipCompress.Decompress(role.heroData);
				}
				catch (System.Exception)
				{
					stringData = role.heroData;
				}
				if (IsSetVersionData(stringData))
				{
					// The tag runs from the first '<' to the first '>'. For example, "<2>abc"
					// splits into the tag "<2>" and the body "abc". Unknown tags match no case and
					// the section is dropped.
					int num3 = stringData.IndexOf('<');
					int num4 = stringData.IndexOf('>');
					string text = stringData.Substring(num3, num4 - num3 + 1);
					string stringData2 = stringData.Substring(num4 + 1);
					switch (text)
					{
					case "<1>":
						SetTheHeroStringToHeroData(stringData2);
						break;
					case "<2>":
						SetTheHeroStringToHeroData_DataTwo(stringData2);
						break;
					}
				}
				else
				{
					SetTheHeroStringToHeroData(stringData);
				}
			}
			if (!string.IsNullOrEmpty(role.itemData))
			{
				string stringData;
				try
				{
					stringData = GZipCompress.Decompress(role.itemData);
				}
				catch (System.Exception)
				{
					stringData = role.itemData;
				}
				if (IsSetVersionData(stringData))
				{
					int num5 = stringData.IndexOf('<');
					int num6 = stringData.IndexOf('>');
					string text2 = stringData.Substring(num5, num6 - num5 + 1);
					string stringData3 = stringData.Substring(num6 + 1);
					switch (text2)
					{
					case "<1>":
						SetTheItemDataFromString(stringData3);
						break;
					case "<2>":
						SetTheItemDataFromString_Two(stringData3);
						break;
					case "<3>":
						SetTheItemDataFromString_Three(stringData3);
						break;
					}
				}
				else
				{
					SetTheItemDataFromString(stringData);
				}
			}
			if (!string.IsNullOrEmpty(role.taskData))
			{
				string stringData;
				try
				{
					stringData = GZipCompress.Decompress(role.taskData);
				}
				catch (System.Exception)
				{
					stringData = role.taskData;
				}
				UnityEngine.Debug.Log(stringData + "              任务段");
				NetAllMissionInfo netAllMissionInfo = new NetAllMissionInfo();
				if (IsSetVersionData(stringData))
				{
					int num7 = stringData.IndexOf('<');
					int num8 = stringData.IndexOf('>');
					string text3 = stringData.Substring(num7, num8 - num7 + 1);
					string stringData4 = stringData.Substring(num8 + 1);
					switch (text3)
					{
					case "<1>":
						netAllMissionInfo.FromToString(stringData4);
						break;
					}
				}
				else
				{
					netAllMissionInfo.FromToString(stringData);
				}
			}
			if (!string.IsNullOrEmpty(role.extendData1))
			{
				string stringData;
				try
				{
					stringData = GZipCompress.Decompress(role.extendData1);
				}
				catch (System.Exception)
				{
					stringData = role.extendData1;
				}
				if (IsSetVersionData(stringData))
				{
					int num9 = stringData.IndexOf('<');
					int num10 = stringData.IndexOf('>');
					string text4 = stringData.Substring(num9, num10 - num9 + 1);
					string stringData5 = stringData.Substring(num10 + 1);
					switch (text4)
					{
					case "<1>":
						SetTheExtendsDataFromString(stringData5);
						break;
					case "<2>":
						SetTheExtendsDataFromString2(stringData5);
						break;
					case "<3>":
						SetTheExtendsDataFromString3(stringData5);
						break;
					}
				}
				else
				{
					SetTheExtendsDataFromString(stringData);
				}
			}
			// The level after the highest main-line index is stored as the prepared level; index
			// 11 stores "12".
			int nextLevel = data.role.maxMainLineIndex + 1;
			if (!string.IsNullOrEmpty(nextLevel.ToString()))
			{
				CommonTools.SetThePrepareLastLevel(nextLevel.ToString());
			}
			DataEncryption.Set("ButterflyForLevelLock_", role.sceneMark);
			if (!string.IsNullOrEmpty(role.lastMap))
			{
				CommonTools.SetTheLastLevel(role.lastMap);
			}
			short mapSize = role.mapSize;
			System.Collections.Generic.List<NetMapInfo> maps = role.maps;
			// Loops mapSize times, so mapSize must not exceed the number of entries in maps.
			// Entries with an empty mapId are skipped.
			for (int i = 0; i < mapSize; i++)
			{
				string mapId = maps[i].mapId;
				int score = maps[i].score;
				short star = maps[i].star;
				sbyte lockStatus = maps[i].lockStatus;
				if (!string.IsNullOrEmpty(mapId))
				{
					CommonTools.AddLevelInfoToList(mapId, star, score, lockStatus);
				}
			}
			// When the icon should follow the last hero, the current chosen role info is reused;
			// otherwise an icon is built from role.icon, which also indexes roleNames.
			CommonTools.SetTheCurrentChosenRoleIcon(CommonTools.IsTheIconUseTheLastHero ? CommonTools.GetTheCurrentChosenRoleInformation() : new RoleInfo
			{
				RoleId = role.icon,
				roleName = CSVDataInfo.roleNames[role.icon].name,
				lvl = role.level
			});
			DataEncryption.Set<int>("CupInformationKey_", role.currentCup);
			DataEncryption.Set<int>("CupAllHadGetInformationKey_", role.totalCup);
		}
	}

	/// <summary>
	/// Deletes every preference but carries TimeDifference, PackageVersion and both sound volumes
	/// across the wipe, so these survive an account switch.
	/// </summary>
	public static void RemoveAllData()
	{
		float volumeSound = SoundControl.Instance.VolumeSound;
		float volumeSoundBG = SoundControl.Instance.VolumeSoundBG;
		UnityEngine.Debug.Log("清除所有的数据-------");
		string packageVersion = UnityEngine.PlayerPrefs.GetString("PackageVersion", "1.0.0");
		string timeDifference = UnityEngine.PlayerPrefs.GetString("TimeDifference", "nul");
		UnityEngine.PlayerPrefs.DeleteAll();
		// An unset difference is written back as "nul", so the marker stays the same after the
		// wipe.
		UnityEngine.PlayerPrefs.SetString("TimeDifference", timeDifference + string.Empty);
		UnityEngine.PlayerPrefs.SetString("PackageVersion", packageVersion);
		SoundControl.Instance.VolumeSound = volumeSound;
		SoundControl.Instance.VolumeSoundBG = volumeSoundBG;
	}

	public static long GetNowSystemRunTime()
	{
		long num = new UnityEngine.AndroidJavaClass("com.privirex.msnzs.MsnzsUtil").CallStatic<long>("GetSystemRunTime");
		// Returns milliseconds since startup from Unity's realtimeSinceStartup; 12.5 s gives
		// 12,500.
		return (long)(UnityEngine.Time.realtimeSinceStartup * 1000f);
	}

	public static string GetVersionName()
	{
		return new UnityEngine.AndroidJavaClass("com.privirex.msnzs.MsnzsUtil").CallStatic<string>("GetVersionName");
	}

	/// <summary>
	/// Returns "nul" when no difference has been stored; callers check for that text or handle the
	/// parse failure.
	/// </summary>
	public static string GetTimeDifference()
	{
		return UnityEngine.PlayerPrefs.GetString("TimeDifference", "nul");
	}

	public static void SetTimeDifference(long diff)
	{
		LogError("设置差值为--" + diff);
		UnityEngine.PlayerPrefs.SetString("TimeDifference", diff + string.Empty);
	}

	/// <summary>
	/// Merges bits into the pending commit mask. When logged in, the in-memory mask is updated and
	/// persisted under the lock; otherwise only the stored mask is updated.
	/// </summary>
	public static void SetCommitDataType(short version)
	{
		LogError("设置上传数据类型===" + version);
		if (isLogin)
		{
			lock (locker)
			{
				SetMemoryCommitDataType(version);
				setBaseFileCommitDataType(MemoryCommitDataType);
			}
		}
		else
		{
			SetFileCommitDataType(version);
		}
	}

	/// <summary>
	/// -1 clears the mask. Any other value is ORed in, starting from 0 if the mask was -1: with -1,
	/// adding 4 gives 4, and adding 1 next gives 5.
	/// </summary>
	public static void SetMemoryCommitDataType(short version)
	{
		short addType = version;
		if (addType != -1)
		{
			if (MemoryCommitDataType == -1)
			{
				MemoryCommitDataType = 0;
			}
			addType = AddType(MemoryCommitDataType, version);
		}
		MemoryCommitDataType = addType;
	}

	/// <summary>
	/// Same merge as SetMemoryCommitDataType but read from and written to the stored
	/// "CommitDataType" key.
	/// </summary>
	public static void SetFileCommitDataType(short version)
	{
		short commitType = version;
		if (commitType != -1)
		{
			short savedType = GetBaseFileCommitDataType();
			if (savedType == -1)
			{
				savedType = 0;
			}
			commitType = AddType(savedType, version);
		}
		setBaseFileCommitDataType(commitType);
	}

	public static void setBaseFileCommitDataType(short newVersion)
	{
		DataEncryption.Set("CommitDataType", newVersion);
	}

	/// <summary>
	/// Bitwise OR over all 16 bits: 5 (0101) with 3 (0011) gives 7 (0111). Bit 15 maps to -32768
	/// once cast to short.
	/// </summary>
	private static short AddType(short srcType, short addType)
	{
		for (int i = 0; i < 16; i++)
		{
			short num = (short)(1 << i);
			if ((srcType & num) != num && (addType & num) == num)
			{
				srcType |= num;
			}
		}
		return srcType;
	}

	public static short GetBaseFileCommitDataType()
	{
		return DataEncryption.Get<short>("CommitDataType", -1);
	}

	public static void SetDataVersion(int version)
	{
		DataEncryption.Set("DataVersion", version);
	}

	public static int GetDataVersion()
	{
		return DataEncryption.Get("DataVersion", 0);
	}

	public static int GetDataVersion(string key)
	{
		// Forwards an extra key argument to DataEncryption.Get for the same "DataVersion" entry.
		return DataEncryption.Get("DataVersion", 0, key);
	}

	/// <summary>
	/// Appends a record with '|' as separator: empty plus "a" gives "a", and then adding "b" gives
	/// "a|b".
	/// </summary>
	public static void AddPayInfo(string data)
	{
		string payInfo = GetPayInfo();
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		if (!string.IsNullOrEmpty(payInfo))
		{
			stringBuilder.Append(payInfo);
			stringBuilder.Append("|");
		}
		stringBuilder.Append(data);
		SetPayInfo(stringBuilder.ToString());
	}

	public static void SetPayInfo(string data)
	{
		DataEncryption.Set("PayInfo", data);
	}

	public static string GetPayInfo()
	{
		return DataEncryption.Get("PayInfo", string.Empty);
	}

	public static void RemovePayInfo()
	{
		DataEncryption.DeleteKey("PayInfo");
	}

	/// <summary>
	/// Copies the account number, not the user id, through the Android helper, then shows a tip
	/// built from language entries 283, 284 and 35.
	/// </summary>
	public static void CopyUserId()
	{
		new UnityEngine.AndroidJavaClass("com.privirex.msnzs.MsnzsUtil").CallStatic("CopyUserID", GetUserAccount() + string.Empty);
		CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(283), CSVDataInfo.Language(284), CSVDataInfo.Language(35));
	}

	/// <summary>
	/// Uses DCAgent's UID when present; otherwise asks the Android helper for a generated UUID,
	/// which nothing here stores.
	/// </summary>
	public static string GetDeviceID()
	{
		string uID = DCAgent.getUID();
		if (string.IsNullOrEmpty(uID))
		{
			uID = new UnityEngine.AndroidJavaClass("com.privirex.msnzs.MsnzsUtil").CallStatic<string>("GenerateUUID");
		}
		return uID;
	}

	public static void SetTempCommitType(short version)
	{
		short addType = version;
		if (addType != -1)
		{
			if (TempCommitType == -1)
			{
				TempCommitType = 0;
			}
			addType = AddType(TempCommitType, version);
		}
		TempCommitType = addType;
	}

	public static short GetTempCommitType()
	{
		return TempCommitType;
	}

	/// <summary>
	/// Moves gathered temporary bits into the commit mask and resets the temporary mask to -1. The
	/// three game-over flags are cleared even when nothing was pending.
	/// </summary>
	public static void TempToDataCommitType()
	{
		if (GetTempCommitType() != -1)
		{
			SetCommitDataType(GetTempCommitType());
			SetTempCommitType(-1);
		}
		GameTaskIsOver = false;
		GameLevelIsOver = false;
		GameItemIsOver = false;
	}

	/// <summary>
	/// An empty result here is what allows the offline energy grant during login.
	/// </summary>
	public static string GetKeyTimeStamp(string difualt)
	{
		return DataEncryption.Get("_TimeStamp", difualt);
	}

	public static void SetKeyTimeStamp(string value)
	{
		DataEncryption.Set("_TimeStamp", value);
	}

	public static string GetKeyEnergy(string difualt)
	{
		return DataEncryption.Get("_energy", difualt);
	}

	public static void SetKeyEnergy(string value)
	{
		DataEncryption.Set("_energy", value);
	}

	public static void SaveImageToGallery(string path)
	{
		new UnityEngine.AndroidJavaClass("com.privirex.msnzs.MsnzsUtil").CallStatic("SaveImageToGallery", path);
	}

	public static void LogError(string log)
	{
	}
}
