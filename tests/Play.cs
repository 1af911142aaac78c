// Test helpers: start a level as the Player does, from a clean state, and drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
    public static StringWriter output;

    static Play()
    {
        foreach (Type t in typeof(GameGUI).Assembly.GetTypes())
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
        }
    }

    /// <summary>Loads a level from the game's start values, runs its first frame and captures the output.</summary>
    public static void Start(int level, string garage = "GarageCarSelectScript", string race = "OneWay", string car = "Murcilago")
    {
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
        Engine.Reset();
        AdsManager.requests.Clear();
        UnityEngine.Random.seed = 7;
        output = new StringWriter();
        Console.SetOut(output);
        GameControl.RaceType = race;
        GameControl.PlayerCar = car;
        Program.Host(garage, level);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    public static void Seconds(float s) => Frames((int)Math.Round(s / 0.02f));

    public static GuiEntry Gui(string texture) => Engine.gui.FirstOrDefault(e => e.texture == texture);
    public static bool Shows(string texture) => Gui(texture) != null;
    public static string[] Labels => Engine.gui.Where(e => e.kind == "Label").Select(e => e.text).ToArray();

    /// <summary>Clicks the middle of the GUI control drawn with that texture.</summary>
    public static void Click(string texture)
    {
        GuiEntry e = Gui(texture) ?? throw new InvalidOperationException("not drawn: " + texture);
        Engine.Click(e.rect.x + e.rect.width / 2, e.rect.y + e.rect.height / 2);
        Engine.Frame();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    public static int Ads(string what) => AdsManager.requests.GetValueOrDefault(what);

    public static object Field(object o, string name) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    /// <summary>A traffic car cloned from its prefab, as the race's pools are, in the player's lane at z.</summary>
    public static GameObject Spawn(Transform model, float z)
    {
        var car = (Transform)UnityEngine.Object.Instantiate(model, Vector3.zero, Quaternion.identity);
        car.position = new Vector3(GameControl.CarPosCenter, GameControl.CarPosY, z);
        return car.gameObject;
    }

    public static Collision Hit(Collider self, Collider other) =>
        new Collision { contacts = new[] { new ContactPoint { point = other.transform.position, thisCollider = self, otherCollider = other } } };
}

/// <summary>Every test fails on a script exception logged while it ran.</summary>
public abstract class GameTests : IDisposable
{
    public void Dispose() => Assert.Empty(Engine.exceptions);
}
