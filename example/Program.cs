using UnityEngine;

/// <summary>
/// Starts the game and reads one command a line until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.realTime = true;
        Host.Launch();
        Host.Wait(1f);
        string line;
        while (!EngineHost.quit && (line = System.Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
