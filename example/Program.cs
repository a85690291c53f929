// The host: does Unity's part for the game's scripts. It loads a scene built in code, then reads one
// command a line from standard input: call Type.Method [arg], axis Name value, frames N,
// touch A B, show [Name]. At the end of input it saves PlayerPrefs, as Unity does on quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? PlayerPrefs.FilePath;
        Engine.BuildScene = Scenes.Build;
        Engine.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "call": Call(w[1], w.Length > 2 ? w[2] : null); break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
            case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
            case "touch": Engine.Touch(Find(w[1]), Find(w[2])); break;
            case "show": Show(w.Length > 1 ? w[1] : null); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    /// <summary>A UI button: calls the public method of the scene's component of that type.</summary>
    static void Call(string target, string arg)
    {
        string[] parts = target.Split('.');
        Component script = Engine.objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (script == null) throw new ArgumentException("no " + parts[0] + " in this scene");
        MethodInfo method = script.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(script, args);
    }

    static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static void Show(string name)
    {
        if (name != null)
        {
            GameObject go = Find(name);
            MeshRenderer look = go.GetComponent<MeshRenderer>();
            Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position + " rotation " + go.transform.eulerAngles + " scale " + go.transform.localScale + (look != null && look.material != null ? " " + look.material.name : ""));
            return;
        }
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
            foreach (Text t in go.GetComponents<Text>())
                Console.WriteLine(go.name + ": " + t.text);
    }
}
