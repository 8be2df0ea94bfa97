// Does the engine's part for typed commands: presses buttons, sends the physics contacts and the
// animation events that Unity would, and runs one frame after each command.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 35: Any scene name other than End, an unknown one included, builds the Main scene.
/// </summary>
public static class Runner
{
    /// <summary>Loads the scene and runs its first frame, where every Start runs before any input.</summary>
    public static void Load(string scene)
    {
        Host.Load(scene == "End" ? Scenes.EndScene : (Action)Scenes.MainScene);
        Host.Frame();
    }

    /// <summary>
    /// Splits the line on spaces into words and dispatches on the first word. A command missing a
    /// needed word throws an index error, which Program prints as an error line.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # return before any frame runs.
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        switch (w[0])
        {
            case "Jump":
            case "Left":
            case "Right":
            case "Pause":
                Host.Press(w[0]);
                break;
            case "F5":
                Host.PressKey(KeyCode.F5);
                break;
            case "mouse":
                Host.Mouse(w[1] == "down");
                break;
            case "enter":
            case "exit":
                // The optional third word names the object whose Collider2D is sent, and it is
                // Player if absent. For example, "enter Shop" sends OnTriggerEnter2D to Shop with
                // the Player's collider.
                Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", Find(w.Length > 2 ? w[2] : "Player").GetComponent<Collider2D>());
                break;
            case "hit":
                // A third word counts as the other object only when it is not a side word. "hit
                // Enermy left" hits Enermy from Player with normal Vector2.left, and "hit Enermy"
                // uses Player and up.
                string other = w.Length > 2 && !IsSide(w[2]) ? w[2] : "Player";
                string side = IsSide(w[w.Length - 1]) ? w[w.Length - 1] : "up";
                Vector2 normal = side == "left" ? Vector2.left : side == "right" ? Vector2.right : Vector2.up;
                Find(w[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(other), contacts = new[] { new ContactPoint2D { normal = normal } } });
                break;
            case "at":
                Transform t = Find(w[1]).transform;
                t.position = new Vector3(Number(w[2]), Number(w[3]), t.position.z);
                break;
            case "anim":
                Find(w[1]).GetComponent<Animator>().Play(w[2]);
                break;
            case "send":
                Find(w[1]).SendMessage(w[2]);
                break;
            case "activate":
                Find(w[1]).SetActive(true);
                break;
            case "set":
                // What the level generator and the player's combat, skills and story would set.
                string[] member = w[1].Split('.');
                // w[1] has the form Type.Field, for example Level_Manager.Level_HowMuch. The type
                // is looked up in the assembly that holds Level_Manager, and only public static
                // fields are accepted.
                FieldInfo field = typeof(Level_Manager).Assembly.GetType(member[0])?.GetField(member[1], BindingFlags.Public | BindingFlags.Static) ?? throw new ArgumentException("no static field " + w[1]);
                // The text is converted to the field's own type with the invariant culture, so
                // decimals are written with a dot.
                field.SetValue(null, Convert.ChangeType(w[2], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "show":
                // GameObject.Find is tried first; if it finds nothing, Find is used, which throws
                // when no object has that name.
                GameObject shown = GameObject.Find(w[1]) ?? Find(w[1]);
                SpriteRenderer sr = shown.GetComponent<SpriteRenderer>();
                Host.Out(shown.name + ": at " + shown.transform.position + ", scale " + shown.transform.localScale + (sr == null ? "" : ", colour " + sr.color));
                break;
            case "wait":
                // wait passes its seconds to Host.Run and returns, so no extra frame is run at the
                // end.
                Host.Run(Number(w[1]));
                return;
            default:
                // An unknown command is reported and does not advance a frame.
                Host.Out("unknown command: " + line);
                return;
        }
        // Every handled command except wait is followed by exactly one frame, so scripts react to
        // the injected press or message in that frame.
        Host.Frame();
    }

    static bool IsSide(string word)
    {
        return word == "up" || word == "left" || word == "right";
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        // Turns a missing object into an exception that names it, instead of a null reference
        // further on.
        return Host.Find(name) ?? throw new ArgumentException("no object named " + name);
    }
}
