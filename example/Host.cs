// The example host's commands, one a line; each is followed by one frame (two when a scene loads,
// so that its scripts start). The README lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds per frame before time scaling: Frame multiplies this by Time.timeScale, so at scale
    /// 1 each frame adds 0.05 to Time.time and "wait 1" runs about twenty frames.
    /// </summary>
    public const float FrameTime = 0.05f;

    /// <summary>Starts afresh: empty preferences, the named scene loaded and its first frame run.</summary>
    public static void Boot(string scene)
    {
        // Reset runs first so that no old preferences, input or objects remain. Register adds the
        // scenes only once, because Reset keeps them. Load sends Awake and OnEnable, and the Step
        // then gives Start and Update.
        Engine.Reset();
        Scenes.Register();
        Engine.Load(scene);
        Console.WriteLine("Scene " + Engine.SceneName);
        Step();
    }

    /// <summary>Runs one command; false when it was quit.</summary>
    public static bool Execute(string line)
    {
        // The line splits into a command word and the rest, and the rest splits into its first
        // word and the remainder. For example, "set Menu MenuScript.menuOn false" gives pair[0]
        // "Menu" and value "MenuScript.menuOn false".
        var command = line.Trim().Split(' ', 2);
        var rest = command.Length > 1 ? command[1].Trim() : "";
        var pair = rest.Split(' ', 2);
        var value = pair.Length > 1 ? pair[1] : "";
        switch (command[0])
        {
            case "":
                return true;
            case "quit":
                return false;
            case "click":
                // For "click MenuScript.Play 3", the last dot gives type "MenuScript" and method
                // "Play", and "3" becomes the argument text.
                var dot = pair[0].LastIndexOf('.');
                var typeName = pair[0].Substring(0, dot);
                // An active component with that type name wins. Otherwise the object with that
                // name is the target, active or not, so a GameObject's own methods can be clicked.
                var target = (object)Active<Component>().FirstOrDefault(c => c.GetType().Name == typeName) ?? Named(typeName);
                Call(target, pair[0].Substring(dot + 1), value);
                break;
            case "key":
                // GetKeyDown sees the key only during the next frame, because Frame clears keys at
                // its end.
                Engine.PressKey(Enum.Parse<KeyCode>(rest));
                break;
            case "wait":
                for (var t = 0f; t < Parse<float>(rest); t += FrameTime) Step();
                return true;
            case "set":
                var member = value.Split(' ', 2);
                var name = member[0].Split('.');
                // The first component on the named object whose type name matches. A field of that
                // name is preferred over a property.
                var component = Named(pair[0]).GetComponents<Component>().First(c => c.GetType().Name == name[0]);
                var field = component.GetType().GetField(name[1]);
                var property = component.GetType().GetProperty(name[1]);
                if (field != null) field.SetValue(component, Convert(member[1], field.FieldType));
                else property.SetValue(component, Convert(member[1], property.PropertyType));
                break;
            case "drag":
                // The axis is set before the message so that OnMouseDrag handlers can read it
                // through Input.GetAxis. It is cleared at the end of the following Step.
                Engine.SetAxis("Mouse X", Parse<float>(rest));
                foreach (var car in Active<RotateCar>().ToList()) car.gameObject.SendMessage("OnMouseDrag");
                break;
            case "pref":
                // Integer text is stored as an int and anything else as a string, so after "pref
                // Money 500" GetInt reads 500 and GetString reads "".
                if (int.TryParse(value, out var number)) PlayerPrefs.SetInt(pair[0], number);
                else PlayerPrefs.SetString(pair[0], value);
                break;
            case "prefs":
                foreach (var p in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) Console.WriteLine(p.Key + " = " + p.Value);
                break;
            case "list":
                foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy)) Console.WriteLine(o.name + (o.GetComponent<Text>() is Text text ? ": " + text.text : ""));
                break;
            case "inspect":
                Inspect(Named(rest));
                break;
            case "load":
                // This only queues the load; the Step below loads the scene at the end of the
                // frame, prints its name and runs its first frame.
                SceneManager.LoadScene(rest);
                break;
            default:
                Console.WriteLine("Commands: click Type.Method [args], key KeyCode, wait seconds, set Object Type.member value, drag amount, pref key value, prefs, list, inspect Object, load Scene, quit");
                return true;
        }
        // Every command that breaks out of the switch gets exactly one frame; unknown commands and
        // "wait" skip this.
        Step();
        return true;
    }

    /// <summary>Runs a frame; when a scene loaded at its end, says which and runs its first frame.</summary>
    static void Step()
    {
        // Frame returns true only when a queued scene loaded at its end. The second frame gives
        // the new scene's behaviours Start and their first Update.
        if (!Engine.Frame(FrameTime)) return;
        Console.WriteLine("Scene " + Engine.SceneName);
        Engine.Frame(FrameTime);
    }

    public static IEnumerable<T> Active<T>()
    {
        // Objects must be active in the hierarchy, but the behaviours themselves may be disabled.
        return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
    }

    /// <summary>The object of that name in the loaded scene, active or not.</summary>
    public static GameObject Named(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    /// <summary>A button's call: one parameter takes the whole argument text, more take a word each.</summary>
    static void Call(object target, string methodName, string args)
    {
        // The first public method with this name, whatever its parameters.
        var method = target.GetType().GetMethods().First(m => m.Name == methodName);
        var parameters = method.GetParameters();
        // With one parameter, "click X.SetName Red Car" passes "Red Car" whole; with more
        // parameters, each space-separated word fills one.
        var words = parameters.Length == 1 ? new[] { args } : args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // An exception thrown inside the method is unwrapped and printed here. A conversion
            // error passes up to the command loop, which prints it.
            method.Invoke(target, parameters.Select((p, i) => Convert(words[i], p.ParameterType)).ToArray());
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    static T Parse<T>(string text)
    {
        return (T)Convert(text, typeof(T));
    }

    static object Convert(string text, Type type)
    {
        // Enums parse by member name; other types go through ChangeType with the invariant
        // culture, so "0.5" and "true" read the same in any locale.
        return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Inspect(GameObject o)
    {
        Console.WriteLine(o.name + " active=" + o.activeInHierarchy + " position=" + o.transform.position + " rotation=" + o.transform.rotation);
        // Transform is skipped because position and rotation are already on the line above.
        foreach (var c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Every public field is listed, but only properties declared below Behaviour plus
            // enabled, so inherited members such as name and gameObject are left out.
            var values = c.GetType().GetFields().Select(f => f.Name + "=" + Show(f.GetValue(c)))
                .Concat(c.GetType().GetProperties().Where(p => p.DeclaringType.IsSubclassOf(typeof(Behaviour)) || p.Name == "enabled").Select(p => p.Name + "=" + Show(p.GetValue(c))));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Show(object value)
    {
        // Arrays print element by element, for example [0, 2500, 5000]; engine objects print
        // through ToString, which gives their name.
        if (value is Array array) return "[" + string.Join(", ", array.Cast<object>().Select(Show)) + "]";
        return value == null ? "null" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
