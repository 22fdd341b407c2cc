// The start, in Unity's place: builds the scenes "Menu" and "Nivel" in code, loads "Menu", then plays typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Panel names reported under "shown", kept in this order, for each one GameObject.Find sees
    /// active, as in "shown=MenuInicial,Main".
    /// </summary>
    static readonly string[] Panels = { "Menu", "MenuInicial", "Main", "Controlos", "Creditos", "Definicoes", "MenuPausa" };
    /// <summary>
    /// Set when Application.Quit raises quitting; Run checks it before reading each line, so the
    /// line after the quitting one stays unread.
    /// </summary>
    static bool quit;

    /// <summary>
    /// A static constructor runs once per process, so scenes and the quitting handler are
    /// registered once however often Start runs.
    /// </summary>
    static Program()
    {
        // Makes float.Parse read "0.5" and the status print "1.60" with a dot on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // List order is build order: Menu is index 0 and Nivel 1, which Status uses to turn
        // buildIndex back into a name.
        Engine.scenes.Add(("Menu", BuildMenu));
        Engine.scenes.Add(("Nivel", BuildNivel));
        Application.quitting += () => quit = true;
    }

    public static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        Start();
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            output.WriteLine(Step(line));
        }
    }

    // As the program begins.
    public static void Start()
    {
        // Reset because tests call Start before each test, and an earlier one may have stopped
        // time or locked the cursor.
        quit = false;
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
        // Only queues the load; the frame below applies it and runs Awake, Start and one Update.
        SceneManager.LoadScene("Menu");
        Engine.Frame([], 0, 0);
    }

    // One line: `KEY... [mouse:DX,DY] [xN]`, `click NAME`, `slider V` or `toggle on|off`.
    public static string Step(string line)
    {
        // An empty line gives no words: no command, no keys, one frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A command needs its argument, so "click" alone is just a key line. The note is "" on
        // success, a message when the target is hidden, and null for a key line.
        var note = words.Length < 2 ? null : words[0] switch
        {
            "click" => Click(words[1]),
            "slider" => Set<Slider>(slider => slider.value = float.Parse(words[1])),
            "toggle" => Set<Toggle>(toggle => toggle.isOn = words[1] == "on"),
            _ => null
        };
        // Keys are read only on key lines; each capitalised word must name a KeyCode exactly, or
        // Enum.Parse throws.
        var keys = note == null ? words.Where(w => char.IsUpper(w[0])).Select(Enum.Parse<KeyCode>).ToList() : [];
        // The first mouse:DX,DY word wins, default (0,0), and the same movement repeats on every
        // frame of the line.
        var mouse = words.Where(w => w.StartsWith("mouse:")).Select(w => w[6..].Split(',').Select(float.Parse).ToArray()).FirstOrDefault(new float[2]);
        // Frame count from the first word starting with x, default 1: "W x30" holds W for 30
        // frames, half a second at time scale 1. A command acts once, before all its frames.
        for (int i = words.Where(w => w[0] == 'x').Select(w => int.Parse(w[1..])).FirstOrDefault(1); i > 0; i--)
        {
            Engine.Frame(keys, mouse[0], mouse[1]);
        }
        // Appending a null note adds nothing.
        return Status() + note;
    }

    // A button is named after the method that it calls.
    static string Click(string name)
    {
        // Find sees only objects active in the hierarchy, so a button under a hidden panel is
        // refused, though the frame still runs.
        if (GameObject.Find(name) == null)
        {
            return " (" + name + " not shown)";
        }
        // Buttons carry no script: the first live MonoBehaviour with a public method of that name
        // gets it called with no arguments; if none has one, First throws.
        var script = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(s => s.GetType().GetMethod(name) != null);
        script.GetType().GetMethod(name).Invoke(script, null);
        return "";
    }

    static string Set<T>(Action<T> set) where T : Component
    {
        // Only live components are found, so a control answers only while its panel is active.
        var control = UnityEngine.Object.FindObjectOfType<T>();
        if (control == null)
        {
            return " (" + typeof(T).Name + " not shown)";
        }
        set(control);
        return "";
    }

    static string Status()
    {
        // For example "Nivel t=1 cursor=Locked shown=-" while playing with no menu up.
        var status = $"{Engine.scenes[SceneManager.GetActiveScene().buildIndex].name} t={Time.timeScale} cursor={Cursor.lockState} shown={List(Panels.Where(p => GameObject.Find(p) != null))}";
        var player = GameObject.Find("Player");
        // Menu builds no Player, so its status ends after the panels.
        if (player == null)
        {
            return status;
        }
        var camera = GameObject.Find("Camera");
        var npc = GameObject.Find("NPC");
        // cam is the camera's world height, 1.60 for a player centred at y 1; fov is printed in
        // whole degrees and vida comes from the NPC's Saude.
        return status + $" player={Show(player)} cam={camera.transform.position.y:0.00} fov={camera.GetComponent<Camera>().fieldOfView:0}"
            + $" anim={Bools(player, "Caminhar", "Crouch")} knife={Bools(GameObject.Find("Knife"), "isIdleBackstab", "isBackstab", "isNormalAttack")}"
            + $" npc={Show(npc)} vida={npc.GetComponent<Saude>().GetVida()} playing={List(UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name))}";
    }

    static string Show(GameObject obj) => $"({obj.transform.position.x:0.00},{obj.transform.position.y:0.00},{obj.transform.position.z:0.00})";

    /// <summary>
    /// Lists the names whose Animator bool is true, each looked up through Animator.StringToHash.
    /// </summary>
    static string Bools(GameObject obj, params string[] names) => List(names.Where(n => obj.GetComponent<Animator>().GetBool(Animator.StringToHash(n))));

    static string List(IEnumerable<string> names) => names.Any() ? string.Join(",", names) : "-";

    static void BuildMenu()
    {
        Panel(null, "Menu", "Menu_Play", "Menu_Sair").AddComponent<MenuScripts>();
    }

    static void BuildNivel()
    {
        new GameObject("GameManager").AddComponent<GameManager>();

        var canvas = new GameObject("Canvas");
        var menus = canvas.AddComponent<NivelMenuScripts>();
        var inicial = Panel(canvas, "MenuInicial");
        Panel(inicial, "Main", "Menu_IrControlos", "Menu_IrCreditos", "Menu_IrDefinicoes", "Menu_AvancarMenuInicial");
        menus.Controlos = Panel(inicial, "Controlos", "Menu_VoltarControlos");
        menus.Creditos = Panel(inicial, "Creditos", "Menu_VoltarCreditos");
        menus.Definicoes = Panel(inicial, "Definicoes", "Menu_VoltarDefinicoes");
        menus.slider = menus.Definicoes.AddComponent<Slider>();
        menus.slider.value = 60;
        var toggle = menus.Definicoes.AddComponent<Toggle>();
        // The three sub-panels start hidden, leaving Main as the only active child of MenuInicial.
        new[] { menus.Controlos, menus.Creditos, menus.Definicoes }.ToList().ForEach(panel => panel.SetActive(false));
        Panel(canvas, "MenuPausa", "Menu_Continuar", "Menu_ReiniciarNivel", "Menu_Sair");

        // The box spans x -25..75, y -1..0 and z -5..95, so the player, whose foot is 1 below its
        // centre at y 1, stands on its top.
        var ground = Child("Ground", null, new Vector3(25, -0.5f, 45));
        ground.layer = 8;
        Box(ground, new Vector3(100, 1, 100), false);

        var player = Child("Player", null, new Vector3(0, 1, 0));
        var controller = player.AddComponent<CharacterController>();
        var movimento = player.AddComponent<PlayerMovimento>();
        player.AddComponent<Animator>();
        var anims = player.AddComponent<PlayerAnims>();
        var camera = Child("Camera", player, new Vector3(0, 0.6f, 0));
        camera.AddComponent<Camera>();
        camera.AddComponent<MouseLook>().playerBody = player.transform;
        movimento.controller = controller;
        movimento.groundCheck = anims.groundCheck = Child("GroundCheck", player, new Vector3(0, -1, 0)).transform;
        // 1 << 8 is 256, a mask selecting only layer 8, Ground's layer.
        movimento.groundMask = anims.groundMask = 1 << 8;
        movimento.Camera = camera.transform;

        // Parented to the camera, so it follows the view; its box is a trigger, so it raises
        // trigger messages without taking part in ground checks.
        var knife = Child("Knife", camera, new Vector3(0.3f, -0.3f, 0.6f), "Arm");
        Box(knife, new Vector3(0.2f, 0.2f, 0.6f), true);
        var knifeScript = knife.AddComponent<KnifeScript>();
        knifeScript.StabSounds = [Sound(knife, "stab1"), Sound(knife, "stab2")];
        knifeScript.SwingSound = Sound(knife, "swing");
        knife.AddComponent<Animator>();
        knife.AddComponent<KnifeAnims>();

        var npc = Child("NPC", null, new Vector3(0, 1, 6));
        npc.AddComponent<NavMeshAgent>();
        npc.AddComponent<MovimentoNPC>();
        var saude = npc.AddComponent<Saude>();
        // The front Hitbox sits at the NPC's centre and BackHitbox 0.4 behind it; only the back
        // one carries the Hitbox script.
        Box(Child("Hitbox", npc, default, "Hitbox"), new Vector3(0.8f, 2, 0.4f), true);
        var back = Child("BackHitbox", npc, new Vector3(0, 0, -0.4f), "BackHitbox");
        Box(back, new Vector3(0.8f, 2, 0.3f), true);
        back.AddComponent<Hitbox>();
        saude.points = [Child("Respawn1", null, new Vector3(10, 1, 10)).transform, Child("Respawn2", null, new Vector3(40, 1, 60)).transform, Child("Respawn3", null, new Vector3(-10, 1, 80)).transform];

        var audio = new GameObject("AudioManagement");
        var management = audio.AddComponent<AudioManagement>();
        management.Audios = [Sound(audio, "kill1"), Sound(audio, "kill2"), Sound(audio, "kill3"), Sound(audio, "kill4")];
        management.DeathAudios = [Sound(audio, "death1"), Sound(audio, "death2")];

        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        var musicPlayer = music.AddComponent<MusicPlayer>();
        musicPlayer.clips = [new AudioClip("music1", 2), new AudioClip("music2", 3), new AudioClip("music3", 4)];
        // This is the Definicoes toggle, so "toggle on" reaches it only while that panel is shown.
        musicPlayer.toggle = toggle;
    }

    static GameObject Child(string name, GameObject parent, Vector3 at = default, string tag = "Untagged")
    {
        // at is a local position: it is the world position only when parent is null.
        var obj = new GameObject(name) { tag = tag };
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = at;
        return obj;
    }

    static GameObject Panel(GameObject parent, string name, params string[] buttons)
    {
        // A panel is tagged with its own name; each button becomes an empty child named after the
        // method Click will call.
        var panel = Child(name, parent, default, name);
        buttons.ToList().ForEach(button => Child(button, panel));
        return panel;
    }

    static void Box(GameObject obj, Vector3 size, bool trigger)
    {
        // The Collider here is an axis-aligned box; size is its full width, height and depth
        // around the object's position.
        var box = obj.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
    }

    static AudioSource Sound(GameObject obj, string clip)
    {
        // Each sound gets its own AudioSource, with a one-second clip named after it.
        var source = obj.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, 1);
        return source;
    }
}
