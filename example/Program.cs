// The start: builds the scene, then reads the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Help = "commands: click NAME | drag NAME DX DY | tap X Y | tilt X Y | key escape | gui TEXT | wait SECONDS | pause | resume | show | quit";

    /// <summary>
    /// The invariant culture makes "1.5" read the same on any machine locale. Text that is not a
    /// number throws a FormatException, which the loop below turns into the help text.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Main()
    {
        Scene.Build();
        // One frame runs before the help text is printed and any command is read.
        EngineHost.Frame();
        Console.WriteLine(Help);
        string line;
        // The loop ends at end of input, where ReadLine returns null, or on quit.
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces do not shift the arguments. Blank
            // lines and lines starting with # are skipped without being echoed.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // A missing argument throws IndexOutOfRangeException and a bad number throws
                // FormatException. The catch below handles only these two, prints the help and
                // reads the next line, so any other exception leaves Main.
                switch (w[0])
                {
                    case "click": Player.Click(w[1]); break;
                    case "drag": Player.Drag(w[1], F(w[2]), F(w[3])); break;
                    case "tap": Player.Tap(F(w[1]), F(w[2])); break;
                    case "tilt": Player.Tilt(F(w[1]), F(w[2])); break;
                    case "key": if (w[1] == "escape") Player.Key(KeyCode.Escape); else Console.WriteLine("keys: escape"); break;
                    // The text is the rest of the trimmed line after "gui ", so it may contain
                    // spaces: "gui Buy now" presses "Buy now".
                    case "gui": Player.Gui(line.Trim().Substring(4)); break;
                    case "wait": EngineHost.Run(F(w[1])); break;
                    case "pause": EngineHost.SendApplicationPause(true); EngineHost.Frame(); break;
                    case "resume": EngineHost.SendApplicationPause(false); EngineHost.Frame(); break;
                    case "show": Show(); break;
                    // Returning leaves Main at once, so any lines after quit are never read.
                    case "quit": EngineHost.SendApplicationQuit(); return;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(Help);
            }
        }
    }

    static void Show()
    {
        // Only screens that are active themselves are printed, in the loader's order.
        foreach (ScreenLoader.ScreenLoaderEntry screen in ScreenLoader.instance.screens)
            if (screen.gameObject.activeSelf) Show(screen.gameObject.transform, "");
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object ends its whole branch. Each printed line holds the name, the local
        // position, an enabled sprite's name in brackets and an enabled label's text in quotes;
        // children are indented two more spaces per level.
        if (!t.gameObject.activeSelf) return;
        UISprite sprite = t.GetComponent<UISprite>();
        UILabel label = t.GetComponent<UILabel>();
        Console.WriteLine(indent + t.gameObject.name + " " + t.localPosition
            + (sprite != null && sprite.enabled ? " [" + sprite.spriteName + "]" : "")
            + (label != null && label.enabled ? " \"" + label.text + "\"" : ""));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
