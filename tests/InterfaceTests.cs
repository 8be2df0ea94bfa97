/*
 * Loads the Main scene and drives it through Play's Do commands to check what the player sees and
 * sets: the HUD texts and fills, the pause menu and the settings it saves, the HUD rotation, stage
 * progress and hint text, music fades and the boss track, and F5 snapshots. Each case sets game
 * statics where the scene would take long to reach a state, then compares scene objects found by
 * name, or statics, with fixed expected values.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The HUD, the pause menu, the HUD rotation, stages and hints, music and snapshots.</summary>
public class InterfaceTests : Play
{
    [Fact]
    public void HUD_shows_the_starting_run_and_ends_it_at_0_HP()
    {
        Load();
        UI_Manager.Status hud = ComponentGetter.HayUI.Status_Down;
        Assert.Equal("5/5", hud.HP_Text.text);
        Assert.Equal("5/5", hud.HP_Text_Inside.text);
        Assert.Equal(1, hud.HP_Image.fillAmount);
        Assert.Equal("1", hud.AttackTime_Text.text);
        Assert.Equal("0000", hud.GemKoRe.text);

        // The refresh methods are called by hand after a static changes; Combo_Count 4 must give a
        // half-filled combo bar.
        Player_ComboSystem.Combo_Count = 4;
        ComponentGetter.HayUI.Combo_Refresh();
        Assert.Equal(0.5f, hud.Combo_Image.fillAmount);

        // SkillPow 3 half-fills both skill bars; with Select_Skill 4 the first bar reads full, the
        // second empty, and the skill text's Passive flag is set.
        Player_Skill.SkillPow = 3;
        ComponentGetter.HayUI.Skill_Refresh();
        Assert.Equal(0.5f, hud.SkillFill[0].fillAmount);
        Assert.Equal(0.5f, hud.SkillFill[1].fillAmount);
        Player_Skill.Select_Skill = 4;
        ComponentGetter.HayUI.Skill_Refresh();
        Assert.Equal(1, hud.SkillFill[0].fillAmount);
        Assert.Equal(0, hud.SkillFill[1].fillAmount);
        Assert.True(hud.SkillText.GetBool("Passive"));

        // HP 5 − 2 = 3 gives the text 3/5 and a fill of 3 / 5 = 0.6.
        ComponentGetter.PC.HP_Change(-2);
        Assert.Equal("3/5", hud.HP_Text.text);
        Assert.Equal(0.6f, hud.HP_Image.fillAmount, 4);
        Assert.False(Player_Control.Player_Die);
        // A further −4 would reach −1, yet the text must read 0/5 and Player_Die must be set.
        ComponentGetter.PC.HP_Change(-4);
        Assert.True(Player_Control.Player_Die);
        Assert.Equal("0/5", hud.HP_Text.text);
    }

    [Fact]
    public void Pause_menu_resumes_restarts_after_Sure_and_saves_settings()
    {
        Load();
        // Pause right after the jump, even a second later, must not open the menu; after a reload
        // the same holds right after leaving the shelter, and only a further second lets it open.
        Do("Jump", "wait 1", "Pause");
        Assert.False(PausePatten.Is_Pausing);
        Load();
        Text option = Get<Text>("Pause_Text");
        Do("Jump", "enter Shelter_Enter", "enter Shelter_Exit", "Pause");
        Assert.False(PausePatten.Is_Pausing);
        Do("wait 1", "Pause");
        Assert.True(PausePatten.Is_Pausing);
        // An open menu freezes time at scale 0, and Jump on Resume brings it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Resume", option.text);
        Do("Jump");
        Assert.False(PausePatten.Is_Pausing);
        Assert.Equal(1, Time.timeScale);

        // One Right then Jump picks restart, which first asks Sure?; the second Jump restarts,
        // seen as the Restart trigger printed for StartANIME.
        Do("Pause", "Right", "Jump");
        Assert.Equal("Sure?", option.text);
        Assert.True(PausePatten.Is_Pausing);
        Do("Jump");
        Assert.False(PausePatten.Is_Pausing);
        Assert.Contains("StartANIME: trigger Restart", Seen);

        // The SE volume reads 10; two Left presses lower it, and the saved SE_Volume is 0.81 while
        // the AudioSource gets 0.8, so the stored value sits 0.01 above the applied one.
        Do("Pause", "Right", "Right", "Jump", "Right", "Jump");
        Assert.Equal("10", option.text);
        Do("Left", "Left", "Jump");
        Assert.Equal(0.81f, PlayerPrefs.GetFloat("SE_Volume"), 4);
        Assert.Equal(0.8f, SoundManger.Instance.AudioSource_SE.volume, 4);
        Assert.Equal("SE Volume", option.text);
        Do("Right", "Jump", "Left", "Jump");
        Assert.Equal(0.91f, PlayerPrefs.GetFloat("BGM_Volume"), 4);
        // The button alpha follows the same pattern: 0.71 saved, 0.7 on the jump button's color.
        Do("Left", "Left", "Jump", "Left", "Left", "Left", "Jump");
        Assert.Equal(0.71f, PlayerPrefs.GetFloat("Button_Alpha"), 4);
        Assert.Equal(0.7f, Get<Image>("Button_Jump").color.a, 4);

        // Leaving the options puts the menu back on Option with What_Now 0.
        Do("Right", "Right", "Right", "Jump");
        Assert.Equal("Option", option.text);
        Assert.Equal(0, Get<PausePatten>("Canvas").What_Now);
    }

    [Fact]
    public void HUD_rotation_moves_the_layouts_and_points_Now_UI_at_the_new_one()
    {
        Load();
        UI_Manager ui = ComponentGetter.HayUI;
        UI_Roatate rotate = Get<UI_Roatate>("Canvas");
        // After five seconds the old bottom panel is parked at (9999, 9999), the right panels sit
        // at the origin, the pause pattern is turned to 270°, and Now_UI is the right-hand status.
        Do("send Canvas UIRotate_DownToRight", "wait 5");
        Assert.Equal(new Vector3(9999, 9999, 0), rotate.UI_Status[0].localPosition);
        Assert.Equal(Vector3.zero, rotate.UI_Status[1].localPosition);
        Assert.Equal(Vector3.zero, rotate.UI_Button[1].localPosition);
        Assert.Equal(270, rotate.Patten_Pause.eulerAngles.z, 2);
        Assert.Same(ui.Status_Right.HP_Text, ui.Now_UI.HP_Text);
        Assert.Equal("5/5", ui.Status_Right.HP_Text.text);
    }

    [Fact]
    public void Stages_and_levels_advance_with_their_hints()
    {
        Load();
        Text hint = Get<Text>("Hint");
        // Each pass sets Level_Progress to 3 and runs one 0.02 s step; three passes clear 1-1 to
        // 1-3 and move to level 2 with Level_Progress_ARY 1 and Level_Progress 0.
        for (int i = 0; i < 3; i++)
        {
            Level_Manager.Level_Progress = 3;
            Do("wait 0.02");
        }
        Assert.Equal(2, Level_Manager.Level);
        Assert.Equal(1, Level_Manager.Level_Progress_ARY);
        Assert.Equal(0, Level_Manager.Level_Progress);
        Do("send Canvas HintChange");
        Assert.Equal("1-3 <size=75>Clear</size>\n<size=75>Next</size> 2-1\n\n\n\n", hint.text);

        // Level 2 goes on past three stages: three more passes leave Level at 2 with
        // Level_Progress_ARY 4, and the hint shows the warning.
        for (int i = 0; i < 3; i++)
        {
            Level_Manager.Level_Progress = 3;
            Do("wait 0.02");
        }
        Assert.Equal(2, Level_Manager.Level);
        Assert.Equal(4, Level_Manager.Level_Progress_ARY);
        Do("send Canvas HintChange");
        Assert.StartsWith("2-3 <size=75>Clear</size>\n<size=140>WARNING!!</size>", hint.text);

        // Clearing 2-4 moves on to level 3.
        Level_Manager.Level_Progress = 3;
        Do("wait 0.02", "send Canvas HintChange");
        Assert.Equal(3, Level_Manager.Level);
        Assert.StartsWith("2-4 <size=75>Clear</size>\n<size=75>Next</size> 3-1", hint.text);

        // At level 10 the level stays 10, Level_Progress_ARY goes back to 1 and the hint switches
        // to Endless numbering.
        Level_Manager.Level = 10;
        Level_Manager.Level_Progress = 3;
        Do("wait 0.02", "send Canvas HintChange");
        Assert.Equal(10, Level_Manager.Level);
        Assert.Equal(1, Level_Manager.Level_Progress_ARY);
        Assert.StartsWith("Endless - 1\n", hint.text);
    }

    [Fact]
    public void Music_fades_out_fades_in_and_changes_after_the_fade()
    {
        Load();
        AudioSource bgm = SoundManger.Instance.AudioSource_BGM;
        // One second after leaving the shelter the music has faded to 0 and stopped; entering
        // again fades it in, part way at 0.2 s and at full volume a second later.
        Do("Jump", "enter Shelter_Enter", "enter Shelter_Exit", "wait 1");
        Assert.Equal(0, bgm.volume);
        Assert.False(bgm.isPlaying);
        Do("enter Shelter_Enter", "wait 0.2");
        Assert.InRange(bgm.volume, 0.1f, 0.9f);
        Do("wait 1");
        Assert.Equal(1, bgm.volume);

        // Activating the horizontal boss keeps the shelter track for the first half second and has
        // BGM_Boss playing at full volume after two more.
        Do("activate BossHoriz", "wait 0.5");
        Assert.Equal("BGM_Shelter", bgm.clip.name);
        Do("wait 2");
        Assert.Equal("BGM_Boss", bgm.clip.name);
        Assert.Equal(1, bgm.volume);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void F5_writes_numbered_snapshots_as_PNG_or_JPG()
    {
        // Snapshots are looked for under the current directory, so the test works in a fresh
        // temporary folder; finally restores the old directory and deletes the folder even when an
        // assert fails.
        string before = Directory.GetCurrentDirectory();
        string folder = Directory.CreateTempSubdirectory().FullName;
        Directory.SetCurrentDirectory(folder);
        try
        {
            Load();
            // Two presses give files 000 and 001, and the first must begin with the PNG file
            // signature.
            Do("F5", "F5");
            byte[] png = File.ReadAllBytes(Path.Combine(folder, "Snapshots", "Snapshot_000.png"));
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
            Assert.True(File.Exists(Path.Combine(folder, "Snapshots", "Snapshot_001.png")));

            Get<Snapshot>("Main_Camera").format = Snapshot.Format.JPG;
            // The first JPG file is again numbered 000 after the two PNGs, and it must begin with
            // the JPEG start marker.
            Do("F5");
            byte[] jpg = File.ReadAllBytes(Path.Combine(folder, "Snapshots", "Snapshot_000.jpg"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg[..2]);
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }
}
