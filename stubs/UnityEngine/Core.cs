// Stand-in for Unity's core types and services (UnityEngine): maths, time, input, camera, screen, application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);

        public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is excluded, as in Unity.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time { get; internal set; }

        public static float deltaTime => PlayerLoop.frameTime * timeScale;
    }

    public enum KeyCode { Escape = 27, W = 119, Home = 278, Menu = 319 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // Stand-in: the key is down in the next frame and comes up in the frame after.
        public static void Press(KeyCode key) => down.Add(key);

        internal static void NextFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            return new Vector3((p.x / Screen.width - 0.5f) * width, (p.y / Screen.height - 0.5f) * height, p.z);
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width = 1080, height = 1920;

        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "stand-in-device";
    }

    public static class Application
    {
        // The folder from PERSISTENT_DATA_PATH, else one under the temporary folder.
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "rewardgame", "files");

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Sends OnApplicationQuit, keeps PlayerPrefs and ends the run.
        public static void Quit()
        {
            if (PlayerLoop.quit) return;
            PlayerLoop.Send("OnApplicationQuit");
            PlayerPrefs.Save();
            PlayerLoop.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("[Browser] " + url);
    }
}
