/*
 * Carries out one command line against the loaded scene through Host. The words are separated by
 * spaces: wait runs whole frames, click calls a script method by reflection, enter/exit/hit send
 * physics messages, set writes a public field, pref stores a preference and show prints the scene.
 * Object names are resolved by Find, which prefers active objects. Argument words become typed
 * values through Parse, which also turns a name into a GameObject. A missing word throws
 * IndexOutOfRangeException and an unknown name throws ArgumentException; Program prints either and
 * reads the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start's commands: wait, click, enter, exit, hit, set, pref and show.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // Empty entries are dropped, so a run of spaces separates words like one space, and a line
        // of only spaces gives no words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // A blank line has no first word and does nothing.
            case null:
                break;
            case "wait":
                // The seconds are parsed with the invariant culture and turned into frames of 1/30
                // s: "wait 2" runs 60 frames, "wait 0.01" rounds 0.3 to 0 and runs none, and a
                // negative time runs none.
                for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 30); frames > 0; frames--)
                {
                    Host.Frame(1f / 30);
                }
                break;
            case "click":
                // Every word from the fourth on is a method argument, and their count selects
                // among overloads.
                Click(Find(words[1]), words[2], words.Skip(3).ToArray());
                break;
            case "enter":
                // The first object receives the message and the second is the one touching it;
                // enter, exit and hit differ only in the message name.
                Host.Touch(Find(words[1]), "OnTriggerEnter", Find(words[2]));
                break;
            case "exit":
                Host.Touch(Find(words[1]), "OnTriggerExit", Find(words[2]));
                break;
            case "hit":
                Host.Touch(Find(words[1]), "OnCollisionEnter", Find(words[2]));
                break;
            case "set":
                // First throws when no component's type name matches exactly; GetField then finds
                // public fields only.
                Component script = Find(words[1]).GetComponents<Component>().First(c => c.GetType().Name == words[2]);
                FieldInfo field = script.GetType().GetField(words[3]);
                // The value word goes through Parse, so enums, GameObject names and convertible
                // primitives are accepted.
                field.SetValue(script, Parse(words[4], field.FieldType));
                break;
            case "pref":
                PlayerPrefs.SetString(words[1], words[2]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The scene's object of that name, an active one first.
    /// </summary>
    public static GameObject Find(string name)
    {
        // OrderBy puts false before true, so objects active in the hierarchy come first; it is
        // stable, so among equals the earliest in Host.Objects wins.
        return Host.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Calls a public method of a script on target, as a button does, with the words converted to
    /// its parameter types.
    /// </summary>
    static void Click(GameObject target, string methodName, string[] args)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Candidates are public methods with that name and argument count, tried script by
            // script. A FormatException while converting moves on to the next candidate, but
            // Enum.Parse's or Find's ArgumentException ends the command.
            foreach (MethodInfo method in script.GetType().GetMethods().Where(m => m.Name == methodName && m.GetParameters().Length == args.Length))
            {
                object[] values;
                try
                {
                    values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
                }
                catch (FormatException)
                {
                    continue;
                }
                // DoNotWrapExceptions lets the method's own exception reach the caller with its
                // own type instead of TargetInvocationException.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
                return;
            }
        }
        // Reached when no candidate exists or when every candidate's words failed to convert.
        throw new ArgumentException("no method " + methodName + " on " + target.name);
    }

    static object Parse(string value, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, value);
        }
        if (type == typeof(GameObject))
        {
            return Find(value);
        }
        // The invariant culture makes "1.5" become 1.5f whatever the machine's locale.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints each object with its active flag, text, fill, interactable and material, then the prefs.
    /// </summary>
    static void Show()
    {
        foreach (GameObject go in Host.Objects)
        {
            // activeSelf is the object's own flag, so a child of an inactive parent still prints
            // active.
            string line = go.name + (go.activeSelf ? " active" : " inactive");
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            Renderer renderer = go.GetComponent<Renderer>();
            // Newlines are written as \n so each object stays on one output line.
            line += text != null ? " text=\"" + text.text.Replace("\n", "\\n") + "\"" : string.Empty;
            line += image != null ? " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture) : string.Empty;
            line += button != null ? " interactable=" + button.interactable : string.Empty;
            line += renderer != null && renderer.material != null ? " material=" + renderer.material.name : string.Empty;
            Console.WriteLine(line);
        }
        // Prefs are sorted by key, so the listing order doesn't depend on how they were stored.
        foreach (var pref in Host.Prefs.OrderBy(p => p.Key))
        {
            Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
        }
    }
}
