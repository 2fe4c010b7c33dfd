// The host's part: runs the scene's frames, 60 a second, and the commands typed on standard input
// (README.md lists them). --data DIR sets persistentDataPath. The program ends on quit, at the end of
// the input, or when the app calls Application.Quit.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using EasyAR;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    private const float Frame = 1f / 60f;
    private static bool quit;

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        int data = Array.IndexOf(args, "--data");
        if (data >= 0)
        {
            Application.persistentDataPath = args[data + 1];
        }
        Application.quitting += () => quit = true;
        Application.sceneBuilder = index => SceneBuilder.Build();
        SceneBuilder.Build();

        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        while (!quit)
        {
            // Typed input runs in real time; piped input lets time pass only on wait, key and mouse.
            if (commands.TryTake(out string command, Console.IsInputRedirected ? -1 : 0))
            {
                Run(command.Trim());
            }
            else
            {
                EngineLoop.Step(Frame);
                Thread.Sleep(16);
            }
        }
    }

    private static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string arg = words.Length > 1 ? words[1] : null;
        GameObject target = arg == null ? null : EngineLoop.Find(arg);
        if (target == null && "click press release type move collide inspect".Split(' ').Contains(words[0]))
        {
            Console.WriteLine("no object " + arg);
            return;
        }
        switch (words[0])
        {
            case "click":
                EngineLoop.Pointer(target, "down");
                EngineLoop.Pointer(target, "up");
                EngineLoop.Pointer(target, "click");
                break;
            case "press":
                EngineLoop.Pointer(target, "down");
                break;
            case "release":
                EngineLoop.Pointer(target, "up");
                break;
            case "type":
                target.GetComponent<InputField>().text = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2);
                break;
            case "key":
                Input.PressKey(arg);
                EngineLoop.Step(Frame);
                Input.ReleaseKey(arg);
                break;
            case "hold":
                Input.PressKey(arg);
                break;
            case "unhold":
                Input.ReleaseKey(arg);
                break;
            case "axis":
                Input.SetAxis(arg, Number(words[2]));
                break;
            case "mouse":
                Input.PressMouse(int.Parse(arg));
                EngineLoop.Step(Frame);
                break;
            case "see":
                CameraDeviceBehaviour.See(arg);
                break;
            case "lose":
                CameraDeviceBehaviour.Lose(arg);
                break;
            case "move":
                target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "collide":
                EngineLoop.Collide(target, EngineLoop.Find(words[2]));
                break;
            case "wait":
                Wait(Number(arg));
                break;
            case "show":
                Show();
                break;
            case "inspect":
                Inspect(target);
                break;
            case "quit":
                quit = true;
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs the frames of that many seconds at once; a frame waits for the answers of pending requests.
    /// </summary>
    private static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame) && !quit; i++)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (WWW.Pending > 0 && waited.Elapsed.TotalSeconds < 10)
            {
                Thread.Sleep(1);
            }
            EngineLoop.Step(Frame);
        }
    }

    /// <summary>
    /// The screen: the active UI objects, with their texts and values.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("[screen]");
        foreach (GameObject root in EngineLoop.Objects.Where(o => o.transform.parent == null))
        {
            Show(root.transform, 0);
        }
        Console.WriteLine("[end]");
    }

    private static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        if (t is RectTransform)
        {
            string line = new string(' ', depth * 2) + t.name;
            line += t.GetComponent<Text>() != null ? " text=\"" + t.GetComponent<Text>().text + "\"" : "";
            line += t.GetComponent<InputField>() != null ? " input=\"" + t.GetComponent<InputField>().text + "\"" : "";
            line += t.GetComponent<Button>() != null ? " button" : "";
            line += t.GetComponent<Image>() != null ? " image fill=" + Value(t.GetComponent<Image>().fillAmount) : "";
            line += t.GetComponent<Slider>() != null ? " slider value=" + Value(t.GetComponent<Slider>().value) : "";
            RawImage raw = t.GetComponent<RawImage>();
            line += raw != null ? " texture=" + (raw.texture == null ? "none" : raw.texture.width + "x" + raw.texture.height) : "";
            Console.WriteLine(line);
            depth++;
        }
        foreach (Transform child in EngineLoop.Objects.Select(o => o.transform).Where(c => c.parent == t))
        {
            Show(child, depth);
        }
    }

    /// <summary>
    /// An object's position, rotation, activity, and each component's fields.
    /// </summary>
    private static void Inspect(GameObject go)
    {
        Console.WriteLine(go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " localPosition="
            + go.transform.localPosition + " rotation=" + go.transform.eulerAngles);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            StringBuilder line = new StringBuilder("  " + c.GetType().Name + ":");
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    string value = Value(f.GetValue(c));
                    if (value != null)
                    {
                        line.Append(" " + f.Name.Replace("<", "").Replace(">k__BackingField", "") + "=" + value);
                    }
                }
            }
            Console.WriteLine(line);
        }
    }

    private static string Value(object value)
    {
        switch (value)
        {
            case null: return "null";
            case string s: return "\"" + s + "\"";
            case UnityEngine.Object o: return o == null ? "null" : o.name;
            case IDictionary d: return "{" + string.Join(",", d.Keys.Cast<object>().Select(k => k + ":" + Value(d[k]))) + "}";
            case Vector2 v: return v.ToString();
            case Vector3 v: return v.ToString();
            case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
            case bool b: return b.ToString();
            default: return null;
        }
    }
}
