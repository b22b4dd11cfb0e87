/*
 * Base for the xunit tests. Its constructor runs once per test and resets the static state the
 * game reads at start: the preference file, the time scale, the pause flag, the device model and
 * the network. It then loads the scene through Program.Start. Helpers pass text commands to
 * Program.Run and read the scene back by object name or tag; GameObject.Find sees only active
 * objects, so a hidden panel counts as not shown. Parallel test runs are turned off for the
 * assembly because all of this state is static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the example starts (fresh PlayerPrefs file, scene loaded) and drives the
/// game with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Start("Desktop", true);
    }

    protected static void Start(string device, bool online)
    {
        // A fresh temp file is used, and setting FilePath drops the cached values, so no
        // preference carries over from an earlier test.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        // Reset because a test can end paused or on the game-over screen, where timeScale is 0.
        Time.timeScale = 1;
        UIGameControllerScript.Paused = false;
        SystemInfo.deviceModel = device;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Program.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    protected static void StartRun()
    {
        Run("click Player StartButtonAction", "wait 7");
    }

    /// <summary>
    /// What the game and the stand-ins write while the action runs.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so that an action that throws does not leave later output
            // captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        // This throws if the object is inactive or missing, because Find then returns null.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool Playing(string source)
    {
        return GameObject.Find(source).GetComponent<AudioSource>().isPlaying;
    }

    protected static int Coins
    {
        get { return PlayerPrefs.GetInt("TotalCoins"); }
    }

    protected static PlayerMovement Player
    {
        get { return GameObject.Find("Player").GetComponent<PlayerMovement>(); }
    }

    protected static float PlayerZ
    {
        get { return Player.transform.position.z; }
    }

    protected static GameObject[] Tagged(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    protected static float Angle(string name)
    {
        return GameObject.Find(name).transform.eulerAngles.z;
    }

    /// <summary>
    /// The signed turn from one z angle to another, in degrees.
    /// </summary>
    protected static float Turned(float from, float to)
    {
        // Adding 540 keeps the remainder positive, and the result falls in [-180, 180). For
        // example, from 350 to 10 gives (-340 + 540) % 360 - 180 = 20.
        return ((to - from) % 360 + 540) % 360 - 180;
    }
}
