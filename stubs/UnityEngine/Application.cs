// Stand-in for the Unity engine: the application, time, screen, input, saved preferences, web requests and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { English, Spanish, Portuguese, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Environment.Exit(0);
        }

        /// <summary>The device's browser is not here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    /// <summary>Fed by the host, for one frame at a time.</summary>
    public static class Input
    {
        internal sealed class Release { public Vector3 position; public bool touch; }
        internal static Release next, current;

        public static int touchCount => current != null && current.touch ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended, position = current.position };
        public static bool GetMouseButtonUp(int button) => button == 0 && current != null && !current.touch;
        public static Vector3 mousePosition => current != null ? current.position : Vector3.zero;
    }

    /// <summary>Kept in a file beside the program, so that they survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, string> Read() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll() => File.Delete(file);
    }

    /// <summary>
    /// An HTTP GET, done when made. Only this machine (127.0.0.1) is reached: any other host fails as an unreachable
    /// one would, without a request.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string error;
        public byte[] bytes = new byte[0];
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (!uri.IsLoopback) throw new HttpRequestException("Cannot resolve destination host " + uri.Host);
                HttpResponseMessage response = client.GetAsync(uri).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e is AggregateException ? e.InnerException : e).Message;
            }
        }

        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D(bytes);
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
