// Stand-in for Unity's assets and built-in components (UnityEngine): resources, sprites, animation, sound, particles, prefs, JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // A sprite is a blank placeholder named after the path's last part; a GameObject is the registered prefab,
        // else a blank placeholder.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite)) return new Sprite(path.Substring(path.LastIndexOf('/') + 1));
            if (systemTypeInstance != typeof(GameObject)) return null;
            if (!prefabs.ContainsKey(path)) Register(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
            return prefabs[path];
        }

        // Stand-in: makes the object a prefab asset under that path; it leaves the scene.
        public static void Register(string path, GameObject prefab)
        {
            prefab.asset = true;
            PlayerLoop.roots.Remove(prefab.transform);
            prefabs[path] = prefab;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            bounds.size = new Vector3(width, height);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute) Console.WriteLine("[Sound] " + clip?.name);
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime;

        void Awake() => startTime = Time.time;

        public bool isPlaying => Time.time < startTime + duration;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string parameter, object value, float length, string method)> clipEvents = new List<(string, object, float, string)>();

        public float speed = 1;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;

        public void SetBool(string name, bool value) => Set(name, value);

        public void SetInteger(string name, int value) => Set(name, value);

        public void Play(string stateName) { }

        // Stand-in: a clip that starts when the parameter is set to the value and, after its length, sends its event.
        public void AddClipEvent(string parameter, object value, float length, string method) => clipEvents.Add((parameter, value, length, method));

        void Set(string name, object value)
        {
            // An inactive object's Animator is not playing: the change is ignored and no clip runs, as in Unity.
            if (!gameObject.activeInHierarchy) return;
            parameters[name] = value;
            foreach (var e in clipEvents)
                if (e.parameter == name && e.value.Equals(value))
                    PlayerLoop.After(e.length, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(e.method); });
        }
    }

    // Kept in persistentDataPath/playerprefs.json: read at first use, written by Save (the example saves when the run ends).
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (path != file)
                {
                    file = path;
                    prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);

        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void Save()
        {
            var p = Prefs;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(p));
        }
    }

    // Real JSON of public fields.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
