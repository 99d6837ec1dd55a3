// The host: plays the engine's part for the game's scripts. It loads the scene "Start", then reads
// the player's commands from standard input, one a line, and runs a frame of 1/60 s after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame lasts 1/60 s of unscaled time; Engine.Frame multiplies it by Time.timeScale before
    /// the scripts see it.
    /// </summary>
    private const float frame = 1f / 60;

    private static bool running;

    public static void Main()
    {
        running = true;
        // Application.Quit saves PlayerPrefs and raises quitting, so a script that quits ends this
        // loop before the next input line is read.
        Application.quitting += () => running = false;
        Open();
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }

        PlayerPrefs.Save();
    }

    public static void Open()
    {
        Scenes.Register();
        SceneManager.LoadScene("Start");
        // This first frame runs the Start of every script that the load made, before any command
        // arrives.
        Engine.Frame(frame);
    }

    public static void Run(string line)
    {
        // Repeated spaces give no empty words. A blank line therefore yields no first word and
        // falls to case null, which still runs the frame at the end.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // GameObject.Find matches only objects that are active in the hierarchy, so a
                // button on a hidden panel is reported as missing.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1]);
                    break;
                }

                button.onClick.Invoke();
                break;
            case "wait":
                // Counting from 1 leaves one frame for the end of Run. For example, "wait 2" runs
                // 119 frames here and the 120th below, which is 2 s at 60 frames a second.
                for (var i = 1; i < Number(words[1]) * 60; i++)
                {
                    Engine.Frame(frame);
                }

                break;
            case "touch":
                // X and Y are screen pixels, as Input.mousePosition holds them. A fourth word "ui"
                // marks the touch as over the interface.
                Input.Press(Number(words[1]), Number(words[2]), words.Length > 3 && words[3] == "ui");
                break;
            case "release":
                // Lift ends a held touch. The frame below is the only one that sees the release,
                // since Engine.Frame clears that flag at its end.
                Input.Lift();
                break;
            case "hit":
                var a = GameObject.Find(words[1]);
                var b = GameObject.Find(words[2]);
                if (a == null || b == null)
                {
                    Console.WriteLine("no object " + (a == null ? words[1] : words[2]));
                    break;
                }

                // No physics runs, so a contact is played out by sending each object the message
                // with the other object as its partner.
                a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
                break;
            case "show":
                // Only root objects are listed here, and Show walks down from each one.
                foreach (var go in Engine.objects.Where(o => o.transform.parent == null).ToList())
                {
                    Show(go.transform, "", false);
                }

                break;
            default:
                Console.WriteLine("commands: click NAME, wait SECONDS, touch X Y [ui], release, hit A B, show");
                break;
        }

        // Every command, known or not, ends with exactly one frame.
        Engine.Frame(frame);
    }

    private static float Number(string word)
    {
        // The invariant culture reads "0.5" with a point whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // An active object and its active children, with text, sprite, and outside the canvases where it is.
    private static void Show(Transform t, string indent, bool ui)
    {
        // An inactive object hides its whole subtree, including children that are active
        // themselves.
        if (!t.gameObject.activeSelf)
        {
            return;
        }

        // Under any object whose name starts with Canvas, such as Canvas10, every descendant is
        // printed without a position.
        ui |= t.gameObject.name.StartsWith("Canvas");
        var line = indent + t.gameObject.name;
        var text = t.GetComponent<Text>();
        if (text != null)
        {
            line += " \"" + text.text.Replace("\n", " ") + "\"";
        }

        var image = t.GetComponent<Image>();
        if (image != null)
        {
            // A missing sprite prints as empty brackets.
            line += " [" + image.sprite?.name + "]";
        }

        // The remainder keeps its sign, so 450 prints as 90 and -90 stays -90. A zero angle adds
        // nothing to the line.
        var angle = t.rotation.eulerAngles.z % 360;
        if (!ui)
        {
            // Positions are world positions with up to two decimals, such as (-8.75, 16).
            line += string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", t.position.x, t.position.y);
            line += angle == 0 ? "" : string.Format(CultureInfo.InvariantCulture, " {0:0.#}°", angle);
        }

        Console.WriteLine(line);
        for (var i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ", ui);
        }
    }
}
