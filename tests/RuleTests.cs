/*
 * Checks the rules the JobTests rest on: level and checkpoint bookkeeping in PlayerStates, cursor
 * wrapping and stops, setting bounds and reverts, tag-safe typing, the waiting of story steps, and
 * slot files. Typed steps a scene one command at a time and checks the partly typed text at each
 * step.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Played
{
    [Fact]
    public void ALoadedGameKeepsItsCheckpoint()
    {
        // A hit before AddArea and one after: ReStart on the loaded slot must return to the
        // checkpoint's 59 and damage 1, not 57.
        PlayerStates.InitGame();
        PlayerStates.Damage();
        PlayerStates.AddArea();
        PlayerStates.Damage();
        new PlayerData().Save(0, PlayerStates.GetConvertPlayerData());
        PlayerStates.InitGame();

        Assert.StartsWith("[Stage1]", Play("LoadScene", "wait 1", "z"));
        PlayerStates.ReStart();
        Assert.Equal(59, PlayerStates.GetLv());
        Assert.Equal(1, PlayerStates.GetDamage());
    }

    [Fact]
    public void TitleChoicesOpenOverItLoadOrAreMissing()
    {
        // The load screen opens over the title and x closes it.
        string shown = Choose(1);
        Assert.Contains("[LoadScene]", shown);
        Assert.Contains("(-128,60)", Line(Type("wait 10", "up"), "Cursor"));
        Assert.DoesNotContain("[LoadScene]", Type("wait 1", "x"));

        Assert.StartsWith("[Memories]", Choose(2));
        // Choices 3 and 5 are missing scenes: the title stays the only scene, and after up its
        // cursor sits at y 100 - 40 * (choice - 1), -20 or -60.
        foreach(int missing in new[] { 3, 5 })
        {
            string log = Logged(() => shown = Choose(missing));
            Assert.Contains("couldn't be loaded: it is not in the build list", log);
            Assert.Equal(1, shown.Count(c => c == '['));
            Assert.Contains("(-128," + (140 - 40 * missing) + ")", Line(Type("wait 10", "up"), "Cursor"));
        }
        Assert.False(Host.Quit);
        // Only the last choice, 6, quits.
        Choose(6);
        Assert.True(Host.Quit);
    }

    [Fact]
    public void CursorsWrapOnTheTitleAndStopAtTheSlotEnds()
    {
        // Up from choice 0 wraps to choice 6 at y -140; down wraps back to 100.
        string shown = Play("Title", "wait 1", "up");
        Assert.Contains("(-128,-140)", Line(shown, "Cursor"));
        Assert.Contains("(-128,100)", Line(Type("wait 10", "down"), "Cursor"));

        // Left and up at slot 0 leave it lit instead of wrapping.
        shown = Play("SaveScene", "wait 1", "left", "wait 1", "up");
        Assert.Contains("sprite=On", Line(shown, "Frame0"));
        shown = Type("wait 1", "down", "wait 1", "down", "wait 1", "down", "wait 1", "right", "wait 1", "right", "wait 1", "down");
        Assert.Contains("sprite=On", Line(shown, "Frame7"));
        Assert.Contains("sprite=Off", Line(shown, "Frame6"));
    }

    [Fact]
    public void SettingsHoldTheirBoundsAndExitPutsBackWhatWasStored()
    {
        var stored = new SettingValue { sound = 0.5f };
        DataBank.Store("Setting", stored);
        DataBank.Save("Setting");
        Choose(4);
        // Thirty lefts stop at x 0 and 0.3, forty rights at x 150: 50 a speed step, bounded at
        // both ends.
        string shown = Type("wait 1", "z", "left 30");
        Assert.Contains("(0,100)", Line(shown, "SpeedCursor"));
        Assert.Equal(0.3f, Setting.MesSpeed);
        Assert.Contains("(150,100)", Line(Type("right 40"), "SpeedCursor"));

        // From the stored 0.5, extra presses must stop the slider at 1 and at 0, with the music
        // following.
        shown = Type("z", "wait 8", "down", "wait 8", "z", "right 10");
        Assert.Contains("value=0.7", Line(shown, "BGM"));
        Assert.Contains("value=1", Line(Type("right 20"), "BGM"));
        shown = Type("left 100");
        Assert.Contains("value=0", Line(shown, "BGM"));
        Assert.Contains("volume=0", Line(shown, "Music"));

        // This exit drops the changes, putting back the stored volume 0.5 and speed 0.07.
        shown = Type("z", "wait 3", "right", "wait 8", "down", "z", "wait 30");
        Assert.DoesNotContain("[Setting]", shown);
        Assert.Contains("volume=0.5", Line(shown, "Music"));
        Assert.Equal(0.07f, Setting.MesSpeed);
    }

    [Fact]
    public void TypingAddsATagWholeNeverHalf()
    {
        Host.Start("Prologue");
        Typed("z", "ProText", 200, "<color=#ff0000>red</color>");
        Host.Start("Epilogue");
        Typed("wait 1", "EpiText", 200, "<b>forest</b>");

        Setting.MesSpeed = 0.07f;
        Play("Talk", "wait 70", "z", "wait 180");
        Typed("wait 1", "Bubble", 150, "<color=#ffcc00>star</color>!");

        Choose(4);
        var pop = Object.FindObjectOfType<MessagePop>();
        // The settings sample message is swapped for a tagged one, through its private field, so
        // it is checked the same way.
        typeof(MessagePop).GetField("mes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pop, "a<b>c</b>");
        pop.SetViewMessTime(0);
        Typed("wait 1", "Sample", 10, "a<b>c</b>");
    }

    /// <summary>
    /// Steps one at a time, and at each the named text holds only whole tags; at the end, the text.
    /// </summary>
    private static void Typed(string first, string name, int steps, string end)
    {
        Type(first);
        for(int i = 0; i < steps; i++)
        {
            // A tag added whole leaves as many < as > at each step.
            string text = Line(Type("wait 1"), name);
            Assert.Equal(text.Count(c => c == '<'), text.Count(c => c == '>'));
        }
        Assert.Contains(end, Line(Host.Show(), name));
    }

    [Fact]
    public void AStayStepWaitsForEveryCountedStepBeforeIt()
    {
        PlayerStates.InitGame();
        // z pressed early: while the bubble is still at alpha 0.3, the hero must not move yet.
        string shown = Play("Talk", "wait 5", "z", "wait 1", "z", "wait 10");
        Assert.Contains("text=\"Where are we?\" alpha=0.3", Line(shown, "Bubble"));
        Assert.Contains("velocity=(0,0)", Line(shown, "Hero"));

        Assert.Contains("velocity=(2,0)", Line(Type("wait 45"), "Hero"));
        Assert.Contains("state=Icons", Line(Type("wait 50"), "Icon"));

        // A None step is owed no finish, and the run stops after its last step, stay or not.
        Host.Start("Talk");
        // FindObjectsOfType lists components by scene, then object, then component order; these
        // indices pick the first and tenth found.
        var steps = Object.FindObjectsOfType<EventArgs>();
        steps[0].ev = StoryEvent.Events.None;
        (steps[9].ev, steps[9].power, steps[9].stay) = (StoryEvent.Events.Wait, 0.1f, false);
        Assert.Contains("velocity=(2,0)", Line(Type("wait 70", "z", "wait 10"), "Hero"));
        string log = Logged(() => Type("wait 250", "z", "wait 70"));
        Assert.DoesNotContain("Exception", log);
        Assert.StartsWith("[Talk]", Host.Show());
    }

    [Fact]
    public void PlayerStatesRules()
    {
        PlayerStates.InitGame();
        // Each hit costs as many levels as hits so far: 60 to 59, 57, 54.
        var lv = Enumerable.Range(0, 3).Select(i => { PlayerStates.Damage(); return PlayerStates.GetLv(); });
        Assert.Equal(new[] { 59, 57, 54 }, lv.ToArray());
        // Cheat mode leaves both level and damage count unchanged.
        PlayerStates.SetCheatMode(true);
        PlayerStates.Damage();
        Assert.Equal((54, 3), (PlayerStates.GetLv(), PlayerStates.GetDamage()));
        PlayerStates.SetCheatMode(false);

        // NextStage keeps the level but clears the damage and area.
        PlayerStates.NextStage();
        Assert.Equal((54, 0, 2, -1), (PlayerStates.GetLv(), PlayerStates.GetDamage(), PlayerStates.GetStage(), PlayerStates.GetArea()));
        PlayerStates.Damage();
        // ReStart returns to the stage's starting 54 without damage; FullRecovery sets 60.
        PlayerStates.ReStart();
        Assert.Equal((54, 0), (PlayerStates.GetLv(), PlayerStates.GetDamage()));
        PlayerStates.FullRecovery();
        Assert.Equal(60, PlayerStates.GetLv());
        PlayerStates.NextArea();
        Assert.Contains("ステージ:2<size=50%>エリア1の休憩所", PlayerStates.GetDataName(0));
    }

    [Fact]
    public void MesSpeedHasFourSpeedsAndZeroForAnyOtherIndex()
    {
        var speeds = new[] { -1, 0, 1, 2, 3, 4 }.Select(i => new SettingValue { mesSpeed = i }.MesSpeed);
        Assert.Equal(new[] { 0, 0.3f, 0.15f, 0.07f, 0.01f, 0 }, speeds.ToArray());
    }

    [Fact]
    public void SlotsKeepThreeDigitKeysAndANeverSavedSlotIsEmpty()
    {
        // A slot never saved loads with stage -1 and writes no file.
        Assert.Equal(-1, new PlayerData().Load(5).getStage());
        new PlayerData().Save(7, new PlayerData());
        new PlayerData().Save(12, new PlayerData());
        // Slot numbers are padded to three digits: 7 gives Player007.json.
        var files = Directory.GetFiles(Application.persistentDataPath).Select(Path.GetFileName).OrderBy(f => f);
        Assert.Equal(new[] { "Player007.json", "Player012.json" }, files.ToArray());
    }

    [Fact]
    public void SaveDataWithNothingStoredGivesNoDataAndKeepsThePictureCount()
    {
        PlayerStates.SetCg(3);
        // Nothing stored gives No Data in all 30 names and leaves the picture count set above.
        SaveData data = new SaveData().Load();
        Assert.All(Enumerable.Range(0, 30), i => Assert.EndsWith("No Data", data.GetName(i)));
        Assert.Equal(3, PlayerStates.GetCg());
    }
}
