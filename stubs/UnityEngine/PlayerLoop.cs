// Stand-in for Unity's player loop (UnityEngine, UnityEngine.SceneManagement): frames, delayed callbacks and scene loads.
// PlayerLoop is the stand-in's own: the example drives it as Unity's player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float due, Action action)> later = new List<(float, Action)>();
        internal static string sceneToLoad;

        // Game seconds a frame lasts.
        public static float frameTime = 0.05f;

        // Set once Application.Quit has run.
        public static bool quit;

        // Builds the scene of a name; the example sets it.
        public static Action<string> buildScene;

        public static IEnumerable<GameObject> Roots => roots.Select(t => t.gameObject).ToArray();

        // Every object of the scene, active or not, parents before their children.
        public static IEnumerable<GameObject> All => Roots.SelectMany(Tree);

        internal static List<GameObject> Active => All.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        // Runs the action at the end of the first frame by which that much game time has passed.
        public static void After(float seconds, Action action) => later.Add((Time.time + seconds, action));

        public static void Send(string message, object arg = null)
        {
            foreach (var g in Active) foreach (var c in g.components.ToArray()) c.Call(message, arg);
        }

        public static void Frame()
        {
            if (sceneToLoad != null) LoadScene();
            // New components start in the order they were made.
            foreach (var c in Active.SelectMany(g => g.components).Where(c => !c.started).OrderBy(c => c.order).ToList())
            {
                c.started = true;
                c.Call("Start");
            }
            foreach (var c in Active.SelectMany(g => g.components).ToList())
                if (c.gameObject.activeInHierarchy) c.Call("Update");
            foreach (var c in coroutines.ToArray())
                if (!c.owner.gameObject.activeInHierarchy || !c.Step()) coroutines.Remove(c);
            foreach (var l in later.Where(l => l.due <= Time.time).ToList())
            {
                later.Remove(l);
                Guard(l.action);
            }
            Time.time += Time.deltaTime;
            Input.NextFrame();
        }

        static void LoadScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var g in Roots.Where(g => !g.kept)) Object.Destroy(g);
            buildScene(name);
        }

        // Logs an exception from game code and goes on, as Unity does.
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            catch (Exception e) { Debug.Log(e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads on the next frame, as Unity's does.
        public static void LoadScene(string sceneName) => PlayerLoop.sceneToLoad = sceneName;
    }
}
