// The start: hosts the game on the engine stand-in, loads level 0 and reads one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>The host name the game's online scores go to; its calls are answered in-process.</summary>
    public const string ScoreoidHost = "api.scoreoid.com";

    public static int Main(string[] args)
    {
        string garage = "GarageCarSelectScript";
        // Arguments come in flag-value pairs. An unknown flag, or a flag with no value after it
        // such as "--race" alone, prints the usage and exits with 2.
        for (int i = 0; i < args.Length; i += 2)
        {
            if (i + 1 < args.Length && args[i] == "--race") GameControl.RaceType = args[i + 1];
            else if (i + 1 < args.Length && args[i] == "--garage") garage = args[i + 1];
            else { Console.Error.WriteLine("usage: Player [--race OneWay|TwoWay|TimeTrial] [--garage NAME]"); return 2; }
        }
        // Level 0 is loaded and one frame run before the first command, so its scripts have
        // already had Start.
        Host(garage, 0);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty items are dropped, so a blank or all-space line is skipped.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { if (!Run(w)) break; }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + line + " (" + e.Message + ")");
            }
        }
        return 0;
    }

    /// <summary>Registers the levels and the Scoreoid replacement, loads the level and runs its first frame.</summary>
    public static void Host(string garage, int level)
    {
        Levels.Register(garage);
        // Each Host call makes a new ScoreoidServer, so players and scores start empty.
        Engine.RegisterHost(ScoreoidHost, new ScoreoidServer().Handle);
        Engine.LoadLevel(level);
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same in every locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                int n = int.Parse(w[1]);
                for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
                Console.WriteLine($"[frame {Engine.frameCount}] level {Application.loadedLevel}, time {Time.time:0.00} s");
                break;
            // Click and key run a frame at once so the input is seen. Hold, axis, tilt and touch
            // only set state that lasts until changed.
            case "click": Engine.Click(F(w[1]), F(w[2])); Engine.Frame(); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
            case "hold": Engine.Hold(F(w[1]), F(w[2])); break;
            case "release": Engine.Release(); break;
            case "axis": Engine.Axis(w[1], F(w[2])); break;
            case "tilt": Engine.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
            case "touch": Engine.Touch(F(w[1]), F(w[2])); break;
            case "untouch": Engine.Untouch(); break;
            case "screen":
                foreach (GuiEntry e in Engine.gui) Console.WriteLine(e);
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.all.OrderBy(p => p.Key)) Console.WriteLine($"{p.Key} = {p.Value}");
                break;
            case "show":
                // Without a name it lists active root objects; with one, every active object of
                // that name at any depth.
                foreach (GameObject go in Engine.sceneObjects.Where(g => g.activeInHierarchy && (w.Length < 2 ? g.transform.parent == null : g.name == w[1])))
                    Console.WriteLine($"{go.name} at {go.transform.position}" + (go.rigidbody ? $" speed {go.rigidbody.velocity.magnitude:0.0}" : ""));
                break;
            case "send": Send(w); break;
            case "quit": return false;
            default: Console.WriteLine("? " + w[0]); break;
        }
        return true;
    }

    /// <summary>Calls a method, or starts a coroutine, on each script of the object, as a UI binding would.</summary>
    static void Send(string[] w)
    {
        GameObject target = GameObject.Find(w[1]);
        if (!target) { Console.WriteLine("no active object " + w[1]); return; }
        bool called = false;
        foreach (MonoBehaviour b in target.GetComponents(typeof(MonoBehaviour)))
        {
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == w[2] && x.GetParameters().Length == (w.Length > 3 ? 1 : 0));
            if (m == null) continue;
            object[] args = w.Length > 3 ? new[] { Convert(w[3], m.GetParameters()[0].ParameterType) } : new object[0];
            // Through Engine.Call, a method returning IEnumerator starts as a coroutine, and its
            // exceptions are logged rather than thrown.
            Engine.Call(b, w[2], args);
            called = true;
        }
        if (!called) Console.WriteLine($"no method {w[2]} on {w[1]}");
    }

    /// <summary>
    /// Enum names match case-sensitively, and strings pass as they are. Other types go through
    /// ChangeType, so "3" becomes 3 for an int parameter.
    /// </summary>
    static object Convert(string s, Type type) =>
        type.IsEnum ? Enum.Parse(type, s) : type == typeof(string) ? s : System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
}
