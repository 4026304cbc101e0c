// The example host does the engine's part: it builds the three scenes in code, as their scene files
// would hold them, loads MainMenu, runs its first frame, then runs the commands that the README lists.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads commands until standard input ends. A failing command, such as one missing a word,
    /// prints its message and the loop goes on.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("cannot run '" + line + "': " + e.Message); }
        }
    }

    public static void Start()
    {
        // Invariant culture makes float.Parse read "0.05" with a dot and keeps printed numbers the
        // same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.scenes["MainMenu"] = MainMenuScene;
        Engine.scenes["LevelSelection"] = LevelSelectionScene;
        Engine.scenes["Level"] = LevelScene;
        // Load builds MainMenu at once, and Step then runs its first frame, so its Start has run
        // before any command.
        Engine.Load("MainMenu");
        Engine.Step();
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject o;
        switch (w.FirstOrDefault())
        {
            case "send":
                // As a button's OnClick or the physics engine would call it.
                if (!(o = GameObject.Find(w[1]))) { Console.WriteLine("no active object " + w[1]); return; }
                // Takes the first parameter type of the first component method named by the second
                // word, so the third word can be converted to it. p stays null for a method
                // without parameters or when no component has that method.
                var p = o.comps.Select(c => Engine.Method(c, w[2])).FirstOrDefault(m => m != null)?.GetParameters().FirstOrDefault()?.ParameterType;
                // A Collision parameter is built from the named object, active or not, with its
                // position as the contact. Other types go through Convert.ChangeType, so "3"
                // becomes 3 for an int.
                o.SendMessage(w[2], p == null ? null : p == typeof(Collision) ? new Collision(Named(w[3])) : Convert.ChangeType(w[3], p));
                break;
            case "wait":
                // Each second becomes 60 frames, rounded: wait 0.05 is 3 Steps and wait 0.02 is 1.
                // The count ignores Time.timeScale, which only sets how much game time each Step
                // adds.
                for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0; i--) Engine.Step();
                break;
            case "move":
                if ((o = Named(w[1])) != null) o.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                break;
            case "show":
                if ((o = Named(w[1])) == null) return;
                Console.WriteLine($"{o.name} active={o.activeSelf} position={o.transform.position} forward={o.transform.forward}");
                // Lists public fields and properties declared on Behaviour or a subclass, so
                // enabled and script fields appear while name and transform do not. Objects print
                // by name, and values of other types are dropped.
                foreach (var c in o.comps)
                    Console.WriteLine("  " + c.GetType().Name + ":" + string.Concat(c.GetType().GetMembers()
                        .Where(m => typeof(Behaviour).IsAssignableFrom(m.DeclaringType))
                        .Select(m => (m.Name, v: m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo q ? q.GetValue(c) : null))
                        .Where(m => m.v is bool or float or int or string or Vector3 or UnityEngine.Object)
                        .Select(m => $" {m.Name}={(m.v is UnityEngine.Object u ? u.name : m.v)}")));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // Any object of the scene, active or not.
    static GameObject Named(string name)
    {
        var o = Engine.objects.Find(g => g.name == name);
        if (o == null) Console.WriteLine("no object " + name);
        return o;
    }

    /// <summary>
    /// SetActive comes last. It does nothing for an active object, and it makes an inactive one
    /// inactive before any component is added, so AddComponent does not wake them.
    /// </summary>
    static GameObject Obj(string name, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    // Admob, Loading and its slider stand in every scene.
    static GameObject Common()
    {
        Obj("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        var loading = Obj("Loading", false);
        var slider = Obj("LoadingSlider");
        slider.AddComponent<Slider>();
        loading.AddComponent<LoadingScreen>().UiSlider = slider;
        return loading;
    }

    static void MainMenuScene()
    {
        var loading = Common();
        Obj("MainMenu").AddComponent<MainMenu>().Loading = loading;
    }

    static void LevelSelectionScene()
    {
        var loading = Common();
        var selection = Obj("LevelSelection").AddComponent<LevelSelection>();
        selection.Loading = loading;
        // Buttons start locked, so the scene's own script decides which become interactable.
        selection.btns = Enumerable.Range(1, 10).Select(i => Obj("Button" + i).AddComponent<Button>()).ToArray();
        foreach (var b in selection.btns) b.interactable = false;
    }

    static void LevelScene()
    {
        var loading = Common();
        var ui = Obj("UiManager").AddComponent<UiManager>();
        ui.Loading = loading;
        // A MainMenu made with new only supplies its RateUsUrl initializer. It is on no object, so
        // it never runs.
        ui.rateUrl = new MainMenu().RateUsUrl;
        ui.Timer = 60;
        // Each name is both the object's name and a UiManager field, set by reflection. These
        // panels start hidden, and those in the next loop start shown.
        foreach (var n in "PauseDialogue GameOver LevelComplete Hud Explosion Flywarning HeliBusted FuelWarning".Split())
            typeof(UiManager).GetField(n).SetValue(ui, Obj(n, false));
        foreach (var n in "AlertDialog TopBar Arrow FlyingArrow WingsOn WingsOff".Split())
            typeof(UiManager).GetField(n).SetValue(ui, Obj(n));
        ui.WingsOn.AddComponent<Animation>();
        ui.WingsOff.AddComponent<Animation>();
        ui.Levels = Enumerable.Range(1, 10).Select(i => Obj("Level" + i, false)).ToArray();
        ui.TimeSlider = Obj("TimeSlider").AddComponent<Slider>();
        ui.FuelBar = Obj("FuelBar").AddComponent<Slider>();
        // maxValue must come first: Slider clamps value to maxValue, which starts at 1, so setting
        // 100 earlier would leave 1.
        ui.FuelBar.maxValue = 100;
        ui.FuelBar.value = 100;
        var toggle = Obj("FlyToggle");
        ui.FlyToggle = toggle.AddComponent<Button>();
        toggle.AddComponent<Image>();
        toggle.AddComponent<Animator>().enabled = false;
        ui.Fly_on = new Sprite { name = "fly_on" };
        ui.Fly_of = new Sprite { name = "fly_off" };
        ui.TimerLabel = Obj("TimerLabel").AddComponent<Text>();
        var player = Obj("Player", tag: "Player");
        ui.FlyingCar = Obj("FlyingCar", false);
        ui.FlyingCar.AddComponent<HelicopterController>();
        // The camera starts 5 up and 10 back from the player at the origin, and CamFollow keeps
        // that offset.
        ui.Camera = Obj("Camera", y: 5, z: -10).AddComponent<CamFollow>();
        // Set before the first Step, because CamFollow.Start reads target then.
        ui.Camera.target = player.transform;
        ui.Arrow.AddComponent<LookAtPoint>().gManager = ui;
        Obj("FinalPoint", tag: "finalpoint", x: 30, z: 40);
        var police = Obj("Police");
        police.AddComponent<Light>();
        police.AddComponent<SirenLight>();
        Obj("Chaser", z: -20).AddComponent<AfterMove>();
        // Three corners shared by the map and the walker: (10,0,0), (10,0,10) and (0,0,10).
        var ways = new[] { Obj("Way1", x: 10), Obj("Way2", x: 10, z: 10), Obj("Way3", z: 10) }.Select(g => g.transform).ToArray();
        Obj("Map").AddComponent<MappingClass>().Ways = ways;
        Obj("Walker", x: -5).AddComponent<MoveCivillian>().Points = ways;
        var rescue = Obj("Rescue", x: -20);
        rescue.AddComponent<Animator>();
        rescue.AddComponent<CivillianBehaviour>();
        Obj("HoldPoint", tag: "holdpoint", x: -20, y: 10);
        var spawn = Obj("SpawnPoint", x: 50, z: 50).transform;
        spawn.rotation = Quaternion.Euler(0, 90, 0);
        Obj("Cylinder").AddComponent<CylinderBehaviour>().SpawnPoint = spawn;
        Obj("CutsceneCamera", y: 20).AddComponent<StoppingCamera>().ISheld = Obj("Held");
        Obj("Spinner").AddComponent<translatee>().RotationSpeedY = 1;
    }
}
