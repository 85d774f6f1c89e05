// The start: plays Unity's part (build list, scenes, frames, input) and reads one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // The channel's config ("1,2,3" lists games, "2" starts FallBall); else the host's default.
        if (args.Length > 0) AndroidHost.SceneIndex = args[0];
        // After it, NAME=VALUE gives the host's answers, or points a server that the code names at URL.
        for (int i = 1; i < args.Length; i++)
        {
            int eq = args[i].IndexOf('=');
            // With no '=', eq is -1, so name is empty and value is the whole argument, which then
            // falls to the usage line; "appid=42" gives eq 5, name "appid" and value "42".
            string name = args[i].Substring(0, Math.Max(eq, 0)), value = args[i].Substring(eq + 1);
            if (name == "appid") AndroidHost.ObjId = value;
            else if (name == "icons") AndroidHost.IconUrls = new List<string>(value.Split(','));
            else if (name == "exitdialog") AndroidHost.SupportExit = value == "true";
            else if (name.Contains("://")) EngineHost.WebHosts[name] = value;
            else Console.WriteLine("arguments: CONFIG appid=ID icons=URL,... exitdialog=true https://HOST/=URL");
        }
        // This is set before any scene loads, so the hub's scripts use this file from their first
        // frame.
        EngineHost.PlayerPrefsFile = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
        // This must run before LoadScene: it fills the build list that index 0 refers to and hooks
        // the handler that builds the hub's objects.
        Scenes.Install();
        SceneManager.LoadScene(0);
        // One frame lets the hub's objects start before the first command is read.
        EngineHost.RunFrames(1);
        string line;
        // Input ends at end of stream or at a "quit" line, with spaces around it ignored.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The trimmed line splits at its first space: "click UI/btn 2" gives command "click"
            // and argument "UI/btn 2", and a bare word gets an empty argument.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "show": Show(); break;
                case "click": Touch(arg, o => o.onClick); break;
                case "press": Touch(arg, o => o.onTouchBegin); break;
                case "release": Touch(arg, o => o.onTouchEnd); break;
                case "key":
                    KeyCode key;
                    // Key names match regardless of case, so "space" and "Space" give the same
                    // key.
                    if (Enum.TryParse(arg, true, out key)) EngineHost.PressKey(key);
                    else Console.WriteLine("no key " + arg);
                    break;
                case "wait": EngineHost.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "ads": AndroidHost.AdsReady = arg == "ready"; break;
                case "": break;
                default: Console.WriteLine("commands: show, click/press/release PATH, key NAME, wait SECONDS, ads ready|none, quit"); break;
            }
            // Every line, even an unknown or empty one, advances one frame, so a command's effect
            // is in place before the next line is read.
            EngineHost.RunFrames(1);
        }
    }

    static void Touch(string path, Func<GObject, EventListener> listener)
    {
        // The listener is fired directly with Call rather than through pointer input; a path that
        // finds nothing only prints a message.
        GObject target = Find(path);
        if (target == null) Console.WriteLine("no " + path);
        else listener(target).Call();
    }

    /// <summary>PATH: names or child numbers joined by "/"; the first step is the first visible match
    /// on screen, depth first.</summary>
    public static GObject Find(string path)
    {
        string[] steps = path.Split('/');
        // The first step is searched by name through on-stage objects; it is read as a root index
        // only if no name matches, so a child named "0" wins over index 0.
        GObject found = First(GRoot.inst, steps[0]);
        int n;
        if (found == null && int.TryParse(steps[0], out n) && n < GRoot.inst.numChildren) found = GRoot.inst.GetChildAt(n);
        for (int i = 1; i < steps.Length && found != null; i++)
        {
            GComponent com = found as GComponent;
            if (com == null) return null;
            // Later steps look only at direct children: a number is a child index (out of range
            // gives null), and anything else is a child name.
            found = int.TryParse(steps[i], out n) ? (n < com.numChildren ? com.GetChildAt(n) : null) : com.GetChild(steps[i]);
        }
        return found;
    }

    static GObject First(GComponent com, string name)
    {
        for (int i = 0; i < com.numChildren; i++)
        {
            GObject child = com.GetChildAt(i);
            if (!child.onStage) continue;
            if (child.name == name) return child;
            GObject found = child is GComponent ? First((GComponent)child, name) : null;
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The active scene, every visible UI object (name, kind, text/url/page), the OnGUI labels.</summary>
    public static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        StringBuilder text = new StringBuilder();
        // Depth 1 indents the root's children by two spaces, and each level adds two more.
        Print(GRoot.inst, 1, text);
        Console.Write(text);
        foreach (string label in EngineHost.GUILabels) Console.WriteLine("label " + label);
    }

    static void Print(GComponent com, int depth, StringBuilder text)
    {
        for (int i = 0; i < com.numChildren; i++)
        {
            GObject o = com.GetChildAt(i);
            if (!o.onStage) continue;
            text.Append(' ', depth * 2).Append(o.name).Append(' ').Append(Kind(o));
            // Each line gets one detail only: the loader url, else the progress value, else the
            // quoted text if there is any.
            if (o is GLoader) text.Append(" url=").Append(((GLoader)o).url);
            else if (o is GProgressBar) text.Append(" value=").Append(((GProgressBar)o).value);
            else if (!string.IsNullOrEmpty(o.text)) text.Append(" \"").Append(o.text).Append('"');
            // A component's controller named "c1" shows its selected page index.
            Controller c1 = o is GComponent ? ((GComponent)o).GetController("c1") : null;
            if (c1 != null) text.Append(" c1=").Append(c1.selectedIndex);
            text.AppendLine();
            if (o is GComponent) Print((GComponent)o, depth + 1, text);
        }
    }

    static string Kind(GObject o)
    {
        // GButton, GList and GProgressBar are GComponents, so they must be tested before
        // GComponent or they would print as "component".
        if (o is GButton) return "button";
        if (o is GList) return "list";
        if (o is GProgressBar) return "progress";
        if (o is GComponent) return "component";
        if (o is GGroup) return "group";
        if (o is GTextField) return "text";
        if (o is GLoader) return "loader";
        return o is GImage ? "image" : "object";
    }
}
