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
        },
        // The world map: its controllers, the level buttons of the first chapter and the lock
        // of the next.
        ["1"] = () =>
        {
            SceneBasics();
            Camera.main.gameObject.AddComponent<CameraManager>();
            Add<SoundManager>("SoundManager");
            LevelManager levels = Add<LevelManager>("LevelManager");
            for (int i = 1; i <= 8; i++)
            {
                GameObject button = new GameObject("Level_" + i);
                button.transform.SetParent(levels.AllLevelGameObject.transform);
                button.transform.position = new Vector3(i % 2 == 0 ? 1f : -1f, -5f + 1.2f * i, 0);
                button.AddComponent<SelfLvlInfo>();
            }
            Add<MapUiManager>("MapUiManager");
            Add<RoleIconInMapManager>("RoleIconInMapManager");
            Add<MapLock>("MapLock");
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
                // leaves them a millisecond to arrive.
                for (float t = 0; t < Number(arg) && !EngineHost.QuitRequested; t += EngineHost.FrameStep)
                {
                    EngineHost.Frame();
                    System.Threading.Thread.Sleep(1);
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
