/*
 * Drives the game from text: Main starts a scene, then passes each line of standard input to Run.
 * Run reads the first word as a command, acts on the scene's objects or on the truck in use, and
 * then steps the engine by fixed 1/30 s frames. Find and Truck resolve targets, Number and Convert
 * turn words into values, and Call reaches a method through a script on the object or on the
 * GameObject itself. Screen walks the objects under Canvas and the active truck to print what the
 * player would see. It runs no frames, so looking never changes the game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game in scene 0 (or the one given) and reads the player's commands, one a line, from
/// standard input; after each line one frame runs, 30 frames a second.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every step has this fixed length: 1/30 s, about 0.0333 s.
    /// </summary>
    const float frame = 1 / 30f;

    public static void Main(string[] args)
    {
        // A first argument that is not a whole number makes int.Parse throw here, before any
        // command runs.
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string shown = Run(line);
            // Run returns an empty string for commands that show nothing, so only screen output
            // and error lines reach the console.
            if (shown.Length > 0) Console.Write(shown);
        }
        // The engine saves the prefs when the program quits.
        PlayerPrefs.Save();
    }

    public static void Start(int scene)
    {
        Engine.Reset();
        Engine.scenes.Add(Scenes.Menu);
        Engine.scenes.Add(Scenes.Driving);
        Engine.LoadScene(scene);
        // One frame runs right after loading, so the scene has had a frame before the first
        // command is read.
        Engine.Frame(frame);
    }

    /// <summary>The scene's object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        // The first object with a matching name wins, so duplicate names resolve to whichever
        // Engine.Objects yields first. An unmatched name throws ArgumentException, which Run
        // reports as a failed command.
        foreach (GameObject go in Engine.Objects())
            if (go.name == name) return go;
        throw new ArgumentException("no object named " + name);
    }

    static GameObject Truck()
    {
        // Indexes truckChanger by idTruck, so it gives the truck currently in use, even after a
        // switch.
        return GControler.Instance.truckChanger[GControler.Instance.idTruck];
    }

    /// <summary>Runs one command and the frames after it; returns what it shows.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do not create empty words. A blank line
        // returns at once and runs no frame.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string shown = "";
        int frames = 1;
        try
        {
            switch (w[0])
            {
                // Everything after the method name is joined back with single spaces into one
                // argument, so at most one argument is passed.
                case "call": Call(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null); break;
                case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "press": Find(w[1]).GetComponent<RCCUIController>().input = Number(w[2]); break;
                // The speed word is in km/h, and dividing by 3.6 gives m/s. For example, drive 36
                // sets 10 m/s along the truck's forward direction.
                case "drive": Truck().GetComponent<Rigidbody>().velocity = Truck().transform.forward * (Number(w[1]) / 3.6f); break;
                case "enter":
                case "exit": Engine.Trigger(Truck(), Find(w[1]), w[0] == "enter"); break;
                case "hit": Engine.Collide(Find(w[1]), Number(w[2])); break;
                // Seconds become frames. For wait 1, 1 / (1/30) gives 30 frames. For wait 0.01,
                // the result 0.3 rounds to 0 and is raised to the minimum of 1.
                case "wait": frames = Math.Max(1, (int)Math.Round(Number(w[1]) / frame)); break;
                case "screen": shown = Screen(); frames = 0; break;
                // Unknown words return before the frame loop, so they advance no time.
                default: return "unknown command: " + w[0] + "\n";
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            return "cannot: " + line + " (" + e.Message + ")\n";
        }
        for (int f = 0; f < frames; f++) Engine.Frame(frame);
        return shown;
    }

    static float Number(string s)
    {
        // Invariant culture makes 0.5 parse the same way whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>A button: the method on the object's scripts, or on the GameObject itself.</summary>
    static void Call(GameObject go, string method, string arg)
    {
        // Scripts are scanned in component order, and the first whose type has the method is
        // chosen. The call goes out as SendMessage, which Unity delivers to every script on the
        // object with a method of that name. The first parameter's type decides how the argument
        // is converted.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = Engine.Find(mb.GetType(), method);
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            go.SendMessage(method, p.Length == 0 ? null : Convert(arg, p[0].ParameterType));
            return;
        }
        // This is the fallback for GameObject's own public methods. For example, call Loading
        // SetActive false uses Convert to turn false into a bool.
        MethodInfo own = typeof(GameObject).GetMethod(method);
        if (own == null) throw new ArgumentException(go.name + " has no " + method);
        ParameterInfo[] op = own.GetParameters();
        own.Invoke(go, op.Length == 0 ? null : new[] { Convert(arg, op[0].ParameterType) });
    }

    static object Convert(string arg, Type type)
    {
        // A method that takes a parameter but got no argument word throws here. Enums parse by
        // member name, and other types go through ChangeType with the invariant culture.
        if (arg == null) throw new ArgumentException("the method takes a " + type.Name);
        if (type.IsEnum) return Enum.Parse(type, arg);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>What the player sees: open windows, texts, bars, buttons, and the world around the truck.</summary>
    public static string Screen()
    {
        var s = new StringBuilder();
        // Find throws when no object is named Canvas, and Run reports that as a failed screen
        // command.
        Transform canvas = Find("Canvas").transform;
        foreach (GameObject go in Engine.Objects())
        {
            // Under also accepts the canvas itself, hence the extra check. Inactive branches are
            // left out.
            if (!go.activeInHierarchy || !Under(go.transform, canvas) || go.transform == canvas) continue;
            // Each direct child of Canvas starts a heading such as [HUD]. Deeper objects print
            // under whichever heading came last in Engine.Objects order.
            if (go.transform.parent == canvas) s.Append("[" + go.name + "]\n");
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            if (text != null && text.text.Length > 0) s.Append("  " + go.name + ": " + text.text.Replace("\n", " / ") + "\n");
            // A disabled image prints as (blink), the off half of a flashBar cycle. The fill
            // prints with two decimals, for example 0.40.
            if (image != null) s.Append("  " + go.name + ": " + (image.enabled ? "" : "(blink) ") + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
            if (button != null) s.Append("  " + go.name + ": " + (button.interactable ? "on" : "off") + "\n");
        }
        // This part is skipped when no GControler instance exists.
        if (GControler.Instance != null)
        {
            GameObject truck = Truck();
            RCCCarControllerV2 rcc = truck.GetComponent<RCCCarControllerV2>();
            s.Append("Truck: " + truck.name + " at " + truck.transform.position + ", " + rcc.speed.ToString("0", CultureInfo.InvariantCulture) + " km/h, time " + (Time.timeScale == 0 ? "paused" : "running") + "\n");
            var seen = new List<string>();
            for (int c = 0; c < truck.transform.childCount; c++)
            {
                Transform child = truck.transform.GetChild(c);
                // Cameras and wheel colliders are left out. A child with a lens flare counts only
                // while that flare is enabled.
                if (child.gameObject.activeInHierarchy && child.GetComponent<Camera>() == null && child.GetComponent<Collider>() is not WheelCollider)
                {
                    LensFlare flare = child.GetComponent<LensFlare>();
                    if (flare == null || flare.enabled) seen.Add(child.name + (child.GetComponent<Arrow>() != null ? " heading " + child.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture) : ""));
                }
            }
            foreach (Transform city in truck.GetComponent<TruckManager>().misCube)
                if (city.gameObject.activeInHierarchy)
                {
                    string with = "";
                    // An active cargo adds with and its name; if several are active, the last one
                    // wins.
                    foreach (GameObject cargo in city.GetComponent<missionGiverCargo>().cargos)
                        if (cargo.activeSelf) with = " with " + cargo.name;
                    seen.Add(city.name + with);
                }
            s.Append("Seen: " + string.Join(", ", seen) + "\n");
            Map map = Map.Instance;
            if (map != null)
            {
                s.Append("Radar: heading " + map.PlayersMark.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
                foreach (Map.ObjectOnTheMap o in map.objectsOnTheMap)
                    s.Append(", " + o.WorldGO.name + " " + (map.BackGround.anchoredPosition + o.MapTr.anchoredPosition));
                s.Append("\n");
            }
        }
        return s.ToString();
    }

    static bool Under(Transform t, Transform root)
    {
        // The walk starts at t itself, so a transform counts as under itself.
        for (; t != null; t = t.parent)
            if (t == root) return true;
        return false;
    }
}
