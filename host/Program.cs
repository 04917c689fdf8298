// The start: plays Unity's part for the game (first scene, frames, input) and reads what a player does from standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float AfterCommand = 0.5f;   // seconds run after each command so its results show

    static string s_LastScreen;
    static Vector3 s_Pointer = new Vector3(Screen.width / 2, Screen.height / 2, 0f);   // the mouse, for drag

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        foreach (string a in args)
        {
            if (a == "--online")
            {
                AldeniaManager.Online = true;   // the SDK answers that there is internet
            }
            else
            {
                Console.WriteLine("usage: host [--online]   (commands on standard input; 'help' lists them)");
                return 2;
            }
        }

        GameScenes.Register();
        GameScenes.Start();
        Run(Frames.Step);
        PrintScreen();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (!Run(line))
            {
                break;
            }
        }
        Frames.Quit();
        return 0;
    }

    // one command; false: quit
    static bool Run(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0].ToLowerInvariant();
        string arg = parts.Length > 1 ? parts[1] : null;
        switch (cmd)
        {
            case "quit":
                return false;
            case "wait":
                float seconds;
                if (arg == null || !float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
                {
                    Help();
                    return true;
                }
                Wait(seconds);
                PrintScreen(true);
                return true;
            case "click":
                if (arg == null)
                {
                    Help();
                    return true;
                }
                GameObject go = FindActive(arg);
                if (go == null)
                {
                    Console.WriteLine("no active object " + arg);
                }
                else
                {
                    Frames.Click(go);
                }
                break;
            case "press":
                if (arg == null || arg.IndexOf('.') <= 0)
                {
                    Help();
                    return true;
                }
                Press(arg.Substring(0, arg.IndexOf('.')), arg.Substring(arg.IndexOf('.') + 1));
                break;
            case "key":
                KeyCode key;
                if (arg != null && arg.Length == 1 && char.IsDigit(arg[0]))
                {
                    arg = "Alpha" + arg;   // the digit keys above the letters, as a player types them
                }
                if (arg == null || !Enum.TryParse(arg, true, out key))
                {
                    Console.WriteLine("no key " + arg);
                    return true;
                }
                Frames.KeyDown(key);
                break;
            case "type":
                if (parts.Length < 2)
                {
                    Help();
                    return true;
                }
                GameObject field = FindActive(arg);
                InputField input = field != null ? field.GetComponent<InputField>() : null;
                if (input == null)
                {
                    Console.WriteLine("no active input field " + arg);
                    return true;
                }
                input.text = parts.Length > 2 ? parts[2] : "";
                break;
            case "drag":
                string[] xy = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                float x, y;
                if (xy.Length != 3 || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    || !float.TryParse(xy[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    Help();
                    return true;
                }
                Drag(new Vector3(x, y, 0f));
                PrintScreen(true);
                return true;
            case "release":
                Frames.SetMouse(false, s_Pointer);
                break;
            default:
                Help();
                return true;
        }
        Wait(AfterCommand);
        PrintScreen(true);
        return true;
    }

    static void Help()
    {
        Console.WriteLine("commands: click NAME | press CLASS.METHOD | key NAME | type NAME TEXT | wait SECONDS | drag X Y | release | quit");
        Console.WriteLine("  drag X Y: the mouse button held, the pointer moves in a straight line from where it is to screen point X,Y");
        Console.WriteLine("  (0,0 bottom left) over 0.5 s and stays held there until release");
    }

    // the mouse held and moved to that screen point over the command's time, a step each frame
    static void Drag(Vector3 to)
    {
        Vector3 from = s_Pointer;
        int frames = (int)Math.Ceiling(AfterCommand / Frames.Step - 1e-3);
        for (int i = 0; i <= frames; i++)
        {
            s_Pointer = Vector3.Lerp(from, to, (float)i / frames);
            Frames.SetMouse(true, s_Pointer);
            Run(Frames.Step);
        }
    }

    // frames for that long; the screen is shown each second it changed (the loading bar moving, panels opening)
    static void Wait(float seconds)
    {
        while (seconds > 1f)
        {
            Run(1f);
            seconds -= 1f;
            PrintScreen(false);
        }
        Run(seconds);
    }

    // frame by frame (as Frames.Run counts them): the game's own exceptions are printed by the stand-in; one that escapes
    // a frame is printed here, and the host goes on with the next frame
    static void Run(float seconds)
    {
        int frames = (int)Math.Ceiling(seconds / Frames.Step - 1e-3);
        for (int i = 0; i < frames; i++)
        {
            try
            {
                Frames.Advance();
            }
            catch (Exception e)
            {
                Frames.Exceptions.Add(e);
                Console.WriteLine("[frame] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }
    }

    // a public method without arguments on the active component of that class: a button the Inspector wires to it
    static void Press(string cls, string method)
    {
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb.GetType().Name != cls)
            {
                continue;
            }
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (m == null)
            {
                Console.WriteLine("no public method " + cls + "." + method + "()");
                return;
            }
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Frames.Exceptions.Add(inner);
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + Environment.NewLine + inner.StackTrace);
            }
            return;
        }
        Console.WriteLine("no active " + cls);
    }

    // the active GameObject of that name ("(Clone)" may be left out), searched from the scene roots, depth first
    static GameObject FindActive(string name)
    {
        foreach (GameObject root in Frames.Roots())
        {
            Transform t = FindActive(root.transform, name);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static Transform FindActive(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return null;
        }
        if (t.name == name || t.name == name + "(Clone)")
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = FindActive(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static void PrintScreen()
    {
        PrintScreen(true);
    }

    // the screen: each active root canvas (the loading screen) and each active, on-screen panel under the UI canvas, with its visible texts
    static void PrintScreen(bool always)
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Frames.Roots())
        {
            if (root.activeInHierarchy && root.GetComponent<Canvas>() != null)
            {
                Panel(sb, root);
            }
        }
        GameObject canvas = UiMgr.self != null ? UiMgr.self.uiCanvas : null;
        if (canvas != null)
        {
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                GameObject panel = canvas.transform.GetChild(i).gameObject;
                // a panel the game moved off the screen (PanelMainMenu.exitPanel: +1000 to the right) is not seen
                bool offScreen = Mathf.Abs(panel.transform.position.x - canvas.transform.position.x) >= Screen.width / 2f;
                if (panel.activeInHierarchy && panel.GetComponent<Pool>() == null && !offScreen)
                {
                    Panel(sb, panel);
                }
            }
        }
        string screen = sb.Length > 0 ? sb.ToString() : "  (nothing)\n";
        if (!always && screen == s_LastScreen)
        {
            return;
        }
        s_LastScreen = screen;
        Console.Write(string.Format(CultureInfo.InvariantCulture, "--- screen at {0:0.0} s ---\n", Time.unscaledTime) + screen);
    }

    static void Panel(StringBuilder sb, GameObject panel)
    {
        List<string> texts = new List<string>();
        foreach (Text t in panel.GetComponentsInChildren<Text>())
        {
            if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
            {
                texts.Add(t.text.Replace("\n", " "));
            }
        }
        sb.Append("  ").Append(panel.name);
        if (texts.Count > 0)
        {
            sb.Append(": ").Append(string.Join(" | ", texts));
        }
        sb.Append('\n');
    }
}
