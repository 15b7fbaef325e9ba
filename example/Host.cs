// The host's part that Unity plays on a phone: it starts the game at the Intro scene, runs frames and
// delivers the player's taps, touches and the device's events, one command at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    static readonly HashSet<(GameObject, float)> met = new HashSet<(GameObject, float)>();

    /// <summary>A fresh engine with PlayerPrefs from the file, if one is given, at the Intro scene.</summary>
    public static void Start(string prefsFile = null)
    {
        Engine.Reset();
        met.Clear();
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        Engine.Load("Intro");
    }

    /// <summary>Runs one command line; returns what it has to say, or null.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "frames": Frames(int.Parse(arg)); return null;
            case "click": return Click(arg);
            case "toggle": return Toggle(arg);
            case "press": Input.mouseDown = true; Engine.Frame(); return null;
            case "release": Input.mouseUp = true; Engine.Frame(); return null;
            case "back": Input.backKey = true; Engine.Frame(); return null;
            case "touch": return Touch(arg);
            case "bump": return Bump();
            case "background": Engine.Broadcast("OnApplicationPause", true); return null;
            case "foreground": Engine.Broadcast("OnApplicationPause", false); return null;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; return null;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; return null;
            case "show": return Show();
            default: return "unknown command: " + words[0];
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static string Click(string name)
    {
        Button button = Engine.Find<Button>().FirstOrDefault(b => b.name == name && b.enabled);
        string said = button == null ? "no button " + name + " on screen" : button.interactable ? null : name + " is locked";
        Engine.Frame(said == null ? button.onClick.Invoke : (Action)null);
        return said;
    }

    public static string Toggle(string name)
    {
        UnityEngine.UI.Toggle toggle = Engine.Find<UnityEngine.UI.Toggle>().FirstOrDefault(t => t.name == name);
        if (toggle == null) return "no toggle " + name + " on screen";
        Engine.Frame(() => toggle.isOn = !toggle.isOn);
        return null;
    }

    public static GameObject Runner()
    {
        return Engine.Find<Player>().Select(p => p.gameObject).FirstOrDefault();
    }

    /// <summary>The runner meets the nearest active trigger tagged TAG that it has not met there yet.</summary>
    public static string Touch(string tag)
    {
        GameObject other, self = Runner();
        if (tag == "END")
        {
            Block first = Engine.Find<Block>().Where(b => b.isActive).OrderBy(b => b.transform.position.x).FirstOrDefault();
            self = first == null ? null : first.transform.Cast<Transform>().First(t => t.name == "End").gameObject;
            other = Engine.Find<EndBound>().Select(e => e.gameObject).FirstOrDefault();
        }
        else
        {
            other = Engine.Find<Collider2D>().Where(c => c.isTrigger && c.tag == tag && !met.Contains((c.gameObject, c.transform.position.x)))
                .OrderBy(c => c.transform.position.x).Select(c => c.gameObject).FirstOrDefault();
        }
        if (self == null || other == null) return "nothing to touch: " + tag;
        met.Add((other, other.transform.position.x));
        Engine.Frame(() => Engine.Trigger(self, other));
        return null;
    }

    public static string Bump()
    {
        GameObject runner = Runner(), plate = Engine.Find<MovingPlate>().Select(p => p.gameObject).FirstOrDefault();
        if (runner == null || plate == null) return "nothing to bump";
        Engine.Frame(() => Engine.Collide(runner, plate));
        return null;
    }

    /// <summary>What the screen shows: texts, buttons, images, animators' last triggers and the runner.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("scene " + Application.loadedLevelName);
        foreach (GameObject g in Engine.Objects())
        {
            var parts = new List<string>();
            if (g.GetComponent<Text>() is Text t && t.enabled) parts.Add("\"" + t.text + "\"");
            if (g.GetComponent<Button>() is Button b && b.enabled) parts.Add(b.interactable ? "button" : "button (locked)");
            if (g.GetComponent<Image>() is Image i && i.enabled && i.sprite != null) parts.Add("image " + i.sprite.name);
            if (g.GetComponent<Animator>() is Animator a && a.lastTrigger != null) parts.Add("animator " + a.lastTrigger);
            if (parts.Count > 0) screen.Append("\n  ").Append(g.name).Append(": ").Append(string.Join(", ", parts));
        }
        GameObject runner = Runner();
        if (runner != null)
            screen.Append("\n  runner ").Append(runner.name).Append(" at ").Append(runner.transform.position)
                .Append(" velocity ").Append(runner.GetComponent<Rigidbody2D>().velocity);
        return screen.ToString();
    }
}
