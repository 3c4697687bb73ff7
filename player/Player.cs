// Stands in for the Unity player: builds each scene's objects and scripts, wires their public
// fields, calls Start and Update, and turns typed commands into button clicks, key presses,
// collisions, triggers and the values that the vehicle side reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UI = UnityEngine.UI;

public static class Player
{
    // Dialogs and the loading screen start hidden, as the scenes have them.
    static readonly string[] hiddenAtStart = { "QuitDg", "levelSelectiocDg", "pauseDg", "levelComDg", "levelFailedDg", "loading" };

    /// <summary>
    /// Scene holders and GameObject fields in creation order; Find and Screen look only here, so
    /// objects made for Text and Image fields can't be found by name.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Send walks this list in the order Add filled it, so Start and Update reach the scripts in
    /// that order.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    static readonly List<Component> widgets = new List<Component>();

    public static void Main()
    {
        Load(1);
        Console.Write(Screen());
        string line;
        // Ends at end of input or once a script calls Application.Quit; the last output is then
        // "the game quit" instead of a screen.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.Write(Application.quitCalled ? "the game quit\n" : Screen());
        }
    }

    // Scene 1 is the main menu; levels 1 to 10 are scenes 2 to 11.
    public static void Load(int scene)
    {
        if (scene < 1 || scene > 11)
        {
            Console.WriteLine("scene " + scene + " is not in the build");
            return;
        }
        // The old scene's objects, scripts and pending Invoke calls are dropped; Time.time,
        // Time.timeScale, AudioListener.volume and PlayerPrefs carry over into the new scene.
        objects.Clear();
        scripts.Clear();
        widgets.Clear();
        MonoBehaviour.pending.Clear();
        Application.loadedLevel = scene;
        if (scene == 1)
            Add("menu", new mainMenuController());
        else
        {
            // timer is set before Start is sent, so Start sees 120.
            Add("level", new gameController { timer = 120 }, new MapDisplay());
            Add("car", new mCar()).tag = "Player";
            Add("truck", new myTruck());
            Add("goal", new levelComplete());
        }
        // Start goes out only after every object exists and every field is wired.
        Send(scripts, "Start");
    }

    // Every public GameObject, Image and Text field gets an object named after the field.
    static GameObject Add(string name, params MonoBehaviour[] attached)
    {
        GameObject holder = new GameObject(name);
        objects.Add(holder);
        foreach (MonoBehaviour script in attached)
        {
            script.gameObject = holder;
            scripts.Add(script);
            // DeclaredOnly skips inherited public fields such as Component.gameObject, so the
            // holder set above is not replaced.
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // An object is made for every public field, but only GameObject, Text and Image
                // fields keep theirs.
                GameObject made = new GameObject(field.Name);
                if (field.FieldType == typeof(GameObject))
                {
                    made.SetActive(!hiddenAtStart.Contains(field.Name));
                    objects.Add(made);
                    field.SetValue(script, made);
                }
                else if (field.FieldType == typeof(UI.Text) || field.FieldType == typeof(UI.Image))
                {
                    // The widget's own object goes into no list; Screen reaches it only through
                    // the widget.
                    Component widget = (Component)Activator.CreateInstance(field.FieldType);
                    widget.gameObject = made;
                    widgets.Add(widget);
                    field.SetValue(script, widget);
                }
            }
        }
        return holder;
    }

    // Calls the method on each script that has it; false when none has.
    static bool Send(IEnumerable<MonoBehaviour> targets, string method, params object[] args)
    {
        bool found = false;
        // Loops over a copy, so a called method that changes the scripts list doesn't break the
        // loop.
        foreach (MonoBehaviour script in targets.ToList())
        {
            // Matches by name and the exact runtime types of args; GetMethod(string, Type[]) sees
            // public methods only.
            var called = script.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray());
            if (called == null)
                continue;
            called.Invoke(script, args);
            found = true;
        }
        return found;
    }

    public static GameObject Find(string name)
    {
        return objects.Find(o => o.name == name);
    }

    // One frame of 0.1 s of real time; a scene asked for loads when it is done.
    static void Frame(KeyCode key)
    {
        // The key is set only around Update, so GetKeyDown is true in this frame's Update alone
        // and Invoke calls run by Advance see None.
        Input.keyDown = key;
        Send(scripts, "Update");
        Input.keyDown = KeyCode.None;
        // Game time moves 0.1 × timeScale; with timeScale 0 it stands still and no Invoke call
        // comes due.
        Time.Advance(0.1);
        LoadAsked();
    }

    static void LoadAsked()
    {
        if (Application.levelToLoad is int scene)
        {
            // Cleared before Load, so a LoadLevel made during the new scene's Start stays queued
            // for the next check.
            Application.levelToLoad = null;
            Load(scene);
        }
    }

    public static void Do(string line)
    {
        // "hit car wall" gives what "car" and value "wall"; a missing word becomes "".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string what = words.Length > 1 ? words[1] : "";
        string value = words.Length > 2 ? words[2] : "";
        KeyCode key;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    if (!Send(scripts, what))
                        Console.WriteLine("no script here has " + what);
                    break;
                case "key":
                    // The name must match the enum exactly, as "key Escape"; each press is one
                    // frame.
                    if (Enum.TryParse(what, out key) && key != KeyCode.None)
                        Frame(key);
                    else
                        Console.WriteLine("unknown key " + what);
                    break;
                case "wait":
                    // Seconds are rounded to frames: "wait 1.9" gives 19 frames, "wait 0.04" gives
                    // none, and a negative time gives none.
                    for (int frames = (int)Math.Round(double.Parse(what, CultureInfo.InvariantCulture) * 10); frames > 0; frames--)
                        Frame(KeyCode.None);
                    break;
                case "hit":
                case "enter":
                    GameObject target = Find(what);
                    if (target == null || value == "")
                    {
                        Console.WriteLine("no object " + what + " " + value);
                        break;
                    }
                    // An unknown name such as "wall" gets a bare object with only that name and
                    // tag "Untagged"; it is not added to objects.
                    GameObject other = Find(value) ?? new GameObject(value);
                    // Only scripts on the target holder are called, and their method must take
                    // exactly Collision or Collider.
                    if (words[0] == "hit")
                        Send(scripts.Where(s => s.gameObject == target), "OnCollisionEnter", new Collision { gameObject = other });
                    else
                        Send(scripts.Where(s => s.gameObject == target), "OnTriggerEnter", new Collider { gameObject = other });
                    break;
                case "set":
                    string[] parts = what.Split('.');
                    // Takes "Class.field", as "CarMain.my_speedKph"; Type.GetType with a bare name
                    // finds types without a namespace in this assembly.
                    var field = parts.Length == 2 ? Type.GetType(parts[0])?.GetField(parts[1]) : null;
                    if (field == null || !field.IsStatic)
                        Console.WriteLine("no value " + what);
                    else
                        field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number in: " + line);
        }
        // A scene asked for by a click loads at once, with no frame, so "click
        // level1_ButtonMethod" makes scene 2 current before the next command.
        LoadAsked();
    }

    // What the screen shows: the scene, time scale and volume, shown objects, texts, the bar and
    // the saved PlayerPrefs.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume + "\n");
        screen.Append("shown: " + string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name)) + "\n");
        foreach (Component widget in widgets)
        {
            UI.Image image = widget as UI.Image;
            // Only Image and Text widgets are added, so anything that isn't an Image is a Text.
            screen.Append("  " + widget.gameObject.name + ": " + (image == null ? ((UI.Text)widget).text
                : "enabled " + image.enabled + ", fill " + image.fillAmount) + "\n");
        }
        // SortedDictionary lists the saved keys in sorted order.
        screen.Append("saved: " + string.Join(" ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)) + "\n\n");
        return screen.ToString();
    }
}
