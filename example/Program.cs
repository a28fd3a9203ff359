using System;
using System.Globalization;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's part. It loads scene 0, runs frames and passes the player's taps,
/// drags and the contacts in as typed commands, one a line, until the game quits.
/// </summary>
public static class Program
{
    const float Frame = 1f / 60f;
    const string Usage = "commands: click Class.Method [arg] | select Name | wait S | touch | back | drag X Y | release | "
        + "spawn Script [X Y] [field=value ...] | hit Name Other [NX NY] | trigger Name Other | offline | online | show | quit";

    public static void Main()
    {
        Start();
        Console.WriteLine("scene 0 loaded; type commands (show, quit, ...)");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                if (!Run(words)) Console.WriteLine(Usage);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                Console.WriteLine(Usage);
            }
        }
        Console.WriteLine(Application.quitRequested ? "the game quit" : "bye");
    }

    /// <summary>Loads scene 0 and runs its first frame, as the engine starts the game.</summary>
    public static void Start()
    {
        Scenes.BuildMenu();
        Engine.Step(Frame);
    }

    /// <summary>Runs one command; false when it is not one.</summary>
    public static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                string[] names = words[1].Split('.');
                var type = Script(names[0]);
                var target = Engine.Objects.Select(o => o.GetComponent(type)).First(c => c != null);
                var method = type.GetMethod(names[1]);
                var parameters = method.GetParameters();
                string argument = string.Join(" ", words.Skip(2));
                method.Invoke(target, parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
                return true;
            case "select":
                var selected = GameObject.Find(words[1]);
                if (selected?.GetComponent<Button>()?.interactable == false)
                    Console.WriteLine(words[1] + " is disabled");
                else
                    EventSystem.current.SetSelectedGameObject(selected);
                return true;
            case "wait":
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame);
                for (int i = 0; i < frames; i++) Engine.Step(Frame);
                return true;
            case "touch":
                Input.tapped = true;
                Engine.Step(Frame);
                return true;
            case "back":
                Input.escape = true;
                Engine.Step(Frame);
                return true;
            case "drag":
            case "release":
                var joystick = Engine.Objects.Select(o => o.GetComponent<Joystick>()).First(j => j != null);
                var pointer = new PointerEventData(EventSystem.current);
                if (words[0] == "release")
                {
                    Input.held = false;
                    joystick.OnPointerUp(pointer);
                    return true;
                }
                pointer.position = new Vector2(Number(words[1]), Number(words[2]));
                if (Input.held) joystick.OnDrag(pointer);
                else joystick.OnPointerDown(pointer);
                Input.held = true;
                return true;
            case "spawn":
                var obstacle = Scenes.Make(words[1]);
                var script = obstacle.AddComponent(Script(words[1]));
                var settings = words.Skip(2).Where(w => w.Contains('=')).Select(w => w.Split('='));
                var position = words.Skip(2).Where(w => !w.Contains('=')).Select(Number).ToArray();
                if (position.Length == 2) obstacle.transform.position = new Vector3(position[0], position[1], 0f);
                foreach (var setting in settings)
                {
                    var field = script.GetType().GetField(setting[0]);
                    field.SetValue(script, Convert.ChangeType(setting[1], field.FieldType, CultureInfo.InvariantCulture));
                }
                Scenes.Wire(script);
                Engine.Awake();
                Engine.Start();
                return true;
            case "hit":
            case "trigger":
                var one = GameObject.Find(words[1]);
                var other = GameObject.Find(words[2]) ?? Scenes.Make(words[2]);
                var colliders = (one.GetComponent<Collider2D>(), other.GetComponent<Collider2D>());
                if (words[0] == "trigger")
                {
                    one.SendMessage("OnTriggerEnter2D", colliders.Item2);
                    other.SendMessage("OnTriggerEnter2D", colliders.Item1);
                }
                else if (Physics2D.GetIgnoreCollision(colliders.Item1, colliders.Item2))
                    Console.WriteLine("collision ignored");
                else
                {
                    var normal = words.Length > 4 ? new Vector2(Number(words[3]), Number(words[4])) : Vector2.zero;
                    one.SendMessage("OnCollisionEnter2D", new Collision2D(other, new ContactPoint2D(other.transform.position, normal)));
                    other.SendMessage("OnCollisionEnter2D", new Collision2D(one, new ContactPoint2D(one.transform.position, normal * -1f)));
                }
                return true;
            case "offline":
            case "online":
                Application.internetReachability = words[0] == "online"
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return true;
            case "show":
                Show();
                return true;
        }
        return false;
    }

    static Type Script(string name) => typeof(GameController).Assembly.GetTypes().First(t => t.Name == name);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Prints what the player would see, and what was played since the last show.</summary>
    static void Show()
    {
        var game = GameController.Instance;
        var live = Engine.Objects.ToList();
        Console.WriteLine($"scene {SceneManager.loadedScene} | time {game.timeOfSurvival:0.00} | gameIsOver {game.gameIsOver} | network {Application.internetReachability}");
        var layers = typeof(GameController).GetFields().Concat(typeof(AdController).GetFields()).Concat(typeof(PurchaseController).GetFields())
            .Where(f => f.FieldType == typeof(GameObject)).Select(f => f.Name).Distinct();
        Console.WriteLine("layers shown: " + string.Join(" ", layers.Where(n => live.Any(o => o.name == n && o.activeSelf))));
        Console.WriteLine("hidden: " + string.Join(" ", live.Where(o => !o.activeSelf && (o.GetComponent<Button>() != null || o.GetComponent<Text>() != null)).Select(o => o.name)));
        Console.WriteLine("texts: " + string.Join(" | ", live.Where(o => o.activeSelf && !game.levelButtons.Any(b => b.gameObject == o))
            .Select(o => (o.name, text: o.GetComponent<Text>()?.text)).Where(t => !string.IsNullOrEmpty(t.text)).Select(t => $"{t.name}={t.text}")));
        Console.WriteLine("levels open: " + string.Join(" ", game.levelButtons.Where(b => b.interactable).Select(b => b.GetComponent<Text>().text)));
        Console.WriteLine("shop: " + string.Join(" ", live.Where(o => o.activeSelf && o.name.Contains("BallBorders")).Select(o => o.name))
            + " | unknown balls " + live.Count(o => o.activeSelf && o.name.StartsWith("UnknownImages")));
        Console.WriteLine("sprites: " + string.Join(" ", live.Select(o => (o.name, sprite: o.GetComponent<Image>()?.sprite))
            .Where(i => i.sprite != null).Select(i => $"{i.name}={i.sprite.name}")));
        Console.WriteLine("disabled buttons: " + string.Join(" ", live.Where(o => o.activeSelf && o.GetComponent<Button>()?.interactable == false
            && !game.levelButtons.Any(b => b.gameObject == o)).Select(o => o.name)));
        Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => $"{p.Key}={p.Value}")));
        var sounds = live.Select(o => o.GetComponent<AudioSource>()).Where(a => a != null).ToList();
        Console.WriteLine("sounds: " + string.Join(" ", sounds.SelectMany(a => a.played).GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key))
            + $" | music {(game.GetComponent<AudioSource>().isPlaying ? "playing" : "paused")} at pitch {game.GetComponent<AudioSource>().pitch}");
        sounds.ForEach(a => a.played.Clear());
        var animations = live.Select(o => o.GetComponent<Animation>()).Where(a => a != null && a.played.Count > 0).ToList();
        Console.WriteLine("animations: " + string.Join(" ", animations.Select(a => a.gameObject.name + ":" + string.Join(",", a.played))));
        animations.ForEach(a => a.played.Clear());
        foreach (var o in live.Where(o => !Engine.IsKept(o)))
            Console.WriteLine($"  {o.name}{(o.activeSelf ? "" : " (hidden)")} at {o.transform.position} turned {o.transform.eulerAngles.z:0.##}"
                + (o.GetComponent<Rigidbody2D>()?.velocity is Vector2 v && v.magnitude > 0 ? $" velocity {v}" : ""));
        foreach (var notification in NotificationManager.Pending)
            Console.WriteLine("  notification: " + notification);
        Console.WriteLine("last URL opened: " + Application.openedURL);
    }
}
