// Stand-in for the game engine's services (UnityEngine): Application, Debug, PlayerPrefs, Screen,
// Input and Resources. Resources reads the configs (path.json) and views (path.prefab) that ship in
// Resources/ beside the program; a view has one line an object: its path under the root (. is the
// root), its component types, "inactive", and member=value settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Log,
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("" + message, LogType.Log);
        }

        public static void LogError(object message)
        {
            Write("" + message, LogType.Error);
        }

        private static void Write(string message, LogType type)
        {
            Console.WriteLine(type == LogType.Error ? "ERROR: " + message : message);
            Application.Report(message, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static bool runInBackground;
        private static string dataPath;

        /// <summary>
        /// Set by the host; by default persistent/ beside the program.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath ?? Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
            set { dataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        internal static void Report(string message, LogType type)
        {
            logMessageReceived?.Invoke(message, string.Empty, type);
        }

        public static void Quit()
        {
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Set by the host: builds the scene at a build index.
        /// </summary>
        public static Action<int> sceneBuilder;

        /// <summary>
        /// The scene's objects go, but those kept on load; then the host builds scene index again.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Debug.Log("LoadLevel " + index);
            foreach (GameObject go in Scene.objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
            {
                Object.Destroy(go);
            }
            sceneBuilder?.Invoke(index);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (loadedFrom != file)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                    loadedFrom = file;
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public enum KeyCode
    {
        A,
        Escape,
    }

    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> down = new HashSet<string>();
        private static readonly HashSet<int> mouseDown = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount
        {
            get { return 0; }
        }

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKeyDown(key.ToString().ToLowerInvariant());
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>
        /// Host call: the key goes down (for the next frame) and stays held until released.
        /// </summary>
        public static void PressKey(string name)
        {
            held.Add(name);
            down.Add(name);
        }

        public static void ReleaseKey(string name)
        {
            held.Remove(name);
        }

        public static void PressMouse(int button)
        {
            mouseDown.Add(button);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!loaded.ContainsKey(path))
            {
                if (File.Exists(file + ".prefab"))
                {
                    loaded[path] = LoadView(file + ".prefab");
                }
                else if (File.Exists(file + ".json"))
                {
                    loaded[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".json") };
                }
                else
                {
                    return null;
                }
            }
            return loaded[path];
        }

        /// <summary>
        /// Builds a view as a template that is not in the scene.
        /// </summary>
        private static GameObject LoadView(string file)
        {
            var objects = new Dictionary<string, GameObject>();
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string path = tokens[0];
                Type[] types = tokens.Skip(1).Where(t => t != "inactive" && !t.Contains('=')).Select(ComponentType).ToArray();
                bool rect = types.Any(t => t == typeof(RectTransform) || t.Namespace == "UnityEngine.UI");
                GameObject go = new GameObject(path == "." ? Path.GetFileNameWithoutExtension(file) : path.Split('/').Last(), false, rect);
                objects[path] = go;
                if (path != ".")
                {
                    int cut = path.LastIndexOf('/');
                    go.transform.SetParent(objects[cut < 0 ? "." : path.Substring(0, cut)].transform, false);
                }
                foreach (Type type in types.Where(t => t != typeof(RectTransform)))
                {
                    go.AddComponent(type);
                }
                foreach (string token in tokens.Skip(1))
                {
                    if (token == "inactive")
                    {
                        go.SetActive(false);
                    }
                    else if (token.Contains('='))
                    {
                        string[] pair = token.Split('=');
                        SetMember(go, pair[0], pair[1]);
                    }
                }
            }
            return objects["."];
        }

        private static Type ComponentType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                Type found = types.FirstOrDefault(t => t != null && t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (found != null)
                {
                    return found;
                }
            }
            throw new ArgumentException("no component type " + name);
        }

        private static void SetMember(GameObject go, string member, string text)
        {
            float[] n = text.Split(',').Select(p => float.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            foreach (Component c in go.components)
            {
                FieldInfo field = c.GetType().GetField(member);
                PropertyInfo property = c.GetType().GetProperty(member);
                Type type = field?.FieldType ?? property?.PropertyType;
                if (type == null)
                {
                    continue;
                }
                object value = type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2])
                    : type == typeof(Vector2) ? new Vector2(n[0], n[1])
                    : Convert.ChangeType(n[0], type);
                if (field != null)
                {
                    field.SetValue(c, value);
                }
                else
                {
                    property.SetValue(c, value);
                }
                return;
            }
        }
    }
}
