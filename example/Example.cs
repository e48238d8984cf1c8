// The host's part, which the Unity editor and player play in the game: builds the game's scene from the
// project's own scripts, then plays frames as an input script says.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EpicToonFX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// BuildScene fills both maps by name, overwriting entries on each run, and Play's click command
/// reads buttons.
/// </summary>
public static class Example
{
    // The scene's buttons by name, with what a press calls.
    public static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
    // The scene's prefabs by name.
    public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Load comes first so that commands act on a built scene; the script is the file named by the
    /// first argument, or standard input when there is none.
    /// </summary>
    public static int Main(string[] args)
    {
        Load();
        return Play(args.Length > 0 ? File.OpenText(args[0]) : Console.In, Console.Out);
    }

    // Registers the scene as scene 0 and loads it, with the mouse at the centre of the screen.
    public static void Load()
    {
        SceneManager.scenes[0] = BuildScene;
        // This is the centre of BuildScene's 800 by 600 pixel camera, which maps to world point
        // (0, 0).
        Input.mousePosition = new Vector3(400, 300, 0);
        Input.keysDown.Clear();
        SceneManager.LoadScene(0);
    }

    // One command a line: mouse X Y, key NAME, click NAME, run SECONDS, show. Returns the exit code.
    public static int Play(TextReader script, TextWriter output)
    {
        string line;
        // number counts blank and # lines too, so an error names the line as it stands in the
        // script.
        for (int number = 1; (line = script.ReadLine()) != null; number++)
        {
            // Only spaces split words; a tab stays inside a word, so a tab-separated line is
            // reported as unreadable.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            KeyCode key;
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // A line that fails its word count or parse falls to the error branch; Enum.TryParse
            // is case-sensitive, so "key space" fails. run plays Math.Round(seconds / deltaTime)
            // frames: run 1 at 0.02 seconds a frame plays 50, and a negative time plays none. A
            // key stays pressed until the end of the next frame played.
            if (words[0] == "mouse" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
                Input.mousePosition = new Vector3(x, y, 0);
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key))
                Input.keysDown.Add(key);
            else if (words[0] == "click" && words.Length == 2 && buttons.ContainsKey(words[1]))
                buttons[words[1]]();
            else if (words[0] == "run" && words.Length == 2 && Number(words[1], out x))
                for (int i = 0; i < Math.Round(x / Time.deltaTime); i++) PlayerLoop.Frame();
            else if (words[0] == "show" && words.Length == 1)
                Show(output);
            else
            {
                // The first unreadable line ends the script with code 2, and later lines don't
                // run.
                Console.Error.WriteLine("line " + number + " can't be read: " + line);
                return 2;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads "0.5" or "-1e2" alike on any machine, but not "1,5".
    /// </summary>
    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // The screen: game time, HUD texts, the Player, and how many objects carry each tag.
    static void Show(TextWriter output)
    {
        output.WriteLine("time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
        // Only active objects are searched, in the order they joined the scene, so the hidden
        // WinTitle and LoseTitle are left out until they are activated.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            output.WriteLine(text.name + ": " + text.text);
        // Needs an active object named Player, or Find gives null and this throws.
        Transform player = GameObject.Find("Player").transform;
        output.WriteLine("Player at " + player.position + ", " + player.childCount + " children");
        // Each object has one Transform, so this counts active objects per tag; ordinal order
        // keeps the output the same on any culture.
        output.WriteLine("tags: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
            .GroupBy(t => t.tag).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Key + " " + g.Count())));
    }

    static GameObject Make(string name, string tag, Vector3 position)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = position;
        return g;
    }

    // A prefab tagged with its own name, with a collider of that radius.
    static GameObject Prefab(string name, float radius)
    {
        // Kept out of the scene, so only its Instantiate copies get messages and triggers; a
        // repeated name replaces the earlier prefab.
        GameObject g = GameObject.CreatePrefab(name);
        prefabs[name] = g;
        g.tag = name;
        g.AddComponent<Collider2D>().radius = radius;
        return g;
    }

    static Text Label(string name, string text)
    {
        Text label = Make(name, "Untagged", Vector3.zero).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Scripts are added before their fields are set, so Awake, which AddComponent runs at once on
    /// scene objects, sees them unset, while Start on the first frame sees them all. Each prefab is
    /// made before the fields that point at it, so an upgrade chain is built from its end: Bomb,
    /// then BombA2, then BombA.
    /// </summary>
    public static void BuildScene()
    {
        // Size 10 over 600 pixels is 1/30 unit a pixel: mouse x 700, which is 300 pixels right of
        // centre, is world x 10.
        Camera camera = Make("Main Camera", "MainCamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        camera.orthographicSize = 10;
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;

        GameObject player = Make("Player", "Player", Vector3.zero);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Player>();
        AutoFire gun = player.AddComponent<AutoFire>();

        // Made without Prefab, so the effect has no collider and stays Untagged.
        GameObject effect = GameObject.CreatePrefab("Effect");
        effect.AddComponent<Light>().intensity = 2;
        effect.AddComponent<AudioSource>();
        effect.AddComponent<ETFXLightFade>();
        effect.AddComponent<ETFXPitchRandomizer>();
        effect.AddComponent<ETFXRotation>().rotateVector = new Vector3(0, 0, 180);
        effect.AddComponent<PEDestoryTimed>();
        prefabs["Effect"] = effect;

        GameObject playerBullet = Prefab("PlayerBullet", 0.2f);
        playerBullet.AddComponent<Bullect>();
        gun.StartBullet = playerBullet;
        GameObject enemyBullet = Prefab("EnemyBullet", 0.2f);
        enemyBullet.AddComponent<EnemyBullect>().texiao = effect;

        GameObject bomb = Prefab("Bomb", 0.5f);
        Bomb bombScript = bomb.AddComponent<Bomb>();
        bombScript.StartBullet = playerBullet;
        // Instantiate remaps only references inside the copied prefab, so each Bomb copy still
        // points at this player.
        bombScript.trans = player.transform;

        GameObject bombA2 = Prefab("BombA2", 0.5f);
        BombA2 a2 = bombA2.AddComponent<BombA2>();
        a2.Texiao = effect;
        a2.PrefupGradeBombA = bomb;
        a2.StartBullet = playerBullet;
        GameObject bombA = Prefab("BombA", 0.5f);
        bombA.AddComponent<Animator>();
        BombA a = bombA.AddComponent<BombA>();
        a.kexiao = effect;
        a.Texiao = effect;
        a.PrefupGradeBombA = bombA2;
        a.StartBullet = playerBullet;

        GameObject bombB2 = Prefab("BombB2", 0.5f);
        BombB2 b2 = bombB2.AddComponent<BombB2>();
        b2.Texiao = effect;
        b2.PrefupGradeBombA = bomb;
        GameObject bombB = Prefab("BombB", 0.5f);
        BombB b = bombB.AddComponent<BombB>();
        b.kexiao = effect;
        b.Texiao = effect;
        b.PrefupGradeBombA = bombB2;

        GameObject bombC2 = Prefab("BombC2", 0.5f);
        bombC2.AddComponent<BombC2>().PrefupGradeBombA = bomb;
        GameObject bombC = Prefab("BombC", 0.5f);
        BombC c = bombC.AddComponent<BombC>();
        c.kexiao = effect;
        c.PrefupGradeBombA = bombC2;

        GameObject enemy = Prefab("Enemy", 0.5f);
        Enemy e = enemy.AddComponent<Enemy>();
        e.kexiao = effect;
        e.speed = 1;
        e.prefBullet = enemyBullet;
        e.fireDistance = 6;
        e.walkAroundDistance = 2;
        GameObject enemyB = Prefab("EnemyB", 0.5f);
        EnemyB eb = enemyB.AddComponent<EnemyB>();
        eb.Bomb1 = bombA;
        eb.Bomb2 = bombB;
        eb.Bomb3 = bombC;
        eb.Texiao = effect;
        eb.speed = 1;
        eb.prefBullet = enemyBullet;
        eb.fireDistance = 8;
        eb.walkAroundDistance = 3;

        Label("LifeText", "");
        Label("FamilyText", "");
        Label("FoodText", "");
        UI ui = Make("UI", "Untagged", Vector3.zero).AddComponent<UI>();
        ui.WinTitle = Label("WinTitle", "YOU WIN").gameObject;
        ui.LoseTitle = Label("LoseTitle", "YOU LOSE").gameObject;
        ui.WinTitle.SetActive(false);
        ui.LoseTitle.SetActive(false);
        Manager manager = Make("Manager", "Untagged", Vector3.zero).AddComponent<Manager>();
        // A press comes only from a click Begin line, through the entry set below.
        Make("Begin", "Untagged", Vector3.zero);
        buttons["Begin"] = manager.OnButtonBegin;

        EnemyCreat enemyCreat = Make("EnemyCreat", "Untagged", Vector3.zero).AddComponent<EnemyCreat>();
        enemyCreat.prefEnemy1 = enemy;
        enemyCreat.prefEnemy2 = enemyB;
        enemyCreat.enemyCreatSpeed = 2;
        enemyCreat.mapX = 12;
        enemyCreat.mapY = 9;
        CreatFamily creatFamily = Make("CreatFamily", "Untagged", Vector3.zero).AddComponent<CreatFamily>();
        creatFamily.Bomb1 = bombA;
        creatFamily.Bomb2 = bombB;
        creatFamily.Bomb3 = bombC;
        creatFamily.enemyCreatSpeed = 1;
        creatFamily.mapX = 12;
        creatFamily.mapY = 9;

        // Triggers with the player, radius 0.5, once their centres are under 1.5 apart, for
        // example with the player at (0, 7.6).
        Make("Goal", "Win", new Vector3(0, 9, 0)).AddComponent<Collider2D>().radius = 1;
    }
}
