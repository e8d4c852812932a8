/*
 * Drives the running game from text commands: Run splits a line into a verb and an argument, then
 * dispatches to methods that click buttons, press the current vehicle's touch areas, press keys,
 * advance time, or print texts and positions. Game time moves only inside Wait, which steps
 * EngineHost one fixed frame at a time. Tap and Key each step a frame after their input, so the
 * game reads it before the next command.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: launches the scene, runs frames of 1/60 s and turns commands into input, as
/// the player loop and the event system would.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// When set, each frame also takes its 1/60 s on the wall clock.
    /// </summary>
    public static bool realTime;

    public static void Launch()
    {
        EngineHost.Launch(Scene.Build);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / FrameTime rounded to nearest: 1 s gives 60 frames, 0.01 s
        // gives 1 (0.6 rounds up) and 0.005 s gives 0. Checking EngineHost.quit means no frame
        // runs once the game has quit.
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !EngineHost.quit; i++)
        {
            long start = Stopwatch.GetTimestamp();
            EngineHost.Frame(FrameTime);
            // Only the rest of the frame's 1/60 s is slept. A frame whose own work took longer
            // gets no sleep, so the loop then falls behind the wall clock.
            TimeSpan left = TimeSpan.FromSeconds(FrameTime) - Stopwatch.GetElapsedTime(start);
            if (realTime && left > TimeSpan.Zero)
            {
                Thread.Sleep(left);
            }
        }
    }

    /// <summary>
    /// Only an active, interactable button takes the click.
    /// </summary>
    public static bool Click(string name)
    {
        // Inactive objects are searched too, and sorting on !active puts active matches first.
        // With duplicate names, such as the two popups' PopupOk, the active one wins; an inactive
        // match only serves to report why nothing was clicked.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>(true).Where(b => b.gameObject.name == name).OrderBy(b => !b.gameObject.activeInHierarchy).FirstOrDefault();
        if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
        {
            Console.WriteLine(name + " is not clicked: " + (button == null ? "no such button" : !button.gameObject.activeInHierarchy ? "inactive" : "not interactable"));
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// Presses the current vehicle's jump area and releases it a frame later.
    /// </summary>
    public static void Tap()
    {
        // Release follows only a successful press, one frame later, so the game sees the jump area
        // down for exactly one frame.
        if (Press(true, true))
        {
            Wait(FrameTime);
            Press(true, false);
        }
    }

    public static void Hold()
    {
        Press(false, true);
    }

    public static void Release()
    {
        Press(false, false);
    }

    static bool Press(bool jumpArea, bool down)
    {
        if (Player.instance == null)
        {
            Console.WriteLine("no vehicle to control");
            return false;
        }
        // The jump area is the vehicle's tapControl and the duck area is its holdControl; Hold
        // leaves the duck area down until Release.
        TouchControls area = jumpArea ? Player.instance.tapControl : Player.instance.holdControl;
        if (down)
        {
            area.OnPointerDown(null);
        }
        else
        {
            area.OnPointerUp(null);
        }
        return true;
    }

    public static void Key(string name)
    {
        // Enum.TryParse also accepts a number, so "97" parses but then fails the ToString check
        // and is rejected; only an exact member name passes.
        if (!Enum.TryParse(name, out KeyCode key) || key == KeyCode.None || key.ToString() != name)
        {
            Console.WriteLine("no key the game reads: " + name);
            return;
        }
        EngineHost.PressKey(key);
        Wait(FrameTime);
    }

    public static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Only active Text objects are listed, and newlines are escaped so each text stays on
            // one output line.
            Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
        }
    }

    public static void Where(string name)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.gameObject.name == name))
        {
            Console.WriteLine(name + " " + t.position + (t.gameObject.activeInHierarchy ? "" : " inactive"));
        }
    }

    public static void Run(string line)
    {
        // Splitting at the first space keeps the rest of the line whole as the argument; a blank
        // line gives the verb "", which is ignored below.
        string[] parts = line.Trim().Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click": Click(arg); break;
            case "tap": Tap(); break;
            case "hold": Hold(); break;
            case "release": Release(); break;
            case "key": Key(arg); break;
            case "focus": EngineHost.Focus(arg == "on"); break;
            case "wait":
                // Invariant culture makes "0.5" parse the same under any system locale.
                if (float.TryParse(arg, CultureInfo.InvariantCulture, out float seconds))
                {
                    Wait(seconds);
                }
                else
                {
                    Console.WriteLine("wait takes a number of seconds: " + line);
                }
                break;
            case "show": Show(); break;
            case "where": Where(arg); break;
            case "": break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }
}
