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
    /// <summary>
    /// Last text printed for each Text or InputField seen at the previous PrintChanges; an entry is
    /// dropped once its object is inactive or its text empty, so a later reappearance prints again.
    /// </summary>
    static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();

    static void Main()
    {
        // The game's texts are Chinese, so the console switches to UTF-8 before anything is
        // printed.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The scene starts as one object carrying Game and MusicManager; one frame runs and its
        // texts print before the first command is read.
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        game.AddComponent<MusicManager>();
        EngineLoop.RunFrame();
        PrintChanges();

        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo or a frame.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            // Starts at 1 so a command that fails still advances one frame before changes print.
            int frames = 1;
            try
            {
                frames = Run(line);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps whatever the called game method throws, so the inner exception is
                // printed; exception types not caught here end the program.
                Console.WriteLine("error: " + e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
            {
                Console.WriteLine("bad argument: " + e.Message);
            }
            // A quit request raised during these frames stops the rest; a wait of 0 or less runs
            // none.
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
        // Only the first space splits. The generic form is Type.Method args@path: "Foo.Bar
        // 1|x@Canvas/Panel" gives path "Canvas/Panel", call Foo and Bar, and args "1" and "x".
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
        string path = null;
        // The last @ is taken, so earlier @ signs stay in the argument; an argument of just
        // "@path" leaves no arguments.
        int at = arg == null ? -1 : arg.LastIndexOf('@');
        if (at >= 0)
        {
            path = arg.Substring(at + 1).Trim();
            arg = at == 0 ? null : arg.Substring(0, at).TrimEnd();
        }
        string[] call = parts[0].Split('.');
        // Without a path every MonoBehaviour under the roots is searched, inactive ones included;
        // with a path only components on that exact object count, and a failed Find, which already
        // printed, ends the command.
        IEnumerable<MonoBehaviour> candidates = path == null ? AllComponents<MonoBehaviour>()
            : Find(path) is GameObject go ? go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go) : null;
        if (candidates == null)
        {
            return 1;
        }
        MonoBehaviour target = call.Length == 2 ? candidates.FirstOrDefault(c => c.GetType().Name == call[0]) : null;
        Type type = target?.GetType();
        if (type == null && path == null && call.Length == 2)
        {
            // Fallback for static classes, which are abstract and sealed in metadata, in the
            // game's assembly, tried only without a path; Assembly.GetType needs a full name, so
            // only namespace-less types match by plain name.
            type = typeof(Game).Assembly.GetType(call[0]);
            type = type != null && type.IsAbstract && type.IsSealed ? type : null;
        }
        if (type == null)
        {
            Console.WriteLine(path == null ? "unknown command: " + line : "no " + call[0] + " at: " + path);
            return 1;
        }
        // A component on an inactive object accepts only a Show call.
        if (target != null && !target.gameObject.activeInHierarchy && call[1] != "Show")
        {
            Console.WriteLine("not shown: " + call[0]);
            return 1;
        }
        string[] args = arg == null ? new string[0] : arg.Split('|');
        // Instance methods are searched when a component was found, static ones otherwise; the
        // first public method with that name and argument count wins.
        MethodInfo method = type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance))
            .FirstOrDefault(m => m.Name == call[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("no such method: " + parts[0] + "(" + args.Length + " arguments)");
            return 1;
        }
        // Enum parameters take a member name or number; the rest convert with the invariant
        // culture, so decimals use a dot. Parse failures reach Main as bad arguments.
        object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = method.Invoke(target, values);
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine("= " + result);
        }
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
        // The button becomes the EventSystem selection first, so handlers that read the current
        // selection see it.
        EventSystem.current.SetSelectedGameObject(button.gameObject);
        button.onClick.Invoke();
    }

    static void Set(string assignment)
    {
        // Splitting at the first = lets the value contain = signs; the value is not trimmed.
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
        // The kinds are tried in this order and only the first one present on the object is set.
        if (OwnOf<InputField>(go) is InputField input)
        {
            input.text = value;
            // Raised by hand after the text is assigned, so listeners for the end of editing run
            // too.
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
            // Only "1" or any casing of "true" turns it on; every other value turns it off.
            toggle.isOn = value == "1" || value.ToLowerInvariant() == "true";
        }
        else if (OwnOf<ScrollRect>(go) is ScrollRect scroll)
        {
            // Sets only the vertical position and keeps the horizontal one.
            scroll.normalizedPosition = new Vector2(scroll.normalizedPosition.x, float.Parse(value, CultureInfo.InvariantCulture));
        }
        else
        {
            Console.WriteLine("nothing to set at: " + path);
        }
    }

    // A path's name#N is the N-th of the children with that name.
    static GameObject Find(string path)
    {
        string[] names = path == null ? new string[0] : path.Trim('/').Split('/');
        // The first segment goes through GameObject.Find; later segments match only direct
        // children by exact name.
        Transform t = names.Length == 0 ? null : GameObject.Find(names[0])?.transform;
        for (int i = 1; t != null && i < names.Length; i++)
        {
            int hash = names[i].LastIndexOf('#');
            int n = 1;
            // The # must follow at least one character and precede an integer, otherwise the whole
            // segment is the name. "Panel/Item#3" skips two Items and takes the third; #0 or a
            // negative number skips none.
            bool numbered = hash > 0 && int.TryParse(names[i].Substring(hash + 1), out n);
            string name = numbered ? names[i].Substring(0, hash) : names[i];
            t = Children(t).Where(c => c.gameObject.name == name).Skip(numbered ? n - 1 : 0).FirstOrDefault();
        }
        GameObject go = t?.gameObject;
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
        // GetComponentsInChildren also returns descendants and inactive components; the filter
        // keeps only those on the object itself.
        return go.GetComponentsInChildren<T>(true).FirstOrDefault(c => c.gameObject == go);
    }

    static IEnumerable<T> AllComponents<T>() where T : Component
    {
        return EngineLoop.Roots.SelectMany(root => root.GetComponentsInChildren<T>(true));
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild);
    }

    static string PathOf(Transform t)
    {
        if (t.parent == null)
        {
            return t.gameObject.name;
        }
        // Builds paths that Find reads back: a suffix appears only when earlier siblings share the
        // name, so the first of three Items is plain Item and the third is Item#3.
        int before = Children(t.parent).TakeWhile(c => c != t).Count(c => c.gameObject.name == t.gameObject.name);
        return PathOf(t.parent) + "/" + t.gameObject.name + (before == 0 ? "" : "#" + (before + 1));
    }

    // Prints every Text (and InputField) in an active object whose text changed or that has just come into view.
    static void PrintChanges()
    {
        HashSet<Component> visible = new HashSet<Component>();
        IEnumerable<(Component, string)> texts = AllComponents<Text>().Select(t => ((Component)t, t.text))
            .Concat(AllComponents<InputField>().Select(f => ((Component)f, f.text)));
        foreach ((Component text, string value) in texts)
        {
            // Empty text counts as not shown, so text that is cleared and later refilled prints
            // again.
            if (!text.gameObject.activeInHierarchy || string.IsNullOrEmpty(value))
            {
                continue;
            }
            visible.Add(text);
            if (!shown.TryGetValue(text, out string old) || old != value)
            {
                // Newlines become " | " so each text stays on one output line.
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
