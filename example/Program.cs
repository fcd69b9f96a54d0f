// The example host: plays Unity's part on the stand-in in stubs/. It loads the scene's objects,
// runs frames, passes a user's commands (one a line on standard input) to the UI, and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();

    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        game.AddComponent<MusicManager>();
        EngineLoop.RunFrame();
        PrintChanges();

        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            int frames = 1;
            try
            {
                frames = Run(line);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error: " + e.InnerException);
            }
            for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
            {
                EngineLoop.RunFrame();
            }
            PrintChanges();
        }
    }

    // Runs one command; returns how many frames follow it.
    static int Run(string line)
    {
        string[] parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            case "wait":
                return int.TryParse(arg, out int n) ? n : 1;
            case "click":
                Click(arg);
                return 1;
            case "set":
                Set(arg);
                return 1;
        }
        string[] call = parts[0].Split('.');
        MonoBehaviour target = call.Length == 2 ? AllComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == call[0]) : null;
        if (target == null)
        {
            Console.WriteLine("unknown command: " + line);
            return 1;
        }
        if (!target.gameObject.activeInHierarchy)
        {
            Console.WriteLine("not shown: " + call[0]);
            return 1;
        }
        int argCount = arg == null ? 0 : 1;
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == call[1] && m.GetParameters().Length == argCount);
        if (method == null)
        {
            Console.WriteLine("no such method: " + parts[0] + (argCount == 0 ? "()" : "(argument)"));
            return 1;
        }
        Type type = argCount == 0 ? null : method.GetParameters()[0].ParameterType;
        object[] args = argCount == 0 ? new object[0]
            : new[] { type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
        method.Invoke(target, args);
        return 1;
    }

    static void Click(string path)
    {
        Button button = Own<Button>(path);
        if (button == null)
        {
            return;
        }
        if (!button.gameObject.activeInHierarchy || !button.interactable)
        {
            Console.WriteLine("not pressable: " + path);
            return;
        }
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        button.onClick.Invoke();
    }

    static void Set(string assignment)
    {
        int eq = assignment == null ? -1 : assignment.IndexOf('=');
        if (eq < 0)
        {
            Console.WriteLine("usage: set PATH=VALUE");
            return;
        }
        string path = assignment.Substring(0, eq).Trim();
        string value = assignment.Substring(eq + 1);
        GameObject go = Find(path);
        if (go == null)
        {
            return;
        }
        if (OwnOf<InputField>(go) is InputField input)
        {
            input.text = value;
            input.onEndEdit.Invoke(value);
        }
        else if (OwnOf<Slider>(go) is Slider slider)
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        }
        else if (OwnOf<Dropdown>(go) is Dropdown dropdown)
        {
            dropdown.value = int.Parse(value);
        }
        else if (OwnOf<Toggle>(go) is Toggle toggle)
        {
            toggle.isOn = value == "1" || value.ToLowerInvariant() == "true";
        }
        else
        {
            Console.WriteLine("nothing to set at: " + path);
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = path == null ? null : GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no such path: " + path);
        }
        return go;
    }

    static T Own<T>(string path) where T : Component
    {
        GameObject go = Find(path);
        if (go == null)
        {
            return null;
        }
        T component = OwnOf<T>(go);
        if (component == null)
        {
            Console.WriteLine("no " + typeof(T).Name + " at: " + path);
        }
        return component;
    }

    static T OwnOf<T>(GameObject go) where T : Component
    {
        return go.GetComponentsInChildren<T>(true).FirstOrDefault(c => c.gameObject == go);
    }

    static IEnumerable<T> AllComponents<T>() where T : Component
    {
        return EngineLoop.Roots.SelectMany(root => root.GetComponentsInChildren<T>(true));
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    // Prints every Text (and InputField) in an active object whose text changed or that has just come into view.
    static void PrintChanges()
    {
        HashSet<Component> visible = new HashSet<Component>();
        IEnumerable<(Component, string)> texts = AllComponents<Text>().Select(t => ((Component)t, t.text))
            .Concat(AllComponents<InputField>().Select(f => ((Component)f, f.text)));
        foreach ((Component text, string value) in texts)
        {
            if (!text.gameObject.activeInHierarchy || string.IsNullOrEmpty(value))
            {
                continue;
            }
            visible.Add(text);
            if (!shown.TryGetValue(text, out string old) || old != value)
            {
                Console.WriteLine(PathOf(text.transform) + ": " + value.Replace("\n", " | "));
            }
            shown[text] = value;
        }
        foreach (Component gone in shown.Keys.Where(k => !visible.Contains(k)).ToList())
        {
            shown.Remove(gone);
        }
    }
}
