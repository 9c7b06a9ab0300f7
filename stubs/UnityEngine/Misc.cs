// Stand-in for the rest of the engine the scripts call: Resources, Application, Input, Camera, Screen, Animator, audio, PlayerPrefs, WaitForSeconds and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The assets the host puts under Resources: prefabs and placeholder textures.</summary>
    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Engine.Prefab(go);
            assets[path] = asset;
        }

        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>At the end of the frame the scene ends and the host builds the named one.</summary>
        public static void LoadLevel(string name) { Engine.nextScene = name; }
    }

    public enum KeyCode { Space, Q }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Called by the host: the key is down in the next frame.</summary>
        public static void Press(KeyCode key) { down.Add(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }

        public static int height { get { return 480; } }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

        /// <summary>Orthographic projection onto the whole screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(d.x / w * Screen.width + Screen.width / 2f, d.y / h * Screen.height + Screen.height / 2f, d.z);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { flags[name] = value; }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Path.GetTempPath(), "PlayerPrefs.txt");
        static SortedDictionary<string, string> values = new SortedDictionary<string, string>();

        public static void SetInt(string key, int value) { values[key] = value.ToString(); }

        public static void SetString(string key, string value) { values[key] = value; }

        /// <summary>Writes every value as a key=value line.</summary>
        public static void Save() { File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value)); }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class HideInInspector : Attribute
    {
    }
}
