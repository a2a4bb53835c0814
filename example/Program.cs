// The example: plays Unity's part, builds scene "1", runs frames and takes the player's commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using StartApp;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game without Unity: every scene load goes through Scene.Build, with a 500 ms pause
/// before each load after the first. Main builds scene "1", runs one frame, then reads lines until
/// input ends or PlayerLoop.quit is set. Each line that is not blank or a # comment is echoed,
/// handed to Run, and followed by as many frames as Run returns. Run either handles a keyword or
/// sends a message to a named object, and screen prints the active tree through Print and the flip
/// digits through Shown.
/// </summary>
static class Program
{
    static void Main()
    {
        bool first = true;
        PlayerLoop.buildScene = name =>
        {
            // A scene load takes time on a phone; the game's save thread writes meanwhile.
            if (!first) Thread.Sleep(500);
            first = false;
            Scene.Build(name);
        };
        PlayerLoop.buildScene("1");
        PlayerLoop.Frame();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            int frames = 1;
            // frames stays 1 when Run throws a format or argument error, so a bad command still
            // advances one frame; other exceptions are not caught here.
            try { frames = Run(line); }
            catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("bad command: " + e.Message); }
            for (int i = 0; i < frames && !PlayerLoop.quit; i++) PlayerLoop.Frame();
        }
        Application.Quit();
    }

    // Runs one command; returns how many frames follow it.
    static int Run(string line)
    {
        string[] w = line.Split(' ', 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "type":
                string[] p = rest.Split(' ', 2);
                var field = GameObject.Find(p[0])?.GetComponent<InputField>();
                if (field == null) Console.WriteLine("no input field " + p[0]);
                else field.text = p.Length > 1 ? p[1] : "";
                return 1;
            case "key":
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                return 1;
            case "wait":
                // Seconds become whole frames, rounded up, and subtracting 0.001 keeps float error
                // from adding a frame: with a 0.25 s frame, wait 1 gives ceil(3.999) = 4, and wait
                // 0 gives 0 frames.
                return (int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / PlayerLoop.frameTime - 0.001);
            case "net":
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return 1;
            case "earn":
                OfferWallPlayer.earned = int.Parse(rest);
                return 1;
            case "screen":
                foreach (var root in PlayerLoop.Roots) Print(root, 0);
                Console.WriteLine("banner: " + (StartAppWrapper.bannerShown ? "shown" : "hidden"));
                var manager = PlayerLoop.All.Select(g => g.GetComponent<CounterManager>()).FirstOrDefault(c => c != null);
                // The counters are stored ones digit first, so reversing them prints the number
                // most significant digit first, one Shown face per digit.
                if (manager != null)
                    Console.WriteLine("counter: " + string.Concat(Enumerable.Reverse(manager.counters).Select(c => Shown(c.GetComponent<CountertScr>()))));
                return 1;
        }
        // A leading count repeats the message, so "3 Main OnClick" sends OnClick to Main three
        // times; without a number TryParse leaves 0, so times is reset to 1 and line is kept.
        if (int.TryParse(w[0], out int times)) line = rest;
        else times = 1;
        string[] m = line.Split(' ', 3);
        var target = GameObject.Find(m[0]);
        if (target == null)
        {
            Console.WriteLine("no object " + m[0]);
            return 1;
        }
        // A third word is passed as the object of that name when one exists among all objects, or
        // else as the plain string; with fewer words the argument is null.
        object arg = m.Length < 3 ? null : (object)PlayerLoop.All.FirstOrDefault(g => g.name == m[2]) ?? m[2];
        for (int i = 0; i < times; i++) target.SendMessage(m.Length > 1 ? m[1] : "", arg);
        return 1;
    }

    // The face turned to the player: the one with a digit whose next face (txt1→txt2→txt3→txt4→txt1) is empty.
    static string Shown(CountertScr c)
    {
        string[] f = new[] { c.txt1, c.txt2, c.txt3, c.txt4 }.Select(t => t.GetComponent<Text>().text).ToArray();
        // Faces "", "7", "", "" give 7, because index 1 is non-empty and index 2 is empty; all
        // faces empty, or all non-empty, give "?".
        return Enumerable.Range(0, 4).Where(i => f[i] != "" && f[(i + 1) % 4] == "").Select(i => f[i]).FirstOrDefault() ?? "?";
    }

    static void Print(GameObject g, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!g.activeSelf) return;
        string s = new string(' ', 2 * depth) + g.name;
        var text = g.GetComponent<Text>();
        var image = g.GetComponent<Image>();
        var sprite = image?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
        if (text != null && text.text != "") s += " \"" + text.text + "\"";
        if (sprite != null) s += " sprite " + sprite.name;
        foreach (var c in new[] { text?.color, image?.color })
            if (c is Color k && (k.r, k.g, k.b, k.a) != (1f, 1f, 1f, 1f)) s += " colour " + k;
        if (!g.transform.localPosition.Equals(default(Vector3))) s += " at " + g.transform.localPosition;
        if (!g.transform.localScale.Equals(new Vector3(1, 1, 1))) s += " scale " + g.transform.localScale;
        if (g.transform is RectTransform r && !r.anchoredPosition.Equals(default(Vector2))) s += " anchored " + r.anchoredPosition;
        if (g.GetComponent<CountertScr>() is CountertScr digit) s += " digit " + Shown(digit);
        Console.WriteLine(s);
        for (int i = 0; i < g.transform.childCount; i++) Print(g.transform.GetChild(i).gameObject, depth + 1);
    }
}
