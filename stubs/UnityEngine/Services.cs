// Stand-in for Unity's services: Application, PlayerPrefs (a file in persistentDataPath), Resources (files under
// src/Assets/Resources copied to the build output, and the prefabs the host registers), Debug, Input (keys the host
// presses; no touches), Screen, LayerMask, RenderSettings, SceneManager, assets (TextAsset, Texture, AudioClip, Material).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        private static string _persistentDataPath;
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath
        {
            get { return _persistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Snowboard"); }
            set { _persistentDataPath = value; PlayerPrefs.Reload(); }
        }
        /// <summary>
        /// Does nothing, unlike Unity, where Quit closes the player.
        /// </summary>
        public static void Quit() { }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { _values = null; }
        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) _values[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                }
                return _values;
            }
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        /// <summary>
        /// The file is written only here, whereas Unity also saves PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) { _registered[path] = asset; }

        public static Object Load(string path)
        {
            Object o;
            if (_registered.TryGetValue(path, out o) || _loaded.TryGetValue(path, out o)) return o;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Images load as a 1 by 1 Texture2D with no pixels, unlike Unity, which loads the
            // image itself.
            if (ext == ".png" || ext == ".jpg" || ext == ".tga") o = new Texture2D { name = Path.GetFileName(path) };
            else o = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            _loaded[path] = o;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static readonly List<string> History = new List<string>();
        public static Action<string> Printer = Console.WriteLine;
        public static void Log(object message) { History.Add("" + message); Printer("" + message); }
        /// <summary>
        /// Logged exactly like Log, with no error marking as in Unity.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        /* the host presses a key for the next frame */
        public static void Press(KeyCode key) { _pressed.Add(key); }
        internal static void EndFrame() { _pressed.Clear(); }
        public static bool GetKey(KeyCode key) { return _pressed.Contains(key); }
        /// <summary>
        /// Same as GetKey here: a pressed key counts for one frame only, whereas Unity's GetKey
        /// stays true while the key is held and GetKeyDown is true only on its first frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return _pressed.Contains(key); }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "no touches"); }
        public static float GetAxis(string name) { return 0f; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public struct LayerMask
    {
        private static readonly List<string> _layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            // An unknown name is added as a new layer, unlike Unity, which returns -1 for it.
            if (!_layers.Contains(layerName)) _layers.Add(layerName);
            return _layers.IndexOf(layerName);
        }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Color fogColor;
        public static Material skybox;
    }

    public static class Shader
    {
        public static void WarmupAllShaders() { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;
        public TextAsset(byte[] bytes) { _bytes = bytes; }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        public byte[] bytes { get { return _bytes; } }
        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture { }

    /* a blank clip: the host names it */
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
        /// <summary>
        /// Always 1 second whatever the clip, unlike Unity's real clip length.
        /// </summary>
        public float length { get { return 1f; } }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and returns the text unchanged, unlike Unity, which draws an editable area
        /// and returns the edited text.
        /// </summary>
        public static string TextArea(Rect position, string text) { return text; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
