/*
 * The start: does the engine's part. It builds the scenes in code (Scenes), starts MenuMain, runs the
 * frame loop and takes typed commands, one a line: show, click NAME, tap NAME | tap X Y, drag DX DY,
 * pinch D, key Escape, wait S, quit. Every command but wait is followed by 2 seconds of frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game without a window. Main reads commands from standard input, and Execute turns
/// each into fake input on Input or into a report of what is active. It then advances Engine frames
/// so the game reacts before the next command.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Start must run first, so that the scene builder is in place and MenuMain exists before
        // any command looks for objects.
        Start();
        string line;
        // The loop ends at the end of input, or once a quit command or the game itself sets
        // quitRequested.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        // Cleared first so that Start can run again after an earlier quit; Frames stops as soon as
        // the flag is set.
        Application.quitRequested = false;
        // Engine.Load calls this builder to make each scene, so it has to be set before the first
        // Load.
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("MenuMain");
        // One second, which is 60 frames, lets the first scene run its start-up before any command
        // arrives.
        Frames(1);
    }

    public static void Frames(float seconds)
    {
        // Frames are counted at 60 a second and rounded: 2 seconds is 120 frames, and 1/60 of a
        // second is one frame. The loop stops early once quit is requested.
        for (int i = 0; i < Math.Round(seconds * 60) && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Runs one command line.</summary>
    public static void Execute(string line)
    {
        // Splits into at most two pieces, the command word and everything after it, so "tap
        // Slot1/Clear" keeps its argument whole.
        string[] words = line.Trim().Split(' ', 2);
        // Blank lines and lines starting with # are skipped without running any frames, so a
        // script of commands can hold comments.
        if (words[0].Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            // quit, wait and unknown commands return early and skip the 2 seconds of frames that
            // every other command gets.
            case "quit":
                Application.quitRequested = true;
                return;
            case "wait":
                Frames(Number(rest));
                return;
            case "show":
                foreach (string shown in Show())
                {
                    Console.WriteLine(shown);
                }
                break;
            case "click":
                Click(rest);
                break;
            case "tap":
                Tap(rest);
                break;
            case "drag":
                // "drag 100 -50" puts one finger 100 right of and 50 below the screen centre with
                // a delta of (100, -50). It holds the finger there for one frame, then lifts it at
                // the same spot.
                float[] d = rest.Split(' ').Select(Number).ToArray();
                Finger(new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2f + d[0], Screen.height / 2f + d[1]), deltaPosition = new Vector2(d[0], d[1]) });
                Frames(1 / 60f);
                Finger(new Touch { phase = TouchPhase.Ended, position = new Vector2(Screen.width / 2f + d[0], Screen.height / 2f + d[1]) });
                break;
            case "pinch":
                float distance = Number(rest);
                // For "pinch 50", apart is 250, so the fingers end at centre ±125 after moving out
                // from ±100. For "pinch -50", apart is 200, so the fingers end at ±100 after
                // coming in from ±125. Either way they end at least 200 apart.
                float apart = 200 + Math.Max(0, -distance) + distance;
                Input.touches = new[]
                {
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2f - apart / 2, Screen.height / 2f), deltaPosition = new Vector2(-distance / 2, 0) },
                    new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2f + apart / 2, Screen.height / 2f), deltaPosition = new Vector2(distance / 2, 0) }
                };
                break;
            case "key":
                // The text must name a KeyCode member exactly, such as Escape; Enum.Parse is
                // case-sensitive and throws on any other text.
                Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), rest);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        Frames(2);
    }

    /// <summary>
    /// Invariant culture makes a decimal point read the same under every system locale.
    /// </summary>
    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static void Finger(Touch touch)
    {
        // Replaces any touches left from an earlier command with this single touch.
        Input.touches = new[] { touch };
    }

    /// <summary>
    /// Joins the names from the root down with slashes, such as MenuMain/PanelSlot/Close; click and
    /// tap names are matched against this text.
    /// </summary>
    public static string Path(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }

    private static IEnumerable<T> Active<T>() where T : Component
    {
        // Only objects active in the hierarchy count, so anything under a hidden parent is left
        // out; one component of T is taken from each object.
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);
    }

    /// <summary>What the screen holds: the active texts, buttons, sprites and images, and the main camera.</summary>
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (Text text in Active<Text>())
        {
            // Line breaks in the text become " | " so that each element stays on one output line.
            lines.Add("text " + Path(text.gameObject) + ": " + text.text.Replace("\r", "").Replace("\n", " | "));
        }
        foreach (Button button in Active<Button>())
        {
            lines.Add("button " + Path(button.gameObject) + (button.interactable ? "" : " (off)"));
        }
        foreach (SpriteRenderer sprite in Active<SpriteRenderer>())
        {
            lines.Add(Drawn(sprite, sprite.sprite, sprite.color));
        }
        foreach (Image image in Active<Image>())
        {
            lines.Add(Drawn(image, image.sprite, image.color));
        }
        Camera camera = Camera.main;
        if (camera != null)
        {
            lines.Add("camera at " + camera.transform.position + " size " + camera.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture));
        }
        return lines;
    }

    /// <summary>A sprite or image: the name of its sprite, its colour when not plain white, and where it stands.</summary>
    private static string Drawn(Component drawn, Sprite sprite, Color color)
    {
        string line = "sprite " + Path(drawn.gameObject) + ": " + (sprite == null ? "none" : sprite.name);
        // Plain white prints no colour, and any other value does: a half-transparent white prints
        // colour (1.00, 1.00, 1.00, 0.50).
        if (color.r != 1 || color.g != 1 || color.b != 1 || color.a != 1)
        {
            line += string.Format(CultureInfo.InvariantCulture, " colour ({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", color.r, color.g, color.b, color.a);
        }
        return line + " at " + drawn.transform.position;
    }

    private static bool Named(GameObject gameObject, string name)
    {
        string path = Path(gameObject);
        // A name matches the whole path or its tail after a slash, so "Close" matches
        // MenuMain/PanelSlot/Close but not MenuMain/ButtonClose. When several objects match,
        // callers take the first in Engine.Objects order, so a longer path picks out one of them.
        return path == name || path.EndsWith("/" + name);
    }

    private static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && Named(o, name));
    }

    /// <summary>Presses the active button whose path ends with the name; one that is off does nothing.</summary>
    public static void Click(string name)
    {
        // The Button component itself must be enabled, as well as its object being active.
        Button button = Active<Button>().FirstOrDefault(b => b.enabled && Named(b.gameObject, name));
        if (button == null)
        {
            Console.WriteLine("no button " + name);
        }
        else if (!button.interactable)
        {
            Console.WriteLine("button " + name + " is off");
        }
        else
        {
            // A button with no handler wired does nothing here and reports nothing.
            button.onClick?.Invoke();
        }
    }

    /// <summary>A mouse click over an object or a world point, read by the game through Input and Camera.main.</summary>
    public static void Tap(string target)
    {
        string[] xy = target.Split(' ');
        Vector3 world;
        // Exactly two numbers are read as world coordinates; anything else, including a name that
        // holds a space, is looked up as an object path.
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            world = new Vector3(x, y);
        }
        else
        {
            GameObject found = Find(target);
            if (found == null)
            {
                Console.WriteLine("nothing named " + target);
                return;
            }
            world = found.transform.position;
        }
        // The world point goes through the main camera to screen pixels, the form
        // Input.mousePosition holds; mouseUp marks a released click for the following frames to
        // read.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.mouseUp = true;
    }
}
