// Stand-in for the rest of the engine that the game calls: time, screen, input, camera, PlayerPrefs
// (kept in a file), Application, Resources, Debug, sound, sprites, materials and the editor-only
// drawing (nothing is drawn). Plain C#, set up and driven by Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1500;
        public static int height { get; internal set; } = 1000;
    }

    public enum KeyCode { None, Escape }

    /// <summary>Input for the current frame, set by the host before it runs the frame.</summary>
    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode keyDown, keyUp;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }
        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && keyUp == key; }

        /// <summary>For the host: the touch at a screen pixel for the next frame.</summary>
        public static void SetTouch(float x, float y, bool isDown, bool isHeld, bool isUp)
        {
            mousePosition = new Vector3(x, y, 0);
            down = isDown; held = isHeld; up = isUp;
        }

        /// <summary>For the host: a key pressed (or let go) in the next frame.</summary>
        public static void SetKey(KeyCode pressed, KeyCode released) { keyDown = pressed; keyUp = released; }

        internal static void Clear() { down = up = false; keyDown = keyUp = KeyCode.None; }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main { get { return (Camera)Host.FindAll(typeof(Camera)).FirstOrDefault(); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
    }

    /// <summary>Kept in memory and in a file under persistentDataPath, read at first use.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                {
                    string key = p.Name.Substring(2);
                    switch (p.Name[0])
                    {
                        case 'i': values[key] = p.Value.GetInt32(); break;
                        case 'f': values[key] = p.Value.GetSingle(); break;
                        default: values[key] = p.Value.GetString(); break;
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var file = Values.ToDictionary(p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:") + p.Key, p => p.Value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static bool isEditor { get { return false; } }
        /// <summary>At the end of the frame every object not kept is destroyed and the scene is built.</summary>
        public static void LoadLevel(int index) { Host.RequestScene(index); }
        public static void LoadLevel(string name) { Host.RequestScene(name); }
        public static void OpenURL(string url) { Host.Log("OpenURL: " + url); }
        public static void Quit() { Host.Log("Application.Quit"); Host.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>A prefab the host registered (or its component of the type), else a text file
        /// of that name from the Resources folder that ships with the game; null when none.</summary>
        public static Object Load(string path, Type type)
        {
            var prefab = Host.Prefab(path);
            if (prefab != null)
            {
                return type.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(type);
            }
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Path.Combine(Host.ResourcesPath, path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Host.TypedArray(type, Host.FindAllOfTypeAll(type)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    /// <summary>Plays its clip for the clip's length (or for ever when looping); with no clip
    /// nothing plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private float startTime;
        public bool isPlaying { get { return playing && clip != null && (loop || Host.realTime - startTime < clip.length); } }
        public void Play() { if (clip == null) return; playing = true; startTime = Host.realTime; }
        public void Stop() { playing = false; }
    }

    /// <summary>Nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>One material; the first read of materials gives the renderer its own copy.</summary>
    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        private bool copied;

        public Material[] materials
        {
            get
            {
                if (!copied) sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", color = sharedMaterial.color };
                copied = true;
                return new[] { sharedMaterial };
            }
        }
    }

    public class Texture : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Shader
    {
        public static void WarmupAllShaders() { }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { set { } }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Nothing is drawn; the labels of the last frame are kept for the host to read.</summary>
    public static class GUILayout
    {
        internal static readonly List<string> labels = new List<string>();
        public static IReadOnlyList<string> Labels { get { return labels; } }
        public static void Label(string text) { labels.Add(text); }
    }
}
