// Stand-in of the Unity engine's static services (Time, Input, Application, Screen, Debug, WWW,
// AsyncOperation) and inspector attributes: only what the game's scripts and the example call. The
// host sets the device's values through EngineHost.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since the host started.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && EngineHost.mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            return EngineHost.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; internal set; }
    }

    public enum SystemLanguage
    {
        English,
        French,
        German,
        Spanish
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = "save";

        /// <summary>StreamingAssets beside the program.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>The device's language, from the current culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "es":
                        return SystemLanguage.Spanish;
                    case "fr":
                        return SystemLanguage.French;
                    case "de":
                        return SystemLanguage.German;
                    default:
                        return SystemLanguage.English;
                }
            }
        }

        public static void Quit()
        {
            EngineHost.quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>The engine's log, which the player does not show.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
        }
    }

    /// <summary>Reads the file at its path at once and holds nothing to release.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            text = File.Exists(url) ? File.ReadAllText(url) : "";
        }

        public bool isDone => true;
        public string text { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>A scene load: progress stops at 0.9 while allowSceneActivation is false.</summary>
    public class AsyncOperation
    {
        internal string sceneName;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public enum ForceMode
    {
        Impulse
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
