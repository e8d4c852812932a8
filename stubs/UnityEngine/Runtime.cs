// Stand-in for the Unity engine: time, input, the application, saved preferences, logging, web
// requests and the coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static double time, unscaledTime;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        None,
        D,
        Escape
    }

    public static class Input
    {
        internal static KeyCode keyDown;

        /// <summary>
        /// True during the one frame in which the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        Korean,
        Russian,
        ChineseSimplified
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static RuntimePlatform platform
        {
            // This is always LinuxPlayer, whatever machine the game runs on, whereas Unity reports
            // the platform the player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// Read from the LANG setting of the machine.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                return SystemLanguage.English;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void Quit()
        {
            EngineHost.quit = true;
        }
    }

    /// <summary>
    /// Kept in the file that the PLAYERPREFS_FILE setting names (PlayerPrefs.json in the working
    /// folder by default), so a restarted game finds its save.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; }
        }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        static void Write(Dictionary<string, string> prefs)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            // Each change is written to the file at once, whereas Unity keeps changes in memory
            // and writes them on PlayerPrefs.Save or when the application quits.
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            Dictionary<string, string> prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }

        public static void DeleteAll()
        {
            Write(new Dictionary<string, string>());
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A real HTTP GET through HttpClient, so the standard proxy setting applies.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url)
        {
            request = client.GetStringAsync(url);
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text
        {
            get { return request.IsCompletedSuccessfully ? request.Result : ""; }
        }

        public string error
        {
            get { return request.IsFaulted ? request.Exception.InnerException.Message : null; }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        object wait;
        double until;
        int frame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        /// <summary>
        /// Null waits a frame, WaitForSeconds scaled time, WaitForSecondsRealtime real time and a WWW
        /// until it is done.
        /// </summary>
        internal bool Ready
        {
            get
            {
                if (frame >= Time.frameCount) return false;
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is WaitForSecondsRealtime) return Time.unscaledTime >= until;
                if (wait is WWW www) return www.isDone;
                return true;
            }
        }

        internal void Step(MonoBehaviour owner)
        {
            frame = Time.frameCount;
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
            }
            if (!more)
            {
                owner.coroutines.Remove(this);
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds w) until = Time.time + w.seconds;
            if (wait is WaitForSecondsRealtime r) until = Time.unscaledTime + r.seconds;
        }
    }
}
