using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for each test, as the program does, and drives it with the host's
/// typed commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest() => Start();

    /// <summary>A fresh install, then the given saved state, then the program's start.</summary>
    protected static void Start(Action savedState = null)
    {
        Engine.Reset();
        GameController.Instance = null;
        AdController.Instance = null;
        SoundController.Instance = null;
        AnimationController.Instance = null;
        PurchaseController.Instance = null;
        IAPController.Instance = null;
        NotificationExample.Instance = null;
        typeof(IAPController).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        savedState?.Invoke();
        Program.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Assert.True(Program.Run(command.Split(' ')), command);
    }

    protected static GameController Game => GameController.Instance;
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static int Balance => PlayerPrefs.GetInt("PlayerBalance");
    protected static List<string> Sounds => SoundController.Instance.GetComponent<AudioSource>().played;
    protected static Vector3 PositionOf(string name) => GameObject.Find(name).transform.position;

    /// <summary>Picks an open level's button, waits for it to load and taps to start.</summary>
    protected static void PlayLevel(int level) =>
        Do($"select Level{level}", "click GameController.LoadLevel", "wait 1", "touch");

    protected static void KillBall() => Do("spawn BadEdge", "hit Ball BadEdge");

    protected static void DieAt(float seconds)
    {
        Game.timeOfSurvival = seconds;
        KillBall();
    }

    protected static void Replay() => Do("click GameController.RestartScene", "wait 1", "touch");
}
