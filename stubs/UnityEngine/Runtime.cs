// Stand-in for the rest of the Unity API the scripts call (UnityEngine): time, logging, player
// prefs, application, resources, audio, animation, renderers, the camera, the network address,
// coroutine waits and web requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>The frames' own lengths, whatever timeScale is.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static IReadOnlyDictionary<string, object> all => values;

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.RequestLevel(index);
        public static void Quit() { Console.WriteLine("[app] quit"); Engine.quitRequested = true; }
        public static void OpenURL(string url) => Console.WriteLine("[app] open " + url);
    }

    public static class Resources
    {
        /// <summary>The folder of the game's art; set by the host.</summary>
        public static string root;
        static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        /// <summary>A texture named after the file when root/path.png exists, else null.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Texture2D t)) return t;
            if (root == null || !File.Exists(Path.Combine(root, path + ".png"))) return null;
            return loaded[path] = new Texture2D { name = Path.GetFileName(path) };
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public AudioClip clip;
        /// <summary>There is no sound device here, so nothing is heard.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        string[] clips = new string[0];
        [NonSerialized] List<AnimationState> states;

        List<AnimationState> States => states ??= clips.Select(n => new AnimationState { name = n }).ToList();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips = clips.Append(newName).ToArray();
            States.Add(new AnimationState { name = newName });
        }

        public bool Play(string animation)
        {
            if (States.All(s => s.name != animation))
            {
                Debug.Log($"The animation state {animation} could not be played because it couldn't be found!");
                return false;
            }
            return true;
        }

        public IEnumerator GetEnumerator() => States.GetEnumerator();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera mainCamera => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>A pinhole projection from the camera's transform; screen y counts up from the bottom.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);
            float depth = Math.Abs(p.z) < 1e-4f ? 1e-4f : p.z;
            return new Vector3(Screen.width / 2f + p.x / depth * focal, Screen.height / 2f + p.y / depth * focal, p.z);
        }
    }

    public struct NetworkPlayer
    {
        public string ipAddress;
    }

    public static class Network
    {
        /// <summary>This machine's first non-loopback IPv4 address, else 0.0.0.0.</summary>
        public static NetworkPlayer player => new NetworkPlayer
        {
            ipAddress = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))
                ?.ToString() ?? "0.0.0.0"
        };
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public void AddField(string fieldName, int i) => fields[fieldName] = i.ToString();
    }

    /// <summary>
    /// A web request, answered by the handler the host registered for the URL's host name; any other
    /// host answers with an error and no text, as a machine without network would.
    /// </summary>
    public class WWW
    {
        internal static readonly Dictionary<string, Func<string, IDictionary<string, string>, string>> handlers =
            new Dictionary<string, Func<string, IDictionary<string, string>, string>>();

        public string text { get; } = "";
        public string error { get; }

        public WWW(string url, WWWForm form)
        {
            var uri = new Uri(url);
            if (!handlers.TryGetValue(uri.Host, out var handler)) { error = "Couldn't resolve host " + uri.Host; return; }
            try { text = handler(uri.AbsolutePath, form.fields); }
            catch (Exception e) { error = e.Message; }
        }
    }
}
