// The start: a console program that does the Unity player's part and no more. It sets the paths
// (dataPath is src/, persistentDataPath the folder in PLAYER_DATA, by default player/data),
// boots the game with the boot scene's objects, then runs the player loop in real time.
// Each line typed is a tap of the player: "NAME METHOD" sends METHOD to the active object NAME,
// "escape" presses the back key. It ends on Application.Quit or after the seconds of game time
// given as its argument.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.PositiveInfinity;
        string src = FindSrc();
        string data = Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(src, "..", "player", "data");
        UnityHost.Reset(src, Path.GetFullPath(data));
        UnityHost.Scenes["Boot"] = BuildBootScene;
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene " + scene.name);

        var taps = new BlockingCollection<string>();
        new Thread(() => { for (string line; (line = Console.ReadLine()) != null;) taps.Add(line); }) { IsBackground = true }.Start();

        UnityHost.Boot("Boot");
        Stopwatch clock = Stopwatch.StartNew();
        while (Time.time < seconds && !UnityHost.QuitRequested)
        {
            while (taps.TryTake(out string tap)) Tap(tap.Trim());
            UnityHost.Step();
            int ahead = (int)(Time.time * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    public static void BuildBootScene()
    {
        new GameObject("KrakenController").AddComponent<KrakenController>();
        var loader = new GameObject("sceneloader");
        loader.AddComponent<SceneLoader>();
        loader.AddComponent<cargarapida>();
        new GameObject("Language Manager").AddComponent<LanguageManager>();
        var cookies = new GameObject("Cookies");
        cookies.SetActive(false);
        var privacy = new GameObject("Privacy");
        privacy.AddComponent<privacyCheck>();
        FirstInit first = new GameObject("FirstInit").AddComponent<FirstInit>();
        first.cookies = cookies;
        first.privacy = privacy;
    }

    static void Tap(string line)
    {
        if (line == "") return;
        if (line == "escape") { UnityHost.PressKey(KeyCode.Escape); return; }
        int split = line.LastIndexOf(' ');
        GameObject target = split < 0 ? null : GameObject.Find(line.Substring(0, split));
        if (target == null) Console.WriteLine("no active object for: " + line);
        else target.SendMessage(line.Substring(split + 1));
    }

    static string FindSrc()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources"))) return Path.Combine(dir.FullName, "src");
        throw new DirectoryNotFoundException("src/Resources not found above " + AppContext.BaseDirectory);
    }
}
