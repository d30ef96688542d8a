// Does Unity's part for the game's scripts: holds the build list, builds each scene's objects in code
// (the part the scene files play), runs frames and turns typed commands into clicks, mouse drags and
// contacts. Art is a blank placeholder: a sprite or a clip is just a named object.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game's scripts from a console. Main fixes the screen size and, through Setup, hooks
/// Build to SceneManager.sceneLoaded and the quit flag to Application.quitting. It then queues the
/// first scene, runs one frame so that scene exists, and feeds each input line to Run. Build runs
/// inside Engine.Frame whenever a queued scene loads, after the old scene's non-persistent objects
/// are gone, and it wires up the new objects' fields; every level shares one builder, Level. Setup
/// must come before the first LoadScene, or the scene loads with no objects built.
/// </summary>
public static class Program
{
    /// <summary>
    /// Fifteen names whose positions are the build indices: Menu 0, Characters 1, Levels 2, then
    /// LVL1 at 3 through LVL12 at 14. LoadScene ignores any name that is not in this list.
    /// </summary>
    static readonly string[] scenes = new[] { "Menu", "Characters", "Levels" }.Concat(Enumerable.Range(1, 12).Select(i => "LVL" + i)).ToArray();
    /// <summary>
    /// Six shared placeholder sprites: index i is named "Character" + (i + 1), so index 4 is
    /// Character5.
    /// </summary>
    static readonly Sprite[] skins = Enumerable.Range(1, 6).Select(i => new Sprite { name = "Character" + i }).ToArray();
    static CharacterDataBase database;
    /// <summary>
    /// Set by the Application.quitting handler from Setup; Run clears it before each command and
    /// reports it afterwards.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        // Width and height are used only when both are given, as in "1440 960". A single argument
        // is ignored, and a non-number throws before the loop starts.
        Setup(args.Length > 1 ? int.Parse(args[0]) : 1920, args.Length > 1 ? int.Parse(args[1]) : 1080);
        SceneManager.LoadScene(scenes[0]);
        // LoadScene only queues the scene; this frame loads it, runs Build, then runs Awake, Start
        // and Update on the new objects.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    public static void Setup(int width, int height)
    {
        Screen.width = width;
        Screen.height = height;
        SceneManager.buildList = scenes;
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => quit = true;
    }

    // Runs one typed command; false once the game has quit.
    public static bool Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Cleared every time because the flag is static: without this, one quit would make every
        // later Run return false.
        quit = false;
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: break;
                case "click": Click(w[1], w.ElementAtOrDefault(2)); Engine.Frame(); break;
                case "press": case "drag": case "release":
                    // Positions are screen pixels, which Camera.ScreenToWorldPoint measures from
                    // the screen's centre. Press and drag both hold the button, but a drag finds
                    // it already held. So only press makes GetMouseButtonDown true and only
                    // release makes GetMouseButtonUp true, each for the one frame run here.
                    Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                    Input.SetMouseButton(w[0] != "release");
                    Engine.Frame();
                    break;
                // Starts a lasting contact between Player and the named object, with an optional
                // vertical relative speed that defaults to 0. The next unpaused frame sends the
                // enter message, and stay messages follow every frame until leave.
                case "touch": Engine.Touch(Find("Player"), Find(w[1]), w.Length > 2 ? float.Parse(w[2]) : 0); Engine.Frame(); break;
                case "leave": Engine.Leave(Find("Player"), Find(w[1])); Engine.Frame(); break;
                case "wait": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps the game's exceptions in TargetInvocationException, so the inner
            // message is printed. A malformed command, such as a missing word or a non-number,
            // also lands here, and the loop goes on.
            Console.WriteLine("cannot run '" + line + "': " + (e.InnerException ?? e).Message);
        }
        return !quit;
    }

    // What a UI button's onClick does: calls the public method on the live component of that type.
    static void Click(string target, string argument)
    {
        // "ChangeScene.LoadScene" splits into a type name, looked up in the game scripts'
        // assembly, and a method name. A target with no dot fails at name[1] and is reported by
        // Run.
        var name = target.Split('.');
        var type = typeof(ChangeScene).Assembly.GetType(name[0]);
        var component = type == null ? null : Object.FindObjectOfType(type);
        var method = component?.GetType().GetMethod(name[1]);
        if (method == null) throw new ArgumentException("nothing to click");
        // The typed word becomes the single argument when the method takes parameters, so "click
        // ChangeScene.LoadScene Levels" calls LoadScene("Levels"); a method with no parameters
        // ignores it.
        method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { argument });
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

    static void Show()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.name} ({scene.buildIndex}), timeScale {Time.timeScale}");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
            Console.WriteLine("  " + o.name + string.Concat(o.GetComponents<Component>().Select(c => c switch
            {
                SpriteRenderer r => " sprite " + r.sprite?.name,
                TextMeshProUGUI t => " text " + t.text,
                LineRenderer l => " line [" + string.Join(" ", Enumerable.Range(0, l.positionCount).Select(l.GetPosition)) + "]",
                Rigidbody2D b => " velocity " + b.velocity,
                Button b => " interactable " + b.interactable,
                Camera k => " size " + k.orthographicSize,
                RawImage i => " offset " + i.uvRect,
                _ => ""
            })));
    }

    static GameObject New(string name, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        return o;
    }

    /// <summary>
    /// Starts inactive, so Find, FindObjectOfType and the frame loop skip it and its children until
    /// it is shown; its behaviours get no Awake until then.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var o = New(name);
        o.SetActive(false);
        return o;
    }

    static AudioSource Sound(GameObject o, string clip)
    {
        var source = o.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static Music Music()
    {
        var o = New("Music");
        Sound(o, "Theme");
        return o.AddComponent<Music>();
    }

    // The one CharacterDataBase asset, made once and shared like an asset.
    static CharacterDataBase Database()
    {
        if (database == null)
        {
            database = ScriptableObject.CreateInstance<CharacterDataBase>();
            database.character = skins.Select(s => new Character { characterSprite = s }).ToArray();
        }
        return database;
    }

    static void Build(Scene scene)
    {
        // Every scene gets a camera and a ChangeScene before its own objects. With the camera at x
        // 0, y 0, pixel (960, 540) is world (0, 0). At 1920×1080 and size 5, one pixel is 10/1080
        // units, so x 744 is world −2.
        var camera = New("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CamaraScript>();
        var change = New("ChangeScene").AddComponent<ChangeScene>();
        switch (scene.name)
        {
            case "Menu":
                New("MusicResume").AddComponent<ReanudeMusic>().music = Music();
                var clicks = New("ButtonSounds");
                clicks.AddComponent<AudioSource>().playOnAwake = true;
                clicks.AddComponent<ButtonSounds>().soundButton = new AudioClip { name = "Click" };
                var background = New("Background");
                var scroll = background.AddComponent<ScrorableImage>();
                // Sets ScrorableImage's three non-public fields by name. A speed of 0.1 along x
                // moves the offset 0.1 over 60 frames of 1/60 s.
                foreach (var (field, value) in new (string, object)[] { ("rawImage", background.AddComponent<RawImage>()), ("scrollSpeed", 0.1f), ("scrollDirection", new Vector2(1, 0)) })
                    typeof(ScrorableImage).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scroll, value);
                var showcase = New("Showcase");
                var skin = showcase.AddComponent<ChangeSkin>();
                skin.spriteRenderer = showcase.AddComponent<SpriteRenderer>();
                skin.playerRenderer = skins;
                skin.playerSelected = ChangeSkin.Player.Fourth;
                break;
            case "Characters":
                var manager = New("CharacterManager").AddComponent<CharacterManager>();
                manager.characterDB = Database();
                manager.artworkSprite = New("Artwork").AddComponent<SpriteRenderer>();
                manager.artworkSprite.sprite = skins[0];
                break;
            case "Levels":
                change.Panel1to6 = New("Panel1to6");
                // The second page starts hidden. Its buttons, made its children below, are hidden
                // with it because activeInHierarchy follows the parent.
                change.Panel7to12 = Hidden("Panel7to12");
                New("InteractibleButtons").AddComponent<InteractibleButtons>().nivelBTN = Enumerable.Range(1, 12)
                    .Select(i => New("BTN_LVL" + i, parent: i <= 6 ? change.Panel1to6 : change.Panel7to12).AddComponent<Button>()).ToArray();
                break;
            default:
                // Only names from the build list ever load, so this branch receives exactly LVL1
                // to LVL12.
                Level(scene, change);
                break;
        }
    }

    static void Level(Scene scene, ChangeScene change)
    {
        var player = New("Player", "Player");
        var drag = player.AddComponent<DragNShoot>();
        drag.characterDB = Database();
        drag.artworkSprite = player.AddComponent<SpriteRenderer>();
        // Engine contacts read a Collider2D from both objects, so the player and each surface it
        // can touch carries one.
        player.AddComponent<Collider2D>();
        drag.rb = player.AddComponent<Rigidbody2D>();
        drag.frictionJoint2D = player.AddComponent<FrictionJoint2D>();
        drag.frictionJoint2D2 = player.AddComponent<FrictionJoint2D>();
        drag.frictionJoint2D.enabled = drag.frictionJoint2D2.enabled = false;
        drag.minPower = new Vector2(-3, -3);
        drag.maxPower = new Vector2(3, 3);
        drag.Audio = Sound(player, "Shot");
        player.AddComponent<LineRenderer>();
        var line = player.AddComponent<TrajectoryLine>();
        player.AddComponent<Shoots>().TXTscore = New("Score").AddComponent<TextMeshProUGUI>();
        player.AddComponent<AudioScipt>().Audio = Sound(player, "Impact");
        New("Floor", "floor").AddComponent<Collider2D>();
        New("Platform", "floor2").AddComponent<Collider2D>();
        var water = New("Water");
        water.AddComponent<Collider2D>();

        var goal = New("Goal");
        goal.transform.position = new Vector3(8, 2, 0);
        // A trigger, so contacts with Goal send OnTrigger messages carrying a Collider2D instead
        // of OnCollision ones.
        goal.AddComponent<Collider2D>().isTrigger = true;
        var next = goal.AddComponent<PNL_NextLVL>();
        next.panel = drag.panelNextLVL = New("PanelNextLVL");
        next.anim = next.panel.AddComponent<Animator>();
        next.BTN_Menu = New("BTN_Menu");
        next.BTN_Restart = New("BTN_Restart");
        next.dragnshoot = drag;
        next.tl = line;
        // A hidden template; Instantiate names its copy GoalParticles(Clone).
        next.Goal = Hidden("GoalParticles").AddComponent<ParticleSystem>();
        next.waterRestart = water.AddComponent<WaterRestart>();
        next.audioSource = Sound(goal, "Goal");

        change.PanelPause = Hidden("PanelPause");
        change.BTN_Pause = New("BTN_Pause");
        change.dragnshoot = drag;
        New("MusicStop").AddComponent<StopMusic>().music = Music();
        if (scene.name == "LVL1")
        {
            var help = New("HelpAnimation");
            help.AddComponent<HelpAnimationLVL1>().HelpAnimation = help;
        }
    }
}
