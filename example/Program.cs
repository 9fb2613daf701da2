// The start: does the Unity engine's part for the game's two scripts, and no more. It builds the
// scenes "basla" and "main" in code (sprites and sounds are blank placeholders), runs the frames
// of the stand-in's player loop, reads commands from standard input and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    private static readonly Dictionary<string, Action> onClick = new Dictionary<string, Action>();

    /// <summary>The karakter of the last "main" scene built.</summary>
    public static karakter Player { get; private set; }

    public static void Main()
    {
        // Numbers in the status lines and the scripts' log read the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open("basla");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Registers the scenes, loads one and runs its first frame, in which its scripts start.</summary>
    public static void Open(string scene)
    {
        Engine.scenes["basla"] = BuildBasla;
        Engine.scenes["main"] = BuildMain;
        Engine.Load(scene);
        Engine.Frame(new KeyCode[0]);
    }

    /// <summary>Carries out one command, then prints the status line, or one line on what was wrong; a blank line is passed over.</summary>
    public static void Run(string line)
    {
        AudioSource.played.Clear();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string error = words[0] switch
        {
            "hold" => Hold(words),
            "click" => Click(words),
            _ => "unknown command: " + words[0] + " (hold SECONDS [KEY ...], click BUTTON)"
        };
        Console.WriteLine(error ?? Status());
    }

    public static GameObject Find(string name)
    {
        return Engine.sceneObjects.FirstOrDefault(o => o.name == name);
    }

    private static string Hold(string[] words)
    {
        if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
        {
            return "bad number of seconds: " + (words.Length < 2 ? "none" : words[1]);
        }
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string word in words.Skip(2))
        {
            if (!Enum.TryParse(word, true, out KeyCode key) || !Enum.IsDefined(key))
            {
                return "unknown key: " + word + " (A, D, E, Space)";
            }
            keys.Add(key);
        }
        for (int frame = (int)Math.Round(seconds / Engine.frameSeconds); frame > 0; frame--)
        {
            Engine.Frame(keys);
        }
        return null;
    }

    private static string Click(string[] words)
    {
        GameObject button = words.Length == 2 ? Find(words[1]) : null;
        if (button == null || !button.activeInHierarchy || !onClick.ContainsKey(button.name))
        {
            return "no such button on screen: " + string.Join(" ", words.Skip(1));
        }
        onClick[button.name]();
        return null;
    }

    private static string Status()
    {
        string status = $"{Engine.scene} t={Time.time:0.00} timeScale={Time.timeScale}";
        if (Engine.scene == "main")
        {
            karakter k = Player;
            status += $" | karakter {k.transform.position.x:0.00},{k.transform.position.y:0.00} camera {k.mainCamera.transform.position.x:0.00},{k.mainCamera.transform.position.y:0.00}"
                + $" kopek {k.kopek.transform.position.x:0.00} dolmus {k.dolmus.transform.position.x:0.00}"
                + $" fear {k.healthImage.transform.localScale.x:0.0} power {k.powerImage.transform.localScale.x:0.0}";
        }
        IEnumerable<string> shown = Engine.sceneObjects
            .Where(o => o.activeInHierarchy && o.GetComponent<AudioSource>() == null && o.GetComponent<basla>() == null)
            .Select(o => o.name);
        return $"{status} | on screen: {string.Join(" ", shown)} | sounds: {string.Join(" ", AudioSource.played.Distinct())}";
    }

    // An object named after each public field of that type that the script holds, each sound on its own object.
    private static void Fill(MonoBehaviour script, Type type)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == type))
        {
            GameObject holder = new GameObject(field.Name);
            field.SetValue(script, type == typeof(AudioSource) ? holder.AddComponent<AudioSource>() : holder);
        }
    }

    private static GameObject Actor(string name, float x, float y, GameObject parent = null)
    {
        GameObject actor = new GameObject(name);
        actor.transform.position = new Vector3(x, y, 0);
        actor.transform.SetParent(parent?.transform);
        return actor;
    }

    private static void BuildBasla()
    {
        basla title = new GameObject("basla").AddComponent<basla>();
        Fill(title, typeof(GameObject));
        Fill(title, typeof(AudioSource));
        onClick["btnBasla"] = title.fnkBasla;
    }

    private static void BuildMain()
    {
        GameObject body = Actor("karakter", 5, -3);
        karakter k = Player = body.AddComponent<karakter>();
        k.karakterAnim = body.AddComponent<Animator>();
        body.AddComponent<Rigidbody2D>();
        k.mainCamera = Actor("mainCamera", 0, 0);
        k.mainCamera.transform.position = new Vector3(0, 0, -1);
        k.kopek = Actor("kopek", -20, -3);
        k.kopekAnim = k.kopek.AddComponent<Animator>();
        k.kopekTrigger = Actor("kopekTrigger", -5, -3);
        k.kopekTrigger.AddComponent<Collider2D>();
        // OnTriggerEnter2D knows the minibus trigger by this name.
        k.dolmusTrigger = Actor("kornaTrigger", -20, -3);
        k.dolmusTrigger.AddComponent<Collider2D>();
        k.dolmus = Actor("dolmus", 0, -3);
        k.araba1 = Actor("araba1", 10, -4);
        k.araba2 = Actor("araba2", -45, -4);

        k.canvas = new GameObject("canvas");
        k.healthImage = Actor("healthImage", 0, 0, k.canvas);
        k.healthImage.transform.localScale = new Vector3(80, 20, 1);
        k.powerImage = Actor("powerImage", 0, 0, k.canvas);
        k.powerImage.transform.localScale = new Vector3(1, 20, 1);
        k.superGucUyari = Actor("superGucUyari", 0, 0, k.canvas);
        k.canvasAgain = new GameObject("canvasAgain");
        Actor("btnKopekTekrar", 0, 0, k.canvasAgain);
        Actor("btnDolmusTekrar", 0, 0, k.canvasAgain);
        Actor("btnFinisTekrar", 0, 0, k.canvasAgain);
        onClick["btnKopekTekrar"] = k.fnkAgainKopek;
        onClick["btnDolmusTekrar"] = k.fnkAgainDolmus;
        onClick["btnFinisTekrar"] = k.fnkAgainSicti;
        k.gameOverKopek = new GameObject("gameOverKopek");
        k.gameOverDolmus = new GameObject("gameOverDolmus");
        k.gameOverSicti = new GameObject("gameOverSicti");
        k.oyunBittiScreen = new GameObject("oyunBittiScreen");
        // A prefab: Instantiate copies it into the scene, it is not in the scene itself.
        k.prebPoop = new GameObject("prebPoop");
        UnityEngine.Object.Destroy(k.prebPoop);
        Fill(k, typeof(AudioSource));
    }
}
