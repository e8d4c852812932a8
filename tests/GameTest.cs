using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the scene that example/ builds as if the game had just been started: a fresh
/// save, fresh statics and a fixed seed. Web requests go to a board replacement on loopback.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Points the game's requests at a board replacement of the test's choosing.
    /// </summary>
    protected static readonly WebProxy proxy = new WebProxy("http://127.0.0.1:" + new Board(0).Port);

    static GameTest()
    {
        HttpClient.DefaultProxy = proxy;
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json"));
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Launch();
    }

    /// <summary>
    /// As a new process: the game's static fields start empty again.
    /// </summary>
    protected static void Launch()
    {
        foreach (Type type in typeof(Player).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !field.FieldType.IsValueType && field.FieldType != typeof(string))
                {
                    field.SetValue(null, null);
                }
            }
        }
        UnityEngine.Random.InitState(7);
        Host.Launch();
        Host.Wait(1f);
    }

    protected static SaveState State
    {
        get { return SaveManager.Instance.state; }
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the given seconds of game frames.
    /// </summary>
    protected static void WaitUntil(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; !condition(); t += Host.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            Host.Wait(Host.FrameTime);
        }
    }

    /// <summary>
    /// A save that has seen the tutorial and its first game over.
    /// </summary>
    protected static void SkipTutorial()
    {
        State.tutorialScreen = true;
        State.tutorialGameOver = true;
        SaveManager.Instance.UpdateState();
    }

    /// <summary>
    /// The run lays only platforms of these pool tags.
    /// </summary>
    protected static void Track(params string[] tags)
    {
        Find("PlatformGenerator").GetComponent<PlatformGenerator>().platformTags = tags;
    }

    protected static float Z
    {
        get { return Player.instance.transform.position.z; }
    }

    /// <summary>
    /// What the game prints while the action runs.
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
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Runs frames until the vehicle has hit an obstacle and stopped.
    /// </summary>
    protected static void Die()
    {
        WaitUntil(() => Player.instance.currentSpeed == 0, 60);
    }

    protected static GameObject Find(string name)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Transform>(true), t => t.gameObject.name == name).gameObject;
    }
}
