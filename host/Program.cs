// The start: reads the host's commands, one a line, from standard input and runs the frames, as
// the Unity player would.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the command loop and one helper per command; of these helpers only Wait calls Engine.Step,
/// so every other command acts between frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// Frames are paced at 60 a second, as the scripts read the wall clock; tests may turn it off.
    /// </summary>
    public static bool Paced = true;

    public static int Main(string[] args)
    {
        // Registration has to come first, because Engine.Load looks the scene up by the name
        // Scenes.Register gave it.
        Scenes.Register();
        // With no argument the host starts in MainMenu.
        Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // The loop ends at end of input or once a script asks to quit, and the exit code is 0 in
        // both cases.
        while (!Engine.QuitAsked && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        return 0;
    }

    public static void Execute(string line)
    {
        // Runs of spaces count as one separator and a blank line gives no words, so it is skipped;
        // no argument can hold a space.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" mean half a second whatever the machine's
                // locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "tap":
                Tap(words[1]);
                break;
            case "send":
                // A fourth word, when present, becomes the single string argument of the message;
                // without one, null is passed.
                Send(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                Console.WriteLine(Show(words[1]));
                break;
            case "load":
                Engine.Load(words[1]);
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // For example, 0.5 s gives 30 frames and 0.01 s gives 0.6, which rounds to 1; 0.008 s
        // gives 0.48 and runs no frame.
        int frames = (int)Math.Round(seconds * 60f);
        for (int i = 1; i <= frames && !Engine.QuitAsked; i++)
        {
            Engine.Step();
            // Frame i is due i*1000/60 ms after the start, so frame 3 is due at 50 ms and sleeps
            // 10 if 40 ms have passed; a late frame does not sleep, so frames run late but are
            // never skipped.
            int ahead = (int)(i * 1000f / 60f - clock.ElapsedMilliseconds);
            if (Paced && ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }

    public static void Tap(string name)
    {
        GameObject target = Find(name);
        if (target == null)
        {
            Console.WriteLine("No active object named " + name);
            return;
        }
        BoxCollider2D box = target.GetComponent<BoxCollider2D>();
        Vector3 point = target.transform.position;
        if (box != null)
        {
            // The collider offset is in local units, so it is scaled by the object's own local
            // scale to reach the centre of the box.
            point += new Vector3(box.offset.x * target.transform.localScale.x, box.offset.y * target.transform.localScale.y, 0f);
        }
        // The tap lands at that centre's screen position, seen through the main camera.
        Engine.Tap(Camera.main.WorldToScreenPoint(point));
    }

    /// <summary>
    /// The first active object of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        // With duplicate names, the first active one in Engine.Objects order wins.
        return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>
    /// The first active object of that name, else the first of that name.
    /// </summary>
    public static GameObject Lookup(string name)
    {
        // The inactive fallback lets send and show reach objects that start hidden, such as
        // LoadingPanel, which tap cannot reach.
        return Find(name) ?? Engine.Objects.FirstOrDefault(g => g.name == name);
    }

    public static void Send(string name, string method, string argument)
    {
        GameObject target = Lookup(name);
        if (target == null)
        {
            Console.WriteLine("No object named " + name);
            return;
        }
        target.SendMessage(method, argument, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// One line: active or not, position, and the text, sprite, colour and last trigger it holds.
    /// </summary>
    public static string Show(string name)
    {
        GameObject target = Lookup(name);
        if (target == null)
        {
            return "No object named " + name;
        }
        string line = string.Format("{0}: active={1} position={2}", name, target.activeInHierarchy, target.transform.position);
        // The rotation is printed only when its z value is not zero, as the raw z of the stored
        // rotation to one decimal.
        if (target.transform.rotation.z != 0f)
        {
            line += string.Format(CultureInfo.InvariantCulture, " rotation={0:F1}", target.transform.rotation.z);
        }
        Text text = target.GetComponent<Text>();
        TextMesh mesh = target.GetComponent<TextMesh>();
        if (text != null || mesh != null)
        {
            // Newlines are written as a literal \n so the report stays on one line; Text wins over
            // TextMesh when an object has both, and only Text's enabled flag is reported.
            line += " text=\"" + (text != null ? text.text : mesh.text).Replace("\n", "\\n") + "\"" + (text != null && !text.enabled ? " (hidden)" : "");
        }
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        Image image = target.GetComponent<Image>();
        // A SpriteRenderer wins over an Image, so a renderer with no sprite hides any sprite the
        // Image has.
        Sprite shown = sprite != null ? sprite.sprite : image != null ? image.sprite : null;
        if (shown != null)
        {
            line += " sprite=" + shown.name + (sprite != null && !sprite.enabled ? " (hidden)" : "");
        }
        if (sprite != null || image != null || text != null)
        {
            // The colour comes from the renderer, else the Image, else the Text, so an object with
            // only a TextMesh prints no colour.
            line += " color=" + (sprite != null ? sprite.color : image != null ? image.color : text.color);
        }
        Animator animator = target.GetComponent<Animator>();
        if (animator != null && animator.lastTrigger != null)
        {
            line += " trigger=" + animator.lastTrigger;
        }
        return line;
    }
}
