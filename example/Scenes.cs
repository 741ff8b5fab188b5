/*
 * Builds each scene of the build list in code. Register names each scene to Engine together with a
 * method that creates its objects. Those methods use Obj, Add, Set, Many and Named to create
 * objects, attach components and write their serialized fields by reflection. Fade, Black and
 * Sound build shared pieces anew for each scene that calls them, so no two scenes share one. Each
 * name given to Set must be a field the component's type has, and each value must fit that field,
 * or SetValue fails.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, each scene built in code as the engine's loader would read it from its file: the
/// objects, their components and the inspector values and wiring that the scripts need.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The order of these calls sets the build indices: Title is 0, DebugSave is 8, and Stage1
        // to Stage3 are 9 to 11.
        Engine.AddScene("Title", Title);
        Engine.AddScene("Prologue", Prologue);
        // Load and save share one layout; the second name is the field through which TSelect
        // reaches the scene component.
        Engine.AddScene("LoadScene", () => Slots<LoadScene, LoadSelect>("LoadScene", "loadScene"));
        Engine.AddScene("SaveScene", () => Slots<SaveScene, SaveSelect>("SaveScene", "saveScene"));
        Engine.AddScene("Setting", Setting);
        Engine.AddScene("Memories", Memories);
        Engine.AddScene("Talk", Talk);
        Engine.AddScene("Epilogue", Epilogue);
        Engine.AddScene("DebugSave", DebugSave);
        // All three stages use one builder, so they differ only by name.
        for(int i = 1; i <= 3; i++) Engine.AddScene("Stage" + i, Stage);
    }

    /// <summary>
    /// Sets tag, parent, position and active state in that order; with no parent the object is a
    /// scene root. The position is set after parenting and is a world position.
    /// </summary>
    private static GameObject Obj(string name, float x = 0, float y = 0, bool active = true, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector2(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds a component and sets its serialized fields, given as name and value in turn.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    private static void Set(object component, params object[] fields)
    {
        // Fields come as name and value pairs, so the list must have even length: "fade", fade,
        // "sound", sound sets two fields.
        for(int i = 0; i < fields.Length; i += 2)
        {
            // Looked up on the runtime type, public or not, so private [SerializeField] fields can
            // be filled as the inspector would fill them.
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
    }

    private static T[] Many<T>(string prefix, int count) where T : Component, new()
    {
        // Creates count root objects named prefix0, prefix1 and so on, each with one T:
        // Many<Text>("Data", 30) gives Data0 to Data29.
        return Enumerable.Range(0, count).Select(i => Add<T>(Obj(prefix + i))).ToArray();
    }

    private static T[] Named<T>(params string[] names) where T : UnityEngine.Object, new()
    {
        // Assets that need only a name, such as clips and sprites; they are attached to no object.
        return names.Select(n => new T { name = n }).ToArray();
    }

    private static Fade Fade()
    {
        var go = Obj("Fade");
        var fade = Add<Fade>(go);
        var cover = Add<Image>(go);
        // The cover starts as transparent black, so the scene is visible until a fade raises its
        // alpha.
        cover.color = new Color(0, 0, 0, 0);
        Set(fade, "image", cover);
        return fade;
    }

    private static GameObject Black()
    {
        var black = Obj("Black");
        Add<SpriteRenderer>(black);
        return black;
    }

    private static Sound Sound()
    {
        var go = Obj("Sound");
        // Three separate audio sources for music, effects and battle, plus clip arrays in the
        // order Field, Battle and Cursor, Enter, Cancel, Buzzer.
        return Add<Sound>(go, "sound", Add<AudioSource>(Obj("Music")), "se", Add<AudioSource>(Obj("SE")),
            "battle", Add<AudioSource>(Obj("Battle")), "soundClip", Named<AudioClip>("Field", "Battle"),
            "run", Named<AudioClip>("Run")[0], "systemSeClip", Named<AudioClip>("Cursor", "Enter", "Cancel", "Buzzer"));
    }

    private static void Title()
    {
        var fade = Fade();
        var black = Black();
        var sound = Sound();
        // SettingStartUp receives the same fade and sound as the title, so both act on one cover
        // and one player.
        var startUp = Add<SettingStartUp>(Obj("SettingStartUp"), "fade", fade, "sound", sound);
        var title = Add<TitleScene>(Obj("Title"), "fade", fade, "settingStartUp", startUp, "black", black);
        var cursor = Obj("TitleCursor");
        // Seven choices stacked 40 apart downward from y 100: Start at 100, Load at 60, and Quit
        // at 100 - 40 × 6 = -140.
        var choices = new[] { "Start", "Load", "Memories", "Tutorial", "Setting", "Credit", "Quit" }
            .Select((n, i) => Add<SpriteRenderer>(Obj(n, 0, 100 - 40 * i))).ToArray();
        Add<TitleCursor>(cursor, "Choices", choices, "titleScene", title, "cursor", Add<SpriteRenderer>(Obj("Cursor")));
    }

    private static void Setting()
    {
        var setting = Obj("Setting");
        // SettingData and SettingScene share one object and refer to each other through the
        // settingData and set fields.
        var data = Add<SettingData>(setting);
        var scene = Add<SettingScene>(setting);
        var bgm = Add<Slider>(Obj("BGM"));
        var se = Add<Slider>(Obj("SE"));
        // Menu, finish and speed positions are given as inspector arrays; speedItem and speed have
        // four entries each.
        Set(scene, "menuItem", new[] { new Vector2(-200, 100), new Vector2(-200, 0), new Vector2(-200, -100) },
            "finishItem", new[] { new Vector2(200, -200), new Vector2(300, -200) },
            "speedItem", new[] { new Vector2(0, 100), new Vector2(50, 100), new Vector2(100, 100), new Vector2(150, 100) },
            "speed", new[] { 0.3f, 0.15f, 0.07f, 0.01f }, "settingData", data,
            "cursor", Add<SpriteRenderer>(Obj("SettingCursor")), "speedCursor", Add<Image>(Obj("SpeedCursor")));
        var order = Obj("Order");
        // Cover starts inactive.
        var cover = Obj("Cover", active: false);
        var panels = new[] { "SpeedPanel", "BGMPanel", "SEPanel" }.Select(n => Add<Canvas>(Obj(n))).ToArray();
        // All three panels share sorting order 50.
        foreach(var panel in panels) panel.sortingOrder = 50;
        // cober and coberImg both receive the Cover object, once as its renderer and once as the
        // object itself.
        Set(scene, "settingDisplayOrder", Add<SettingDisplayOrder>(order, "cober", Add<SpriteRenderer>(cover), "coberImg", cover,
            "mesSpeed", panels[0], "bgm", panels[1], "se", panels[2]));
        var sample = Obj("Sample");
        var pop = Add<MessagePop>(sample, "blowMess", Add<TextMeshProUGUI>(sample), "settingData", data);
        Set(data, "mesPop", pop, "set", scene, "soundSlider", bgm, "seSlider", se);
        // The listener drops the slider's new value and calls MoveSlider with no argument.
        bgm.onValueChanged.AddListener(v => data.MoveSlider());
        se.onValueChanged.AddListener(v => data.MoveSlider());
    }

    /// <summary>
    /// The load and save screens: eight labelled slots, two to a row.
    /// </summary>
    private static void Slots<TScene, TSelect>(string name, string sceneField) where TScene : MonoBehaviour, new() where TSelect : MonoBehaviour, new()
    {
        var go = Obj(name);
        // Slot0 to Slot7 fill the scene's DataName_ field.
        var scene = Add<TScene>(go, "DataName_", Many<TextMeshProUGUI>("Slot", 8));
        // Frames sit in two columns at x 0 and 300, in rows 100 apart from y 150. Frame5 has i % 2
        // = 1 and i / 2 = 2, so it sits at (300, -50).
        var frames = Enumerable.Range(0, 8).Select(i => Add<SpriteRenderer>(Obj("Frame" + i, 300 * (i % 2), 150 - 100 * (i / 2)))).ToArray();
        // setSpr holds two sprites, named Off and On.
        Add<TSelect>(go, "sprs", frames, sceneField, scene, "setSpr", Named<Sprite>("Off", "On"));
    }

    private static void DebugSave()
    {
        var go = Obj("DebugSave");
        // 30 Data texts, 5 Debug texts and one DebugLoad text.
        Add<DebugSaveScene>(go, "DataText", Many<Text>("Data", 30), "debugTextBox", Many<Text>("Debug", 5),
            "debugLoad", Add<Text>(Obj("DebugLoad")));
    }

    private static void Prologue()
    {
        var confirm = Obj("ConfirmView");
        // Watch at y 0, Skip at y -40 and the cursor are children of ConfirmView; confirmView
        // points back at the object that holds PrologueInit.
        var init = Add<PrologueInit>(confirm, "select", new[] { Obj("Watch", parent: confirm), Obj("Skip", 0, -40, parent: confirm) },
            "confirmView", confirm, "cursor", Obj("PrologueCursor", parent: confirm));
        // ProView starts inactive, and Prologue sits on it, so Engine.Tick calls none of its
        // methods until the object is activated.
        var view = Obj("ProView", active: false);
        // The lines may carry rich-text tags; Next starts hidden.
        Set(init, "prologue", Add<Prologue>(view, "textmes", new[] { "Long ago, the stars fell.",
            "One of them was <color=#ff0000>red</color>.", "Its light woke the forest." },
            "proView", view, "next", Obj("Next", active: false), "text", Add<TextMeshProUGUI>(Obj("ProText"))));
    }

    private static void Epilogue()
    {
        Add<Epilogue>(Obj("Epilogue"), "textmes", new[] { "The star went home.", "The <b>forest</b> slept again.", "The end." },
            "proView", Obj("EpiView", active: false), "next", Obj("EpiNext", active: false),
            "text", Add<TextMeshProUGUI>(Obj("EpiText")), "trial", true);
    }

    private static void Memories()
    {
        // Six objects, Enemy0 to Enemy5, all tagged Enemy.
        Add<Memories>(Obj("Memories"), "enemys", Enumerable.Range(0, 6).Select(i => Obj("Enemy" + i, tag: "Enemy")).ToArray());
        var player = Obj("Player", tag: "Player");
        Add<Rigidbody2D>(player);
        Add<Collider2D>(player);
        var door = Obj("Door");
        // The door and the player both sit at the origin with the default radius of 0.5. The
        // distance 0 is below 0.5 + 0.5, so they touch from the first tick.
        Add<Collider2D>(door);
        var open = Add<MemoriesOpen>(door);
        // The menu starts inactive.
        var menu = Obj("MemoriesMenu", active: false);
        Set(open, "memoriesMenu", menu);
        // No sits at y 0 and Yes at -40 under the menu; memoriesOpen points back at the door's
        // component.
        Add<MemoriesMenu>(menu, "spr", Add<SpriteRenderer>(Obj("MenuCursor", parent: menu)),
            "gObj", new[] { Obj("No", parent: menu), Obj("Yes", 0, -40, parent: menu) },
            "memoriesOpen", open);
    }

    private static void Talk()
    {
        var fade = Fade();
        var black = Black();
        // Floor1 to Floor3 start inactive.
        var stage = Add<StoryStage>(Obj("StoryStage"), "fade", fade,
            "Floor", Enumerable.Range(1, 3).Select(i => Obj("Floor" + i, active: false)).ToArray(), "black", black);
        var hero = Obj("Hero");
        var heroBody = Add<Rigidbody2D>(hero);
        var heroCollider = Add<Collider2D>(hero);
        // The hero and target have radius 0.1, so they touch only when their centres are under 0.2
        // apart. The target at (100, 100) starts far out of reach.
        heroCollider.radius = 0.1f;
        var heroAnimator = Add<Animator>(hero);
        var move = Add<StoryMove>(hero, "rb", heroBody, "center", heroCollider);
        var dir = Add<StoryDir>(hero, "anime", heroAnimator);
        var target = Add<Collider2D>(Obj("Target", 100, 100));
        target.radius = 0.1f;
        Set(move, "target", target, "storyDir", dir);
        var icon = Obj("Icon");
        // One controller with an Icons state of 1 second followed by Idle, where the animator then
        // stays.
        var iconObj = Add<StoryIcon>(icon, "anime", Add<Animator>(icon),
            "icon", new[] { new RuntimeAnimatorController(("Icons", 1f), ("Idle", 0f)) });
        var bubble = Obj("Bubble");
        var text = Add<TextMeshPro>(bubble);
        var pop = Add<StoryPopUp>(bubble, "mes", Add<SpriteRenderer>(bubble), "tmp", text);
        var talk = Add<StoryTalk>(bubble, "mes", new[] { "Where are we?", "Look, the <color=#ffcc00>star</color>!" }, "blowMess", text);
        var wait = Add<StoryWait>(Obj("Wait"));
        // Boss and Shot both sit at (0, 4), so once Shot is active their centres coincide and they
        // touch. Ground lies 2 below them.
        Add<Collider2D>(Obj("Boss", 0, 4, tag: "Enemy"));
        var shotObj = Obj("Shot", 0, 4, active: false);
        var shot = Add<StoryShot>(shotObj, "go", shotObj, "rb", Add<Rigidbody2D>(shotObj));
        Add<Collider2D>(shotObj).radius = 0.1f;
        Add<Collider2D>(Obj("Ground", 0, 2)).radius = 0.1f;
        // Each tuple holds a kind, an ID, a vector, a power and a stay flag; they are copied in
        // this order into Step0 to Step9.
        var steps = new (StoryEvent.Events ev, int id, Vector2 v, float power, bool stay)[]
        {
            (StoryEvent.Events.BlowPop, 0, default, 1, false), (StoryEvent.Events.Talk, 0, default, 0, true),
            (StoryEvent.Events.Dir, 0, new Vector2(1, 0), 0, false), (StoryEvent.Events.Move, 0, new Vector2(2, 0), 2, true),
            (StoryEvent.Events.Icon, 0, default, 0, true), (StoryEvent.Events.Wait, 0, default, 0.5f, true),
            (StoryEvent.Events.Shot, 0, default, 0, true), (StoryEvent.Events.Talk, 0, default, 0, true),
            (StoryEvent.Events.BlowPop, 0, default, -1, true), (StoryEvent.Events.Stage, 0, default, 0, true),
        };
        // One object per step, each with an EventArgs component whose fields are filled below by
        // deconstructing the tuple.
        var args = steps.Select((s, i) => Add<EventArgs>(Obj("Step" + i))).ToArray();
        for(int i = 0; i < steps.Length; i++)
        {
            (args[i].ev, args[i].ID, args[i].vector2, args[i].power, args[i].stay) = steps[i];
        }
        // Each story list holds a single component, and startUp is true.
        var story = Add<StoryEvent>(Obj("Story"), "startUp", true, "storyMove", new[] { move }, "storyDir", new[] { dir },
            "storyTalk", new[] { talk }, "storyPopUp", new[] { pop }, "storyIcon", new[] { iconObj },
            "storyWait", wait, "storyStage", stage, "storyShot", shot, "args", args);
        // These six components receive storyEvent only after StoryEvent exists, which closes the
        // loop between them; dir and shot are not given it.
        foreach(var c in new Component[] { stage, move, iconObj, pop, talk, wait }) Set(c, "storyEvent", story);
    }

    private static void Stage()
    {
        var fade = Fade();
        var black = Black();
        var sound = Sound();
        var player = Obj("Player", tag: "Player");
        Add<Rigidbody2D>(player);
        Add<Collider2D>(player);
        var map = Obj("Map");
        // StageInit and MapTransition share the Map object; MapTransition receives the player and
        // this stage's own sound.
        Add<StageInit>(map, "map", Add<MapTransition>(map, "player", player, "sound", sound), "black", black, "fade", fade);
    }
}
