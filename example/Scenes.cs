using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the engine loads them from the project: scene 0 is the menu with the
/// controllers, every other index a level.
/// </summary>
public static class Scenes
{
    /// <summary>Array fields the scene fills, with their lengths.</summary>
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
    {
        ["UnknownImages"] = PurchaseController.numberOfBalls,
        ["priceBallBorders"] = PurchaseController.numberOfBalls / 2,
        ["taskBallBorders"] = PurchaseController.numberOfBalls / 2,
    };

    /// <summary>Menu objects that start hidden besides the layers: the closed options.</summary>
    static readonly string[] hiddenAtStart = { "HelpButton", "MusicButton", "soundsButton", "PrivacyPolicyButton" };

    public static void BuildMenu()
    {
        Type[] controllers =
        {
            typeof(NotificationExample), typeof(SoundController), typeof(AnimationController), typeof(AdController),
            typeof(PurchaseController), typeof(IAPController), typeof(GameController), typeof(EventSystem),
        };
        var behaviours = controllers.Select(type => new GameObject(type.Name).AddComponent(type)).ToList();
        behaviours.OfType<SoundController>().Single().gameObject.AddComponent<AudioSource>();
        var game = behaviours.OfType<GameController>().Single();
        game.gameObject.AddComponent<AudioSource>().Play(); // the music plays on awake
        game.levelButtons = new Button[30];
        for (int i = 0; i < game.levelButtons.Length; i++)
        {
            var button = Make("Level" + (i + 1));
            button.AddComponent<Text>().text = (i + 1).ToString();
            game.levelButtons[i] = button.AddComponent<Button>();
        }
        foreach (var behaviour in behaviours)
            Wire(behaviour);
        var layers = behaviours.SelectMany(b => Fields(b).Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(b)));
        foreach (var layer in layers.Concat(hiddenAtStart.Select(GameObject.Find)))
            layer.SetActive(layer == game.Background || layer == game.EntranceLayer);
        foreach (var gameObject in Engine.Objects)
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        SceneManager.sceneBuilder = BuildLevel;
        Engine.Awake();
    }

    public static void BuildLevel(int level)
    {
        var joystick = Make("Joystick").AddComponent<FixedJoystick>();
        Wire(joystick);
        joystick.background.sizeDelta = new Vector2(200f, 200f);
        var ball = Make("Ball").AddComponent<BallControlScript>();
        ball.joystick = joystick;
        Wire(ball);
        Wire(Make("Ball2").AddComponent<Ball2MovingScript>());
        Make("Border");
    }

    /// <summary>An object carrying the components the scripts look up on it.</summary>
    public static GameObject Make(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.AddComponent<Collider2D>();
        gameObject.AddComponent<Animation>();
        gameObject.AddComponent<Image>();
        return gameObject;
    }

    /// <summary>
    /// Points every empty public object field at the live object named after the field, or at a
    /// new one, and fills the known arrays, as the scene's references do.
    /// </summary>
    public static void Wire(Component behaviour)
    {
        foreach (var field in Fields(behaviour).Where(f => f.GetValue(behaviour) == null))
        {
            if (field.FieldType.IsArray && arrayLengths.TryGetValue(field.Name, out int length))
            {
                var items = Array.CreateInstance(field.FieldType.GetElementType(), length);
                for (int i = 0; i < length; i++)
                    items.SetValue(Part(field.Name + i, field.FieldType.GetElementType()), i);
                field.SetValue(behaviour, items);
            }
            else if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(behaviour, Part(field.Name, field.FieldType));
        }
    }

    static object Part(string name, Type type)
    {
        var gameObject = GameObject.Find(name) ?? Make(name);
        if (type == typeof(GameObject))
            return gameObject;
        return gameObject.GetComponent(type) ?? gameObject.AddComponent(type);
    }

    static IEnumerable<FieldInfo> Fields(Component behaviour) =>
        behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
}
