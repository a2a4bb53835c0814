// Starts the example as the player starts the game, types the commands and gives back what it printed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using System.Threading;

sealed class Phone
{
    // This phone's data folder, which holds the PlayerPrefs and Main's save file.
    public readonly string Data = Path.Combine(Path.GetTempPath(), "rewardgame-tests", Guid.NewGuid().ToString("N"), "files");

    // Where the game's requests go: no ad-config answer unless a test starts the server.
    public string Proxy = "http://127.0.0.1:9";

    public static readonly string[] Tour = { "Main ShowFirstTutorial", "Main ShowSecondTutorial", "Main ShowThirdTut", "Main ShowFourthTut", "Main StartGame" };

    // Today's number, as Main counts the days.
    public static int Today => (DateTime.Today - DateTime.MinValue).Days;

    string SaveFile => Path.Combine(Data, "bitcoincash106.dat");

    // One run of the game; a "sleep MS" line is the player pausing, not a command.
    public string Play(params string[] commands) => Play(null, commands);

    // The player waits for ready (if any) before the first command.
    string Play(Action ready, string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = Data;
        start.Environment["http_proxy"] = Proxy;
        using var game = Process.Start(start);
        var output = game.StandardOutput.ReadToEndAsync();
        ready?.Invoke();
        foreach (var c in commands)
            if (c.StartsWith("sleep ")) Thread.Sleep(int.Parse(c.Substring(6)));
            else game.StandardInput.WriteLine(c);
        game.StandardInput.Close();
        if (!game.WaitForExit(120000)) game.Kill();
        return output.Result;
    }

    // One run with the ad-config server answering body; the player waits until the game's thread has had its answer.
    public string PlayServed(string body, params string[] commands)
    {
        using var server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "AdConfigServer.dll") + " " + body + " 0") { RedirectStandardOutput = true });
        Proxy = "http://" + server.StandardOutput.ReadLine().Split(' ')[2];
        var served = server.StandardOutput.ReadLineAsync();
        string output = Play(() => { served.Wait(60000); Thread.Sleep(300); }, commands);
        server.Kill();
        Xunit.Assert.StartsWith("served GET", served.Result);
        return output;
    }

    // A player who has seen the tour and had today's reward, with this many clicks to go.
    public Phone Returning(int clicksNeed = 1000000, Action<DataToSave> change = null)
    {
        var save = new DataToSave { firstStart = false, lastDailyRewardDay = Today };
        change?.Invoke(save);
        Write(save);
        SetPrefs(("WAS_TUT", "1"), ("ddCl", (clicksNeed * 0.65f).ToString("R")));
        return this;
    }

    public void Write(DataToSave save)
    {
        Directory.CreateDirectory(Data);
        using var file = File.Create(SaveFile);
        new BinaryFormatter().Serialize(file, save);
    }

    public DataToSave Saved()
    {
        using var file = File.OpenRead(SaveFile);
        return (DataToSave)new BinaryFormatter().Deserialize(file);
    }

    public Dictionary<string, string> Prefs()
    {
        string path = Path.Combine(Data, "playerprefs.json");
        return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
    }

    public void SetPrefs(params (string key, string value)[] values)
    {
        var prefs = Prefs();
        foreach (var (key, value) in values) prefs[key] = value;
        Directory.CreateDirectory(Data);
        File.WriteAllText(Path.Combine(Data, "playerprefs.json"), JsonSerializer.Serialize(prefs));
    }

    // The count that the flip counter shows on the last screen.
    public static int Counter(string output) => int.Parse(Last(output, "counter: "));

    // The rest of the last line that starts with the prefix (after indentation).
    public static string Last(string output, string prefix) =>
        output.Split('\n').Select(l => l.Trim()).Last(l => l.StartsWith(prefix)).Substring(prefix.Length);
}
