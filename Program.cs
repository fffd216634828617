// The start: does the host's part (what Unity's player and its scenes did) and no more. It holds the
// scene table, loads the first scene and runs the stand-in engine's frames as the player's typed
// input asks for them (see README.md, "Playing").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// For each scene name the code loads, the game's own objects that scene holds, as the code
    /// shows them (FindObjectOfType, Instance, scene-name checks).
    /// </summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        // Logo scene; the hub objects that live across scenes start here.
        ["Start"] = () =>
        {
            SceneBasics();
            Add<ResourcesInit>("ResourcesInit");
            Add<ConnectServer>("ConnectServer");
            Add<MSDKMessage>("MSDKMessage");
            // The loading overlay's parts stand hidden until a scene load shows them.
            Hide(Add<LoadingObjsManager>("LoadingObjsManager"), "_backImage", "loadingAnimationGameObject", "onlyForLoadinInBlack");
            Add<LoadingManager>("LoadingManager");
        },
        // Login.
        ["0"] = () =>
        {
            SceneBasics();
            Add<SoundManager>("SoundManager");
            Add<LoginManager>("LoginManager");
            // Once the login screen is up: the version check, then the day's notice.
            Add<BulletinUIManager>("BulletinUIManager");
            // The channel login panel ("MsdkLogin") stands hidden on the login canvas.
            Transform msdkLogin = Add<LoginUIManager>("MsdkLogin").transform;
            msdkLogin.SetParent(UnityEngine.Object.FindObjectOfType<Canvas>().transform);
            foreach (string part in new[] { "_tipsNameText", "_channelLoginButton", "_closeButton" })
            {
                msdkLogin.Find(part).SetParent(msdkLogin.Find("_myGameObject"));
            }
        },
        // The world map: its controllers, the level buttons of the first chapter and the lock
        // of the next.
        ["1"] = () =>
        {
            SceneBasics();
            Camera.main.gameObject.AddComponent<CameraManager>();
            Add<SoundManager>("SoundManager");
            // What the prefabs the map makes its parts from held: a level button's three stars and the
            // places of its digits, a map box's collider.
            LevelInfoManager face = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/LevelButtonObjs").GetComponent<LevelInfoManager>();
            for (int i = face._starSpriteRenderers.Count; i < 3; i++)
            {
                GameObject star = new GameObject("Star" + i);
                star.transform.SetParent(face.transform);
                face._starSpriteRenderers.Add(star.AddComponent<SpriteRenderer>());
            }
            System.Reflection.BindingFlags serialized = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Public;
            System.Action<Component, string, object> inspector = (component, field, value) =>
                component.GetType().GetField(field, serialized).SetValue(component, value);
            System.Func<Component, string, object> wired = (component, field) => component.GetType().GetField(field, serialized).GetValue(component);
            // The collection screen's cells: a collectible's three texts (name, label, count), a wallpaper's digits.
            Component collectible = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/ItemForCollectionOthersInformation")
                .GetComponent<ItemForCollectionOthersInformation>();
            var collectibleTexts = (System.Collections.Generic.List<Text>)wired(collectible, "collectionInformation");
            for (int i = collectibleTexts.Count; i < 3; i++)
            {
                collectibleTexts.Add(new GameObject("CollectionText" + i).AddComponent<Text>());
                collectibleTexts[i].transform.SetParent(collectible.transform);
            }
            Component wallpaper = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/ItemForCollectionTextureInformation")
                .GetComponent<ItemForCollectionTextureInformation>();
            foreach (TextInImages digits in new[] { face._leveTextInImages, face.branchLevelTextInImages, (TextInImages)wired(wallpaper, "_numText") })
            {
                if (digits.TranCh.Length > 0) continue;
                digits.TranCh = new Transform[digits.MaxLongLength];
                for (int i = 0; i < digits.TranCh.Length; i++)
                {
                    digits.TranCh[i] = new GameObject("Num" + i).AddComponent<Image>().transform;
                    digits.TranCh[i].SetParent(digits.transform);
                }
            }
            Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/BoxObjectOnMapUiManagerGamebject").GetComponent<BoxCollider2D>();
            // The dialog that asks friends to help open a butterfly lock, and the friends screen, hold their parts in their
            // panel: they close with it.
            foreach (Component dialog in new Component[] { Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/UnlockChapterUIManager").GetComponent<UnlockChapterUIManager>(),
                Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/FriendUIManager").GetComponent<FriendUIManager>() })
            {
                IntoPanel(dialog, dialog.transform.Find("_myGameObject"));
            }
            // The check-in screen's week: the seven day cells in its grid.
            ClockinUIManager clockin = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/ClockinManager").GetComponent<ClockinUIManager>();
            for (int i = clockin.ItemList.Count; i < 7; i++)
            {
                clockin.ItemList.Add(new GameObject("ClockItem" + (i + 1)).AddComponent<ClockItem>());
                clockin.ItemList[i].transform.SetParent(clockin.Gird.transform);
            }
            // The ready screen (opened from here, and in a level for a retry) holds the five boosts a level
            // may start with, and its frame was saved with the lists it makes when it wakes (its clone
            // starts hidden, so it would wake only when shown).
            UiToolsForTabList readyFrame = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/GoToFightUIManagerGameObject")
                .GetComponent<UiForReadyManager>()._uitools;
            if (readyFrame.TaskImages.Length == 0)
            {
                readyFrame.SendMessage("Awake");
            }
            Transform boosts = readyFrame.GridLayoutGroup.transform;
            for (PropsType boost = PropsType.HVPOPPING + boosts.childCount; boost <= PropsType.POWER; boost++)
            {
                GameObject item = new GameObject("Tool_" + boost);
                item.transform.SetParent(boosts);
                item.AddComponent<ItemOfToolsInformationForChose>().MyPropsType = boost;
            }
            LevelManager levels = Add<LevelManager>("LevelManager");
            // The first chapter (levels 1-4), the area its free lock opens once level 4 is won (levels 5-8),
            // and the area the butterfly lock after level 8 opens (levels 9-20). Above it level 21, the first
            // past chapter 20 (a 3-star win there offers the share), and level 22, whose board starts with no
            // move (the game reshuffles it). The gift boxes stand by the levels that open them
            // (GiftBoxAfterLevelInformation.GiftLockLevel).
            LevelLockManagerForFirst firstLock = new GameObject("ButterflyForFirst_0").AddComponent<LevelLockManagerForFirst>();
            firstLock.transform.SetParent(levels.AllLevelGameObject.transform);
            inspector(firstLock, "_myOpenLevel", "4");
            LevelLockManager nextLock = new GameObject("Butterfly_1").AddComponent<LevelLockManager>();
            nextLock.transform.SetParent(levels.AllLevelGameObject.transform);
            nextLock.transform.position = new Vector3(0, 6.2f, 0);
            inspector(nextLock, "_myOpenLevel", "8");
            for (int i = 1; i <= 22; i++)
            {
                GameObject button = new GameObject("Level_" + i);
                button.transform.SetParent(i <= 4 || i > 20 ? levels.AllLevelGameObject.transform : (i <= 8 ? firstLock.transform : nextLock.transform).Find("_mapGameObject"));
                button.transform.position = new Vector3(i % 2 == 0 ? 1f : -1f, -5f + 1.2f * i, 0);
                // LevelInfo is not wired in the editor: InitLVL makes it from LevelButtonObjs the first time.
                button.AddComponent<SelfLvlInfo>();
            }
            int[] boxLevels = { 3, 5, 8, 0, 6, 7, 4 };
            for (int i = 0; i < boxLevels.Length; i++)
            {
                if (boxLevels[i] == 0) continue; // the event map's box
                GameObject box = new GameObject("Box_" + i);
                box.transform.SetParent(levels.AllLevelGameObject.transform);
                box.transform.position = new Vector3(boxLevels[i] % 2 == 0 ? -1.5f : 1.5f, -5f + 1.2f * boxLevels[i] + 0.6f, 0);
                box.AddComponent<BoxOrigionOnMapManager>();
            }
            Add<MapUiManager>("MapUiManager");
            Add<RoleIconInMapManager>("RoleIconInMapManager");
            Add<MapLock>("MapLock");
            // The "double cash" sign on the map opens the gem shop when tapped (EasyTouch picks its collider).
            DoubleCashManager doubleCash = Add<DoubleCashManager>("DoubleCash");
            doubleCash.transform.position = new Vector3(2.6f, -4.5f, 0);
            doubleCash.gameObject.AddComponent<BoxCollider2D>();
            // Debug helpers: the test apk's button (shown only when ApkForDebugTest.OpenAllLevel) and the editor's keys.
            Add<ActiveMyselfForDebugApk>("ActiveMyselfForDebugApk");
            Add<InputKeyEvent>("InputKeyEvent");
        },
        // Missions and the trophy exchange (the map's cup / mission button): the scene's controller
        // builds the mission rows (NoOverItem, IsOverItem) and the exchange rows (ChangeThingItem).
        ["Mission"] = () =>
        {
            SceneBasics();
            Add<SoundManager>("SoundManager");
            Add<MissionManager>("MissionManager");
        },
        // Event levels ("ac_r_m_i"): the list of running events; per event type (ActivityMapInformation
        // IdType) its maps, shown when that event is picked; the event map's HUD, teaching list and role
        // icon. Level buttons report taps through LevelManager, which also clears the place tables on leaving.
        ["ActivityLevel"] = () =>
        {
            SceneBasics();
            Add<SoundManager>("SoundManager");
            Add<LevelManager>("LevelManager");
            Func<Component, string, object> wired = (component, name) => component.GetType()
                .GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .GetValue(component);
            Func<string, Transform, GameObject> child = (name, parent) =>
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent, false);
                return go;
            };
            // The places of an image number's digits.
            Action<TextInImages> digits = text =>
            {
                if (text.TranCh.Length > 0) return;
                text.TranCh = new Transform[text.MaxLongLength];
                for (int i = 0; i < text.TranCh.Length; i++)
                    text.TranCh[i] = child("Num" + i, text.transform).AddComponent<Image>().transform;
            };
            // What the prefabs the event map makes its parts from held: a level button's three stars
            // and digit places; the event box's collider and opening animation.
            LevelInformationForActive face = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/LevelButtonObjsForActive").GetComponent<LevelInformationForActive>();
            for (int i = face._starSpriteRenderers.Count; i < 3; i++)
                face._starSpriteRenderers.Add(child("Star" + i, face.transform).AddComponent<SpriteRenderer>());
            digits(face._leveTextInImages);
            digits(face.branchLevelTextInImages);
            if (face._parentSelfLvlInfo != null) UnityEngine.Object.DestroyImmediate(face._parentSelfLvlInfo.gameObject); // set by Init
            BoxInActiveOnMapUiManager boxFace = Resources.Load<GameObject>("Prefabs/Prefabs_ForUi/Active_BoxObjectOnMapUiManagerGamebject").GetComponent<BoxInActiveOnMapUiManager>();
            boxFace.GetComponent<BoxCollider2D>();
            boxFace._boxRenderer.GetComponent<Animator>();

            // The event list: its items are copies of the event item, made in its grid.
            ScelectTheMapUiManager list = Add<ScelectTheMapUiManager>("ScelectTheMapUiManager");
            IntoPanel(list, ((GameObject)wired(list, "_myGameObject")).transform);
            Transform item = (Transform)wired(list, "_itemTransform");
            item.gameObject.AddComponent<ItemForScelectTheActivityLevelManager>();
            item.gameObject.SetActive(false);
            // Each event type's maps (MaxMapId of them, 10 apart): the level buttons 1-9 (those with no
            // level data stay hidden), the light thrown when the map is cleared; on the first map the
            // star lock after level 2 (ActiveStarsLockForTheLevel) and the box level 2 opens
            // (GiftBoxAfterLevelInformation).
            List<GameObject> mapTypes = (List<GameObject>)wired(list, "_mapTypeList");
            for (int type = 0; type < 2; type++)
            {
                GameObject maps = new GameObject("ActiveMaps_" + type);
                maps.SetActive(false);
                maps.AddComponent<ActiveMapsModeMoveManager>();
                mapTypes.Add(maps);
                for (int m = 0; m < ActiveLevelTools.MaxMapId; m++)
                {
                    GameObject map = child(m + "_Map", maps.transform);
                    map.AddComponent<MapIndexForActiveManager>();
                    SpriteRenderer sign = child("sign_lvup", map.transform).AddComponent<SpriteRenderer>();
                    sign.sprite = Resources.Load<Sprite>("sign_lvup");
                    GameObject thrown = child("ThrowTheLevels", sign.transform);
                    thrown.AddComponent<AnimationForThrowTheLevels>();
                    child("Light", thrown.transform).AddComponent<SpriteRenderer>();
                    thrown.SetActive(false);
                    for (int i = 1; i <= ActiveLevelTools.MaxActiveLevel; i++)
                    {
                        GameObject button = child(i.ToString(), map.transform);
                        button.transform.localPosition = new Vector3(i % 2 == 0 ? 1.2f : -1.2f, -4.5f + 1.1f * (i - 1), 0);
                        button.AddComponent<BoxCollider2D>();
                        // Not wired in the editor: Init makes the face from LevelButtonObjsForActive.
                        button.AddComponent<SelfLvlInfoForActive>();
                    }
                    if (m > 0) continue;
                    LevelLockRorOpenTheStarOfActive starLock = child("StarLock" + (type + 1), map.transform).AddComponent<LevelLockRorOpenTheStarOfActive>();
                    starLock.transform.localPosition = new Vector3(0, -2.85f, 0);
                    starLock.LockLevel.name = "2";
                    child("2_Box", map.transform).AddComponent<BoxInActiveInfo>().transform.localPosition = new Vector3(2.6f, -3.4f, 0);
                }
            }

            // The event map's HUD: energy, jewels, cups, stars; under it back to the list, previous
            // and next map, teaching; the course marks of the maps.
            UiForActivityLevelManage hud = Add<UiForActivityLevelManage>("UiForActivityLevelManage");
            GameObject hudPanel = (GameObject)wired(hud, "_myGameObject");
            IntoPanel(hud, hudPanel.transform);
            TextInImages stars = (TextInImages)wired(hud, "_textInImages");
            stars.MaxLongLength = 5;
            digits(stars);
            List<Button> bottom = (List<Button>)wired(hud, "_listOfButtonOnBottom");
            List<Text> bottomTexts = (List<Text>)wired(hud, "_listOfButtonTextOnBottom");
            foreach (string name in new[] { "BackToListButton", "UpMapButton", "NextMapButton", "TeachButton" })
                bottom.Add(child(name, hudPanel.transform).AddComponent<Button>());
            // Only the back and the teaching buttons have words; previous and next map are arrows.
            bottomTexts.Add(child("BackToListText", bottom[0].transform).AddComponent<Text>());
            bottomTexts.Add(child("TeachText", bottom[3].transform).AddComponent<Text>());
            for (int m = 0; m < ActiveLevelTools.MaxMapId; m++)
                hud._openImages.Add(child("Course" + m, hudPanel.transform).AddComponent<MapInfoShowManager>());
            Add<ShowTheActiveTeachManager>("ShowTheActiveTeachManager");
            Add<RoleIconInMapManagerForTheActive>("RoleIconInMapManagerForTheActive");
        },
        // A level. MainControl is not here: the loading overlay spawns it from its prefab
        // (CommonTools.ShowTheSceneForFight) a second after this scene is built.
        ["2"] = () =>
        {
            SceneBasics();
            Camera.main.gameObject.AddComponent<Animator>(); // the boss shakes it ("camerashake")
            // The heroine's prefab holds her Live2D model and motion clips (blank art: one-second clips).
            // (03_SailorMercury is the one the bonus at the end of a won level shows.)
            foreach (string name in CSVDataInfo.roleNames.Select(row => row.name).Append("03_SailorMercury"))
            {
                RoleBase prefab = Resources.Load<RoleBase>("Prefabs/Role/" + name);
                prefab.mocFile = new TextAsset("moc");
                prefab.motionFile = new TextAsset("$fps=30\nPARAM_ANGLE_X=" + string.Join(",", new int[30]));
                prefab.textureFiles = new[] { Resources.Load<Texture2D>("Live2D/" + name) };
                for (int i = prefab.allMotions.Count; i < 23; i++)
                {
                    prefab.allMotions.Add(new TextAsset("$fps=30\nPARAM_ANGLE_X=" + string.Join(",", new int[30])) { name = "motion" + i });
                }
            }
            // RoleControl makes its two heroine copies itself; its cut-in view holds a caption and a black veil.
            GameObject roleGo = new GameObject("RoleControl");
            roleGo.SetActive(false);
            RoleControl role = roleGo.AddComponent<RoleControl>();
            UnityEngine.Object.DestroyImmediate(role.rbUI.gameObject);
            UnityEngine.Object.DestroyImmediate(role.rbScene.gameObject);
            role.rbSceneCamera.gameObject.AddComponent<Camera>().orthographic = true;
            role.showScene.gameObject.AddComponent<MeshRenderer>();
            new GameObject("Exp").AddComponent<SpriteRenderer>().transform.SetParent(role.showScene, false);
            new GameObject("New Sprite").AddComponent<SpriteRenderer>().transform.SetParent(role.showScene, false);
            roleGo.SetActive(true);
            // Puts each object under the one before it (the panels' layout).
            void Nest(params GameObject[] chain)
            {
                for (int i = 1; i < chain.Length; i++)
                {
                    chain[i].transform.SetParent(chain[i - 1].transform, false);
                }
            }
            // The tutorial: its panel holds the hint; a tap on the screen button goes on, the skip button ends it.
            LeaderPlayer leader = Add<LeaderPlayer>("LeaderPlayer");
            Nest(leader.leaderObj, leader.promptG, leader.PromptObj, leader.explianText.gameObject);
            Nest(leader.screenBtn, leader.clickPromptText.gameObject);
            leader.screenBtn.AddComponent<Button>().onClick.AddListener(leader.OnClickScreenToNext);
            leader.skipBtn.transform.SetParent(leader.leaderObj.transform, false);
            leader.skipBtn.AddComponent<Button>().onClick.AddListener(leader.Skip);
            leader.leaderObj.SetActive(false);
            leader.screenBtn.SetActive(false);
            Add<SettlementInfo>("SettlementInfo");
            GameUiManager ui = Add<GameUiManager>("GameUiManager");
            foreach (string part in new[] { "_taskTipsNameText", "_taskTipsText", "_taskTipsButton" })
            {
                ui.transform.Find(part).SetParent(ui.transform.Find("_taskTipsGameObject"), false);
            }
            Add<PropsManager>("PropsManager");
            Add<ToolsButtonManager>("ToolsButtonManager");
            // The share panel holds its texts and buttons (hidden with it).
            ShowShareUiManager share = Add<ShowShareUiManager>("ShowShareUiManager");
            foreach (string part in new[] { "_titleText", "_descriptionText", "_shareButton", "_closeButton" })
            {
                share.transform.Find(part).SetParent(share.transform.Find("_shareGameObject"), false);
            }
            // The icon's frames and the backgrounds (0..2 by chapter, 5 for the rainbow cut-in).
            IconInfo icon = Add<IconInfo>("IconInfo");
            for (int i = 0; i < 3; i++)
            {
                icon.shouL.Add(Resources.Load<Sprite>("Texture/Icon/shou" + i));
                icon.spIconL.Add(Resources.Load<Sprite>("Texture/Icon/icon" + i));
            }
            BGInfo bg = Add<BGInfo>("BGInfo");
            bg.bgSprites = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("Texture/BG/bg" + i)).ToArray();
            bg.bg.AddComponent<SpriteRenderer>();
            bg.white.AddComponent<SpriteRenderer>();
            // The tap mark of the P and skill tiles holds its glow and its ring (a P tile hides the ring).
            Transform tapSkill = Resources.Load<Transform>("Prefabs/Effect/eff_tapskill");
            for (int i = tapSkill.childCount; i < 2; i++)
            {
                new GameObject(i == 0 ? "glow" : "ring").transform.SetParent(tapSkill, false);
            }
            // The boss's cloud that flies to the task bar when it changes its colours shows its second part on arrival.
            Transform cloud = Resources.Load<Transform>("Prefabs/Effect/eff-yunwu_UI");
            for (int i = cloud.childCount; i < 2; i++)
            {
                new GameObject(i == 0 ? "cloud" : "arrived").transform.SetParent(cloud, false);
            }
            // A demon's puff shows one part where it comes out and the other where it leaves.
            Transform puff = Resources.Load<Transform>("Prefabs/Effect/eff_smallghost");
            for (int i = puff.childCount; i < 2; i++)
            {
                new GameObject(i == 0 ? "out" : "leave").transform.SetParent(puff, false);
            }
            // The level's test switches, as the released scene holds them (no test level, no long tap).
            Add<TestSetting>("TestSetting");
        },
    };

    static void SceneBasics()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.orthographic = true;
        camera.orthographicSize = 6.4f;
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Canvas>("Canvas").renderMode = RenderMode.ScreenSpaceOverlay;
        Add<PathologicalGames.SpawnPool>("SpawnPool");
    }

    static void Hide(Component owner, params string[] children)
    {
        foreach (string child in children)
        {
            owner.transform.Find(child).gameObject.SetActive(false);
        }
    }

    /// <summary>A panel holds its owner's parts, so they hide with it.</summary>
    static void IntoPanel(Component owner, Transform panel)
    {
        foreach (Transform part in owner.transform.Cast<Transform>().ToList())
        {
            if (part != panel) part.SetParent(panel, false);
        }
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>Registers the scene table and loads the first scene.</summary>
    public static void Boot()
    {
        foreach (KeyValuePair<string, Action> scene in Scenes)
        {
            EngineHost.RegisterScene(scene.Key, scene.Value);
        }
        EngineHost.LoadScene("Start");
    }

    public static void Main(string[] args)
    {
        Boot();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Command(line, Console.Out))
        {
        }
    }

    /// <summary>
    /// Runs one line of the player's input; false when the player quits.
    /// click NAME | tap NAME|X,Y [SECONDS] | drag NAME|X,Y left|right|up|down | swipe NAME|X,Y DIR
    /// | key KEYCODE | wait SECONDS | dump [NAME] | quit
    /// </summary>
    public static bool Command(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // Game time runs at once, but the server's answers come in real time: each frame
                // leaves them two milliseconds to arrive.
                for (float t = 0; t < Number(arg) && !EngineHost.QuitRequested; t += EngineHost.FrameStep)
                {
                    EngineHost.Frame();
                    System.Threading.Thread.Sleep(2);
                }
                break;
            case "click":
                GameObject target = EngineHost.FindByPath(arg);
                if (target == null || !PointerInput.Click(target))
                {
                    output.WriteLine("nothing to click: " + arg);
                }
                EngineHost.Frame();
                break;
            case "tap":
                Touch(arg, Vector3.zero, words.Length > 2 ? Number(words[2]) : 0f, output);
                break;
            case "drag":
            case "swipe":
                Touch(arg, Direction(words.Length > 2 ? words[2] : null), 0f, output);
                break;
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                EngineHost.Frame();
                break;
            case "dump":
                GameObject root = arg == null ? null : EngineHost.FindByPath(arg);
                foreach (GameObject go in root != null ? new[] { root } : EngineHost.SceneRoots.ToArray())
                {
                    Dump(go, "", output);
                }
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static Vector3 Direction(string dir)
    {
        switch (dir)
        {
            case "left": return Vector3.left;
            case "right": return Vector3.right;
            case "up": return Vector3.up;
            case "down": return Vector3.down;
            default: throw new ArgumentException("direction must be left, right, up or down: " + dir);
        }
    }

    /// <summary>
    /// A finger put down on a named object or a world point X,Y, moved by one world unit in move's
    /// direction over a few frames, held for hold seconds, and lifted.
    /// </summary>
    static void Touch(string where, Vector3 move, float hold, TextWriter output)
    {
        Vector3 world;
        string[] xy = where == null ? new string[0] : where.Split(',');
        float x, y;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            world = new Vector3(x, y, 0);
        }
        else
        {
            GameObject go = EngineHost.FindByPath(where);
            if (go == null)
            {
                output.WriteLine("nothing to touch: " + where);
                return;
            }
            world = go.transform.position;
        }
        Camera camera = Camera.main;
        Vector3 start = camera.WorldToScreenPoint(world);
        EngineHost.SetTouch(start, TouchPhase.Began);
        EngineHost.Frame();
        const int steps = 4;
        for (int i = 1; move != Vector3.zero && i <= steps; i++)
        {
            EngineHost.SetTouch(camera.WorldToScreenPoint(world + move * i / steps), TouchPhase.Moved);
            EngineHost.Frame();
        }
        for (float t = 0; t < hold; t += EngineHost.FrameStep)
        {
            EngineHost.SetTouch(camera.WorldToScreenPoint(world + move), TouchPhase.Stationary);
            EngineHost.Frame();
        }
        EngineHost.SetTouch(camera.WorldToScreenPoint(world + move), TouchPhase.Ended);
        EngineHost.Frame();
        EngineHost.ClearTouch();
        EngineHost.Frame();
    }

    static void Dump(GameObject go, string indent, TextWriter output)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        Vector3 p = go.transform.position;
        string line = string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.##},{3:0.##})", indent, go.name, p.x, p.y);
        // GetComponents, not GetComponent: the latter adds a component to a placeholder prefab's clone.
        Component[] components = go.GetComponents<Component>();
        Text text = components.OfType<Text>().FirstOrDefault();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        }
        Image image = components.OfType<Image>().FirstOrDefault();
        if (image != null && image.sprite != null)
        {
            line += " sprite=" + image.sprite.name;
        }
        if (components.OfType<Button>().Any())
        {
            line += " [button]";
        }
        output.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            Dump(child.gameObject, indent + "  ", output);
        }
    }
}
