/*
 * Drives the scenes from a console. Main loads the named scene, or Title with no argument, then
 * passes each input line to Run until Quit is set or input ends. Run parses a command and acts
 * through a text field, a component method or a key press, then advances the engine with Step,
 * which sets the held keys before each Engine.Tick. Show walks the active objects of every loaded
 * scene through List and Describe, one line per object. Start does its one-time setup on the first
 * call only, so later calls just clear Quit and load a scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the scripts: loads a scene of the build list, then takes typed
/// commands, one a line, and steps the engine after each.
/// </summary>
public static class Host
{
    /// <summary>
    /// The key words a command may start with; a first word that is neither here nor one of the
    /// named commands is reported as unknown.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "z", KeyCode.Z }, { "x", KeyCode.X }, { "enter", KeyCode.Return }, { "up", KeyCode.UpArrow },
        { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
    };
    /// <summary>
    /// Set on the first Start, so the build list is registered and the quitting handler attached
    /// once, however often Start is called.
    /// </summary>
    private static bool registered;

    /// <summary>
    /// Set through Application.quitting; it ends Main's loop and cuts short any steps still left in
    /// Step.
    /// </summary>
    public static bool Quit { get; private set; }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Title");
        string line;
        // Ends when a script quits or when input reaches its end, where ReadLine returns null.
        while(!Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        if(!registered)
        {
            registered = true;
            Scenes.Register();
            Application.quitting += () => Quit = true;
        }
        // Cleared on every Start, so the host can run again after a quit.
        Quit = false;
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Runs one typed command; show takes no step, the others one, or N where a number follows.
    /// </summary>
    public static void Run(string line)
    {
        // At most three words, so the third keeps its inner spaces: "type Name hello world" gives
        // "type", "Name" and "hello world".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if(words.Length == 0) return;
        // The second word as a count, or 1 where it is absent or not a number: "wait 30" steps 30
        // times and "z" once. A count of 0 or less runs no tick.
        int steps = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        switch(words[0])
        {
            case "show":
                Console.Write(Show());
                return;
            case "wait":
                Step(steps);
                return;
            case "type":
                // Sets the first Text component whose object has the given name; with no third
                // word the text is emptied.
                var field = UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.gameObject.name == words[1]);
                if(field == null) Console.WriteLine("No text " + words[1]);
                else field.text = words.Length > 2 ? words[2] : string.Empty;
                break;
            case "click":
                // The optional third word is converted by Click to each parameter's type.
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            default:
                // Any other first word must be a key name; that key is then held for the given
                // number of steps.
                if(!keys.TryGetValue(words[0], out KeyCode key))
                {
                    Console.WriteLine("Unknown command " + words[0]);
                    return;
                }
                Step(steps, key);
                return;
        }
        // Only type and click reach this line, so the scripts get one step to see the change;
        // every other command has already returned.
        Step(1);
    }

    /// <summary>
    /// Each command is a new press: a key goes down on its first step and is held for the rest.
    /// </summary>
    private static void Step(int steps, params KeyCode[] held)
    {
        // Clearing first makes the previous command's keys count as released. For "z 3", Z reads
        // as down on the first tick and as only held on the next two.
        Input.SetKeys();
        // Stops early once a tick raises quitting.
        for(int i = 0; i < steps && !Quit; i++)
        {
            Input.SetKeys(held);
            Engine.Tick();
        }
    }

    /// <summary>
    /// As a UI button: a public method of the first such component in the loaded scenes.
    /// </summary>
    private static void Click(string target, string number)
    {
        // For "A.B", a component of type A gets its method B called. Only the first and last parts
        // are used, and a target with no dot uses the same word as both type and method.
        string[] parts = target.Split('.');
        // Compares only the simple name of the runtime type, not base types or namespaces.
        var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]);
        // GetMethod without flags looks only at public methods; with no component or no such
        // method, nothing is invoked.
        var method = component?.GetType().GetMethod(parts[parts.Length - 1]);
        if(method == null)
        {
            Console.WriteLine("No " + target);
            return;
        }
        try
        {
            // Every parameter gets the same argument, converted with the invariant culture, so
            // "A.B 0.5" passes 0.5 to a float parameter. A method with no parameters gets an empty
            // array.
            method.Invoke(component, method.GetParameters()
                .Select(p => Convert.ChangeType(number, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch(Exception e)
        {
            // Invoke wraps the method's own exception, so the inner message is printed. A failed
            // conversion lands here too.
            Console.WriteLine("Exception in " + target + ": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// The screen as text: a line for each object active in the hierarchy of each loaded scene.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder();
        // Scenes in SceneManager's order, each under a bracketed header.
        for(int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            text.AppendLine("[" + scene.name + "]");
            foreach(GameObject go in scene.GetRootGameObjects()) List(go, text);
        }
        return text.ToString();
    }

    /// <summary>
    /// An active object's line, then its children's.
    /// </summary>
    private static void List(GameObject go, StringBuilder text)
    {
        // An inactive object hides its whole subtree, because its children are never visited.
        if(!go.activeSelf) return;
        text.Append(go.name);
        // Each component appends its own fields to the object's line; a component with no case
        // below adds nothing.
        foreach(Component c in go.GetComponents<Component>()) text.Append(Describe(c));
        text.AppendLine();
        foreach(Transform child in go.transform) List(child.gameObject, text);
    }

    private static string Describe(Component c)
    {
        switch(c)
        {
            // Only x and y of the world position are shown.
            case Transform t: return " " + Pair(t.position.x, t.position.y);
            case Text t: return " text=" + Quote(t.text);
            case TextMeshProUGUI t: return " text=" + Quote(t.text);
            case TextMeshPro t: return " text=" + Quote(t.text) + " alpha=" + Num(t.color.a);
            // The sprite name is left out when there is no sprite; alpha is always shown.
            case SpriteRenderer r: return (r.sprite != null ? " sprite=" + r.sprite.name : string.Empty) + " alpha=" + Num(r.color.a);
            case Image image: return " alpha=" + Num(image.color.a);
            case Slider slider: return " value=" + Num(slider.value);
            case Canvas canvas: return " order=" + canvas.sortingOrder;
            case AudioSource a:
                // clip names the clip only while it is playing, and shows - otherwise; last and
                // shots come from PlayOneShot calls.
                return " clip=" + (a.isPlaying ? a.clip.name : "-") + " volume=" + Num(a.volume) +
                    " last=" + (a.lastOneShot != null ? a.lastOneShot.name : "-") + " shots=" + a.oneShots;
            case Animator a:
                // Each parameter is shown as name=value, with floats rounded like every other
                // number; the state is - without a controller.
                return " state=" + (a.stateName ?? "-") +
                    string.Concat(a.parameters.Select(p => " " + p.Key + "=" + (p.Value is float f ? Num(f) : p.Value)));
            // frozen marks a body whose simulated flag is off.
            case Rigidbody2D rb: return " velocity=" + Pair(rb.velocity.x, rb.velocity.y) + (rb.simulated ? string.Empty : " frozen");
            default: return string.Empty;
        }
    }

    private static string Num(float f)
    {
        // Two decimals with a dot as separator, whatever the machine's culture: 0.456 shows as
        // 0.46 and 1.0 as 1.
        return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);
    }

    private static string Pair(float x, float y)
    {
        return "(" + Num(x) + "," + Num(y) + ")";
    }

    private static string Quote(string s)
    {
        // Newlines become a literal \n, so a text never breaks its object's line.
        return "\"" + s.Replace("\n", "\\n") + "\"";
    }
}
