// Stand-in for the Unity engine's services: Time, Input, Screen, Application, PlayerPrefs, Resources,
// audio (AudioClip, AudioSource; no sound output, a log of what starts), GUI labels, Debug, Social and
// the inspector attributes. Not the engine: each member does what the scripts rely on and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 1f / 60f;
        internal static double m_Time;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Always one sixtieth of a second because Advance steps fixed frames; Unity reports the
        /// measured real frame time.
        /// </summary>
        public static float unscaledDeltaTime => FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = FrameTime * timeScale;
            m_Time += deltaTime;
        }

        internal static void Reset()
        {
            m_Time = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> m_Keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static bool m_Pressed, m_WasPressed;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always read as up, unlike Unity, which
        /// tracks them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && m_Pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && m_Pressed && !m_WasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !m_Pressed && m_WasPressed;

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(m_Keys);
            m_Keys.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            m_WasPressed = m_Pressed;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, where Unity reports the current screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, Android, LinuxPlayer
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        /// <summary>
        /// Gives Russian for a Russian UI culture and English for every other culture, while Unity
        /// reports the actual system language.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        /// <summary>
        /// Always a Linux player outside the editor, unlike Unity, where these report the running
        /// platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static int loadedLevel => Engine.ActiveScene;
        public static string loadedLevelName => Engine.Scenes[Engine.ActiveScene].name;
        public static int levelCount => Engine.Scenes.Count;

        public static bool CanStreamedLevelBeLoaded(int levelIndex) => levelIndex >= 0 && levelIndex < Engine.Scenes.Count;
        public static bool CanStreamedLevelBeLoaded(string levelName) => Engine.Scenes.Exists(s => s.name == levelName);

        public static void Quit() => EngineHost.QuitRequested = true;
    }

    /// <summary>Kept in memory; Save writes them to a file in the local application-data folder, read back at first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "playerprefs.txt");

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
                        data[key] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                    }
                return data;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Data.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetFloat(string key, float value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) => Data.Remove(key);
        public static void DeleteAll() => Data.Clear();
    }

    /// <summary>Assets come from the Resources folder copied beside the program; a .wav file is an AudioClip.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.wav", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => clips.TryGetValue(f, out AudioClip c) ? c : clips[f] = AudioClip.FromWav(f)).ToArray<Object>();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromWav(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int byteRate = 1, dataSize = 0;
            for (int pos = 12; pos + 8 <= b.Length; pos += 8 + BitConverter.ToInt32(b, pos + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, pos + 16);
                if (id == "data") dataSize = BitConverter.ToInt32(b, pos + 4);
            }
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)dataSize / byteRate };
        }
    }

    /// <summary>Plays its clip as unscaled time passes and stops at the end; each start is logged for the host.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip;
            if (isPlaying) Log(clip, volume);
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Log(oneShot, volume * volumeScale);

        static void Log(AudioClip c, float v) =>
            EngineHost.AudioLog.Add(c.name + " " + v.ToString("0.##", CultureInfo.InvariantCulture));

        internal void Advance(float delta)
        {
            if (!isPlaying) return;
            time += delta;
            if (time >= clip.length) Stop();
        }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static int depth { get; set; }

        /// <summary>
        /// Only adds the text to Engine.Labels; the rect and style are ignored and nothing is
        /// drawn, unlike Unity's label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Labels.Add(text);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Social
    {
        /// <summary>No user is signed in, so the report always fails.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }
}
