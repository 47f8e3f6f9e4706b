// The host program in place of the Unity player: it registers the two scenes, loads "Menu", runs
// the engine stand-in's frame loop and plays the game from commands, one a line, read from the file
// named on the command line or else from what is typed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Reset empties the engine before the scene builders are registered. The Frame after LoadScene
    /// runs one step, and at its end a pending scene load is carried out and the new scripts get
    /// Awake.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>
    /// The first word picks the command. A missing word throws IndexOutOfRangeException and a bad
    /// number throws FormatException, and Main reports both. Commands that show nothing return "",
    /// and an unknown word gets the help text.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "hold":
                // "hold a+mouse0 5" holds a and the left mouse button for five frames. One more
                // frame with nothing held then ends GetKey and lets GetMouseButtonUp see the
                // release. With no count the keys are held for a single frame. Keys are
                // lower-cased to match Input's names.
                Input.held.UnionWith(words[1].ToLowerInvariant().Split('+'));
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                Input.held.Clear();
                Frames(1);
                return "";
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                return "";
            case "wait":
                // A second is 50 frames of 0.02 s, so "wait 1" runs 50 frames, and a time under
                // half a frame runs none.
                Frames((int)Math.Round(Number(words[1]) / Engine.step));
                return "";
            case "click":
                // The optional fourth word is the argument for a method with one parameter.
                return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "look":
                return Look();
            default:
                return "commands: hold KEYS [FRAMES], mouse X Y, wait SECONDS, click OBJECT METHOD [ARG], look\n";
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // What a UI button's on-click does; a button takes clicks only while its canvas's
    // GraphicRaycaster is on.
    static string Click(string name, string method, string arg)
    {
        var go = GameObject.Find(name);
        if (go == null) return $"no {name} to click\n";
        // Only the nearest GraphicRaycaster on the object or above it decides; with none at all
        // the click goes through.
        for (var t = go.transform; t != null; t = t.parent)
        {
            var raycaster = t.GetComponent<GraphicRaycaster>();
            if (raycaster == null) continue;
            if (!raycaster.enabled) return $"{name} takes no clicks\n";
            break;
        }
        // The first script with a public method of that name gets the call. The argument is
        // converted to the parameter's type, so "click X M 3" passes 3 to an int parameter. A
        // missing argument for an int parameter throws InvalidCastException, which Main reports.
        // What the method itself throws goes to Engine's log, not back here.
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            var m = script.GetType().GetMethod(method);
            if (m == null) continue;
            var p = m.GetParameters();
            Engine.Invoke(script, m, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return "";
        }
        return $"{name} has no {method}\n";
    }

    // The screen: the scene, the sprites in the camera's view, the texts and images that show,
    // the bars' fill and the animations played.
    public static string Look()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name);
        var cam = Camera.main;
        if (cam != null) screen.Append($", camera {cam.name} at {cam.transform.position}");
        screen.AppendLine();
        // Objects come in the engine's order, and each can add a sprite, text, bar or image, and
        // animation line.
        foreach (var go in Engine.Live())
        {
            var at = go.transform.position;
            var sprite = go.GetComponent<SpriteRenderer>();
            // Seen tests only x: a point counts while its screen x lies within half the width of
            // the centre, about 6.7 units either side of the camera. With no camera, everything
            // counts as seen.
            if (sprite != null && sprite.enabled && Seen(cam, at))
                screen.AppendLine($"sprite {Path(go)} {sprite.sprite?.name} at {at}");
            var text = go.GetComponent<Text>();
            // Texts that are empty or only spaces are left out.
            if (text != null && Shows(text) && text.text.Trim().Length > 0)
                screen.AppendLine($"text {Path(go)} \"{text.text}\" at {at}");
            var image = go.GetComponent<Image>();
            // The player's bar is always listed, an enemy's only when in view. The number is the
            // fill's localScale.x, so 0.50 means half. An image with ShowEnemyHP is never listed
            // as a plain image, even out of view.
            if (go.GetComponent<ShowHP>() != null || (go.GetComponent<ShowEnemyHP>() != null && Seen(cam, at)))
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "bar {0} {1:0.00}", Path(go), go.transform.localScale.x));
            else if (image != null && Shows(image) && go.GetComponent<ShowEnemyHP>() == null)
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "image {0} alpha {1:0.00}", Path(go), go.GetComponent<CanvasRenderer>().GetAlpha()));
            var anim = go.GetComponent<Animator>();
            if (anim?.state != null) screen.AppendLine($"animation {Path(go)} {anim.state}");
        }
        return screen.ToString();
    }

    // In the main camera's view, which is 800 by 600 pixels, 60 to a unit.
    static bool Seen(Camera cam, Vector3 at) => cam == null || Math.Abs(cam.WorldToScreenPoint(at).x - Screen.width / 2f) <= Screen.width / 2f;

    static bool Shows(Graphic g)
    {
        // A graphic shows only if it is enabled, its colour alpha and CanvasRenderer alpha are
        // above 0, and no Canvas on it or above it is disabled.
        if (!g.enabled || g.color.a <= 0 || g.GetComponent<CanvasRenderer>().GetAlpha() <= 0) return false;
        for (var t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return false;
        return true;
    }

    /// <summary>
    /// Names from the root down are joined by '/', as in HUD/HPBar/Fill.
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static void Main(string[] args)
    {
        Start();
        // Commands come from the named file, else from the console; blank lines are skipped.
        using var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        for (string line; (line = input.ReadLine()) != null;)
            try
            {
                if (line.Trim().Length > 0) Console.Write(Run(line));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                // A line with missing or malformed words is echoed after "? ", and the run goes
                // on; other exceptions end it.
                Console.WriteLine("? " + line);
            }
    }
}
