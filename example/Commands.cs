/*
 * The example host's typed commands, one a line: frames, click, send, type, press, release, key,
 * move, collide, leave, trigger, break, show and prefs. They do Unity's part: stepping frames,
 * the UI's events, the mouse and keys, and what its physics would report.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const string Usage = "commands: frames N | click PATH | send PATH METHOD [ARG] | type PATH TEXT | press X Y | release X Y | key NAME"
        + " | move PATH X Y | collide PATH PATH | leave PATH PATH | trigger PATH PATH | break PATH | show [PATH] | prefs";

    public static void Run(string line)
    {
        // Splitting on single spaces with empty entries removed lets words be separated by any run
        // of spaces; a blank or all-space line leaves no word and does nothing.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        try
        {
            // Do reads words by index without checking how many there are, so a command missing a
            // word throws IndexOutOfRangeException and the usage line is printed; parse errors and
            // the ArgumentExceptions from Find print their own message instead.
            Do(w, line.Trim());
        }
        catch (Exception e)
        {
            // A mistyped command does not end the run.
            Engine.Print(e is IndexOutOfRangeException ? Usage : e.Message);
        }
    }

    static void Do(string[] w, string line)
    {
        switch (w[0])
        {
            case "frames":
                Engine.Frames(int.Parse(w[1]));
                break;
            case "click":
                Button b = Find(w[1]).GetComponent<Button>();
                // A click reaches the listeners only when the object holds an enabled Button and
                // is active in the hierarchy; the Button's interactable flag is not checked.
                if (b != null && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.onClick.Invoke();
                }
                else
                {
                    Engine.Print(w[1] + " is not a clickable button");
                }
                break;
            case "send":
                // With more than three words, everything after the method name goes as one string
                // argument; with three, the argument is null.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? Rest(line, 3) : null);
                break;
            // Rest rebuilds the text from the words after the path, so a run of spaces inside it
            // comes back as one space.
            case "type":
                (Find(w[1]).GetComponent<Text>() ?? throw new ArgumentException(w[1] + " holds no Text")).text = Rest(line, 2);
                break;
            case "press":
                // Coordinates are parsed with the invariant culture, so "1.5" works whatever the
                // machine's locale.
                Engine.Press(Number(w[1]), Number(w[2]));
                break;
            case "release":
                Engine.Release(Number(w[1]), Number(w[2]));
                break;
            case "key":
                // The name is matched against KeyCode without regard to case, so "space" gives
                // KeyCode.Space; an unknown name throws, and Run prints its message.
                Engine.Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "move":
                Transform t = Find(w[1]).transform;
                // Only x and y are set; the object's z is kept.
                t.position = new Vector3(Number(w[2]), Number(w[3]), t.position.z);
                break;
            case "collide":
            case "leave":
                // Both commands go to Engine.Collide and differ only in the last argument, which
                // is true for leave.
                Engine.Collide(Find(w[1]), Find(w[2]), w[0] == "leave");
                break;
            case "trigger":
                Engine.Trigger(Find(w[1]), Find(w[2]));
                break;
            case "break":
                Engine.Break(Find(w[1]));
                break;
            case "show":
                if (w.Length > 1)
                {
                    Show(Find(w[1]));
                }
                else
                {
                    Engine.Print($"scene {Engine.sceneName}, timeScale {Time.timeScale}");
                    Engine.Roots.ToList().ForEach(g => Tree(g.transform, "  "));
                }
                break;
            case "prefs":
                // Preferences are listed by key, and the first two characters of each stored value
                // are left out of the printout; a value shorter than two characters throws, which
                // Run reports.
                Engine.Prefs().OrderBy(p => p.Key).ToList().ForEach(p => Engine.Print($"{p.Key} = {p.Value.Substring(2)}"));
                break;
            default:
                Engine.Print(Usage);
                break;
        }
    }

    /// <summary>
    /// Skips the first words as Run counts them: Rest("send a/b Hit 3 4", 3) gives "3 4".
    /// </summary>
    static string Rest(string line, int words) => string.Join(" ", line.Split(' ').Where(s => s != "").Skip(words));

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// A path that Engine.Find cannot resolve becomes an ArgumentException, printed by Run as "no
    /// object PATH".
    /// </summary>
    static GameObject Find(string path) => Engine.Find(path) ?? throw new ArgumentException("no object " + path);

    static void Tree(Transform t, string indent)
    {
        // An object that is not active itself is left out along with its whole subtree, even where
        // its children are active.
        if (t.gameObject.activeSelf)
        {
            Engine.Print(indent + t.name);
            foreach (Transform child in t)
            {
                Tree(child, indent + "  ");
            }
        }
    }

    static void Show(GameObject go)
    {
        Transform t = go.transform;
        Engine.Print($"{go.name} ({(go.activeInHierarchy ? "active" : "inactive")}) tag {go.tag}, position {t.position}, z rotation {t.rotation.eulerAngles.z}, scale {t.localScale}");
        Engine.Print("  children: " + Format(t.Cast<Transform>().ToList()));
        // The first component is skipped; in Unity that is the Transform, whose position, rotation
        // and scale the first line already shows.
        foreach (Component c in go.GetComponents<Component>().Skip(1))
        {
            // Takes public instance fields and writable properties declared on Component
            // subclasses, which leaves out members declared on Component or Object themselves,
            // such as name and tag.
            var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || (m is PropertyInfo p && p.CanWrite)) && m.DeclaringType.IsSubclassOf(typeof(Component)))
                .Select(m => m.Name + " = " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Engine.Print($"  {c.GetType().Name}: {string.Join(", ", values)}");
        }
    }

    /// <summary>
    /// Unity objects are tested with their bool conversion, so a destroyed one prints as null;
    /// strings are matched before IEnumerable so they don't print as lists of characters, and a
    /// LayerMask prints its bit value.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        Sound s => s.name,
        LayerMask m => m.value.ToString(),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture),
    };
}
