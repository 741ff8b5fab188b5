/*
 * Drives the example as a player would through Played: each test presets PlayerStates, Setting or
 * saved slots, starts a scene with Play or Choose, feeds commands such as waits, z, x and arrow
 * keys, then checks both the lines Host.Show prints per named object and the static state left
 * behind. The tests share static state, so they rely on running one at a time in a fresh data
 * folder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test for each job, played through the example's scenes and typed commands.
/// </summary>
public class JobTests : Played
{
    [Fact]
    public void TitleFadesInMovesTheCursorAndStartsANewGame()
    {
        // The new game chosen below must discard these values, giving level 60, stage 1 and no
        // damage.
        PlayerStates.DebugSet(10, 5, 3, 3, 2);
        string shown = Play("Title", "wait 26");
        Assert.Contains("alpha=0", Line(shown, "Fade"));
        Assert.Equal(string.Empty, Line(shown, "Black"));
        // One down moves the cursor from choice 0 at y 100 to choice 1 at y 60.
        Assert.Contains("(-128,60)", Line(Type("down"), "Cursor"));

        shown = Type("wait 10", "up", "wait 10", "z", "wait 30");
        Assert.StartsWith("[Prologue]", shown);
        Assert.Equal(60, PlayerStates.GetLv());
        Assert.Equal(1, PlayerStates.GetStage());
        Assert.Equal(0, PlayerStates.GetDamage());
    }

    [Fact]
    public void SettingsAreStoredAndBackAfterARestart()
    {
        string shown = Choose(4);
        Assert.Contains("[Setting]", shown);
        // With nothing stored the speed starts at 0.07; one right reaches the fastest, 0.01, drawn
        // at x 150.
        shown = Type("wait 1", "z", "right");
        Assert.Contains("order=51", Line(shown, "SpeedPanel"));
        Assert.Contains("(150,100)", Line(shown, "SpeedCursor"));
        Assert.Equal(0.01f, Setting.MesSpeed);

        // One left on the BGM slider from its default 1 must give 0.95, and the music follows at
        // once.
        shown = Type("z", "wait 8", "down", "wait 8", "z", "left");
        Assert.Contains("value=0.95", Line(shown, "BGM"));
        Assert.Contains("volume=0.95", Line(shown, "Music"));

        // This exit keeps the changes, so the restarted title below shows them again.
        shown = Type("z", "wait 3", "right", "z", "wait 30");
        Assert.DoesNotContain("[Setting]", shown);

        shown = Play("Title", "wait 1");
        Assert.Contains("volume=0.95", Line(shown, "Music"));
        Assert.Equal(0.01f, Setting.MesSpeed);
    }

    [Fact]
    public void SaveWritesTheStateIntoASlotAndClosesToLetTheGameGoOn()
    {
        // Area 1 and one hit leave level 59, the values the slot must show.
        PlayerStates.InitGame();
        PlayerStates.AddArea();
        PlayerStates.Damage();
        Play("Stage1", "wait 1");
        // A rest area opens the save screen over the stage and freezes the game.
        SceneManager.LoadScene("SaveScene", LoadSceneMode.Additive);
        Freezer.Freeze();

        // Right moves from slot 0 to slot 1, where z writes the live state.
        string shown = Type("wait 1", "right", "wait 1", "z");
        Assert.Contains("sprite=On", Line(shown, "Frame1"));
        Assert.Contains("ステージ:1<size=50%>エリア1の休憩所", Line(shown, "Slot1"));
        Assert.Contains("Lv.59", Line(shown, "Slot1"));
        Assert.Equal(59, new PlayerData().Load(1).getLv());

        // x must close the save scene and lift the freeze.
        shown = Type("x");
        Assert.DoesNotContain("[SaveScene]", shown);
        Assert.DoesNotContain("frozen", Line(shown, "Player"));
    }

    [Fact]
    public void LoadPutsASavedSlotIntoThePlayerStateAndLoadsItsStage()
    {
        // Loading this slot must give level 50, damage 3 and stage 2; its name entry is saved as
        // well.
        PlayerStates.DebugSet(60, 50, 3, 2, 1);
        new PlayerData().Save(2, PlayerStates.GetConvertPlayerData());
        var names = new SaveData();
        names.Save(names, 2, PlayerStates.GetDataName(2));
        PlayerStates.InitGame();

        string shown = Choose(1);
        Assert.Contains("Lv.50", Line(shown, "Slot2"));
        // A first z alone must not load: the live level stays at InitGame's 60.
        shown = Type("z");
        Assert.Contains("[LoadScene]", shown);
        Assert.Equal(60, PlayerStates.GetLv());

        // Only down then z applies slot 2 and loads its stage.
        shown = Type("down", "wait 1", "z");
        Assert.StartsWith("[Stage2]", shown);
        Assert.Equal(50, PlayerStates.GetLv());
        Assert.Equal(3, PlayerStates.GetDamage());
    }

    [Fact]
    public void DebugSaveSavesTheFieldsAndLoadsTheSlotNamed()
    {
        string shown = Play("DebugSave", "wait 1", "type Debug0 70", "type Debug1 65", "type Debug2 1", "type Debug3 3",
            "type Debug4 none", "click DebugSaveScene.DebugSave 4");
        Assert.Contains("ステージ:3<size=50%>エリア0の休憩所", Line(shown, "Data4"));
        Assert.Contains("Lv.65", Line(shown, "Data4"));

        // Reset first, so the values after loading slot 4 can only come from its file.
        PlayerStates.InitGame();
        Type("type DebugLoad 4", "click DebugSaveScene.DebugLoad");
        Assert.Equal(65, PlayerStates.GetLv());
        Assert.Equal(3, PlayerStates.GetStage());
        Assert.Equal(-1, PlayerStates.GetArea());
    }

    [Fact]
    public void PrologueTypesItsLinesThenGoesToTalk()
    {
        string shown = Play("Prologue");
        Assert.All(new[] { "Watch", "Skip", "PrologueCursor" }, name => Assert.NotEqual(string.Empty, Line(shown, name)));
        // z takes the first choice, Watch, hiding the choices; after 10 steps only the start of
        // the line is typed.
        shown = Type("z", "wait 10");
        Assert.All(new[] { "Watch", "Skip", "PrologueCursor" }, name => Assert.Equal(string.Empty, Line(shown, name)));
        Assert.Contains("text=\"Lon", Line(shown, "ProText"));
        Assert.DoesNotContain("fell", Line(shown, "ProText"));
        // Another z finishes the current line at once.
        Assert.Contains("text=\"Long ago, the stars fell.\"", Line(Type("z"), "ProText"));

        shown = Type("wait 200");
        Assert.Contains("\\nIts light woke the forest.\\n\"", Line(shown, "ProText"));
        // The next z tries a Tutorial scene missing from the build list, so only the log and the
        // Next prompt appear.
        string log = Logged(() => shown = Type("z", "wait 1"));
        Assert.Contains("'Tutorial' couldn't be loaded", log);
        Assert.NotEqual(string.Empty, Line(shown, "Next"));
        Assert.StartsWith("[Talk]", Type("z"));

        // Down then z takes Skip, straight to Talk.
        Assert.StartsWith("[Talk]", Play("Prologue", "down", "wait 1", "z"));
    }

    [Fact]
    public void EpilogueTypesItsLinesThenGoesToTheTitle()
    {
        // After 10 steps the later words are not yet out; 200 more complete the text.
        string shown = Play("Epilogue", "wait 10");
        Assert.DoesNotContain("home", Line(shown, "EpiText"));
        shown = Type("wait 200");
        Assert.Contains("The <b>forest</b> slept again.\\nThe end.\\n\"", Line(shown, "EpiText"));
        Assert.StartsWith("[Title]", Type("z"));
    }

    [Fact]
    public void MemoriesShowsTheUnlockedPicturesAndItsMenuFreezesAndUnlocksAll()
    {
        // A stored count of 2 must show Enemy1 and keep Enemy2 hidden.
        PlayerStates.SetCg(2);
        var data = new SaveData();
        data.Save(data);
        string shown = Play("Memories", "wait 2");
        Assert.NotEqual(string.Empty, Line(shown, "Enemy1"));
        Assert.Equal(string.Empty, Line(shown, "Enemy2"));
        Assert.True(PlayerStates.GetCheatMode());
        string[] options = { "MemoriesMenu", "MenuCursor", "No", "Yes" };
        Assert.All(options, name => Assert.Equal(string.Empty, Line(shown, name)));

        // z opens the menu and freezes the player; x closes it and lifts the freeze.
        shown = Type("z", "wait 1");
        Assert.All(options, name => Assert.NotEqual(string.Empty, Line(shown, name)));
        Assert.Contains("frozen", Line(shown, "Player"));
        shown = Type("x", "wait 1");
        Assert.All(options, name => Assert.Equal(string.Empty, Line(shown, name)));
        Assert.DoesNotContain("frozen", Line(shown, "Player"));

        // Down then z takes the second option, which unlocks every picture and stores a count of
        // 6.
        shown = Type("z", "wait 1", "down", "wait 10", "z", "wait 1");
        Assert.NotEqual(string.Empty, Line(shown, "Enemy5"));
        Assert.Equal(6, new SaveData().Load().GetCg());
    }

    [Fact]
    public void StoryRunsItsEventsInOrderAndLoadsTheStage()
    {
        PlayerStates.InitGame();
        // 0.07 is also the speed used when nothing is stored.
        Setting.MesSpeed = 0.07f;
        Host.Start("Talk");
        var text = Object.FindObjectOfType<TextMeshPro>();
        // Made black so the asserts below show the story leaves red, green and blue untouched.
        text.color = new Color(0, 0, 0, 1);
        string shown = Type("wait 70");
        Assert.Contains("text=\"Where are we?\" alpha=1", Line(shown, "Bubble"));
        Assert.Equal((0f, 0f, 0f), (text.color.r, text.color.g, text.color.b));
        Assert.Contains("velocity=(0,0)", Line(shown, "Hero"));

        // z starts the hero walking at 2 units a second.
        Assert.Contains("velocity=(2,0) state=- X=2 Y=0 isWalk=True", Line(Type("z", "wait 10"), "Hero"));
        shown = Type("wait 40");
        // At 0.02 seconds a step that is 0.04 a step, so 1.84 is 46 steps of walking.
        Assert.Contains("(1.84,0) velocity=(0,0) state=- X=2 Y=0 isWalk=False", Line(shown, "Hero"));
        Assert.Contains("state=Icons", Line(shown, "Icon"));
        Assert.Contains("state=Idle", Line(Type("wait 50"), "Icon"));
        Assert.NotEqual(string.Empty, Line(Type("wait 40"), "Shot"));

        shown = Type("wait 120");
        Assert.Equal(string.Empty, Line(shown, "Shot"));
        Assert.Contains("text=\"Look, the <color=#ffcc00>star</color>!\"", Line(shown, "Bubble"));
        // The bubble fades out: the pattern takes an alpha of 0, -0 or 0.02.
        Assert.Matches(@"alpha=-?0(\.02)? alpha", Line(Type("z", "wait 55"), "Bubble"));
        Assert.StartsWith("[Stage1]", Type("wait 30"));
    }

    [Fact]
    public void StageFadesInStartsTheMusicAndPlacesThePlayer()
    {
        PlayerStates.SetMap(true);
        string shown = Play("Stage1", "wait 1");
        Assert.Contains("(0,0)", Line(shown, "Player"));
        Assert.Contains("clip=Field", Line(shown, "Music"));
        Assert.Contains("last=Run", Line(shown, "SE"));
        // Entering the stage clears the map flag set above.
        Assert.False(PlayerStates.GetMap());
        Assert.Contains("alpha=0", Line(Type("wait 26"), "Fade"));

        // A position stored by TempPos replaces (0,0) as the player's start.
        PlayerStates.TempPos(3, 4);
        Assert.Contains("(3,4)", Line(Play("Stage2", "wait 1"), "Player"));
    }

    [Fact]
    public void PlayerProgressReturnsToTheCheckpointAfterAGameOverAndConverts()
    {
        // Hits cost 1 then 2 levels: 60 to 59 to 57.
        PlayerStates.InitGame();
        PlayerStates.AddArea();
        PlayerStates.Damage();
        PlayerStates.Damage();
        Assert.Equal(57, PlayerStates.GetLv());
        // GameOver then Recovery restore level 60, no damage and area -1.
        PlayerStates.GameOver();
        PlayerStates.Recovery();
        Assert.Equal(60, PlayerStates.GetLv());
        Assert.Equal(0, PlayerStates.GetDamage());
        Assert.Equal(-1, PlayerStates.GetArea());

        // After one more hit, converting to PlayerData and back must restore level 59, max 60 and
        // damage 1 over the debug values.
        PlayerStates.Damage();
        PlayerData saved = PlayerStates.GetConvertPlayerData();
        PlayerStates.DebugSet(1, 1, 1, 3, 4);
        PlayerStates.SetConvertPlayerData(saved);
        Assert.Equal((59, 60, 1, 1, -1), (PlayerStates.GetLv(), saved.getMaxLv(), PlayerStates.GetDamage(),
            PlayerStates.GetStage(), PlayerStates.GetArea()));
    }

    [Fact]
    public void SoundAppliesTheStoredSettingsAndPlaysEachAskedSoundOnce()
    {
        // With nothing stored, music starts at volume 1.
        string shown = Play("Title", "wait 1");
        Assert.Contains("volume=1", Line(shown, "Music"));
        Assert.Equal(0.07f, Setting.MesSpeed);
        // Two calls in one step play the sound only once.
        Sound.Menu(1);
        Sound.Menu(1);
        Assert.Contains("last=Enter shots=1", Line(Type("wait 1"), "SE"));
        Assert.Contains("shots=1", Line(Type("wait 1"), "SE"));
        // SetSounds applies the changed static volume to the music.
        Setting.Sound = 0.4f;
        Assert.Contains("volume=0.4", Line(Type("click Sound.SetSounds"), "Music"));
        Assert.Contains("clip=Battle", Line(Type("click Sound.Battle"), "Music"));

        // Stored settings are read again when the title starts; speed index 0 gives 0.3.
        DataBank.Store("Setting", new SettingValue { sound = 0.5f, se = 0.25f, mesSpeed = 0 });
        DataBank.Save("Setting");
        shown = Play("Title", "wait 1");
        Assert.Contains("volume=0.5", Line(shown, "Music"));
        Assert.Contains("volume=0.25", Line(shown, "SE"));
        Assert.Equal(0.3f, Setting.MesSpeed);
    }
}
