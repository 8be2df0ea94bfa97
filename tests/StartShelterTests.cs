/*
 * Exercises the start shelter through the Play harness: each test calls Load to build the scene,
 * sends inputs and trigger events with Do, then checks component fields, static flags, PlayerPrefs
 * saves and the Seen log of played effects. Some tests seed "MainSave" with a GameSave before Load
 * so the scene starts from it. A second Load in the same test checks what a fresh run reads back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title and the start shelter: the shrine, the bag shop, the skill terminal, endless mode and the level start.</summary>
public class StartShelterTests : Play
{
    [Fact]
    public void The_first_Jump_Left_or_Right_starts_the_game_once()
    {
        Load();
        // Only the first input starts the game; the later Jump and Right must not fire the logo or
        // stand-up again.
        Assert.False(UI_Manager.is_Start);
        Do("Left");
        Assert.True(UI_Manager.is_Start);
        Do("Jump", "Right");
        Assert.Single(Seen, "Logo: trigger Start");
        Assert.Single(Seen, "Player: play StandUp");
    }

    [Fact]
    public void Shrine_gives_keys_by_daily_bonus_and_advert_and_opens_the_gate_with_one()
    {
        Load();
        Ad_Manager shrine = Get<Ad_Manager>("Shrine");
        // A second shrine at another position, used at the end to check that key counts come from
        // the saved value.
        Ad_Manager other = UnityEngine.Object.Instantiate(shrine.gameObject, new Vector3(-30, 27, 0), Quaternion.identity).GetComponent<Ad_Manager>();
        TextMesh des = Get<TextMesh>("Text_Des");
        // The first Jump only starts the game, so the third input is what opens the shrine menu.
        Do("Jump", "enter Shrine", "Jump");
        Assert.True(Ad_Manager.Is_Ading);
        Assert.Equal("<color=#818181FF>No Key!</color>", des.text);
        // Whole hours only: the first run's time is 1000 days back at minute 0.
        DateTime back = DateTime.Now.AddDays(-1000);
        Assert.Equal(new DateTime(back.Year, back.Month, back.Day, back.Hour, 0, 0), shrine.NextDailyTime_Use4Compare);

        // From index 0 with no keys, Jump leaves the gate shut and only plays the pause sound.
        Do("Left");
        Assert.Equal(0, shrine.Select_Int);
        Do("Jump");
        Assert.False(shrine.Is_OpenED);
        Assert.Contains("SE: play SE_Pause", Seen);

        // Index 1 claims the daily bonus of 3 keys and saves the next claim time a day ahead, so
        // the repeated Jump adds nothing.
        Do("Right", "Jump");
        Assert.Equal(3, shrine.Key_Have);
        Assert.False(shrine.Able_DailyBonus);
        Assert.Equal(DateTime.Now.AddDays(1).Hour, JsonUtility.FromJson<DailyTime>(PlayerPrefs.GetString("NextDailyTime")).Hour);
        Do("Jump");
        Assert.Equal(3, shrine.Key_Have);

        // Starting at 1, three Rights end at 3, so the index is held at its top.
        Do("Right", "Right", "Right");
        Assert.Equal(3, shrine.Select_Int);
        // Index 2 grants 3 more keys, and the time scale is back at 1 once it finishes.
        Do("Left", "Jump");
        Assert.Equal(6, shrine.Key_Have);
        Assert.Equal(1, Time.timeScale);

        // Opening the gate spends one key, 6 to 5, saves it under "KeyHave" and closes the menu.
        Do("Left", "Left", "Jump");
        Assert.True(shrine.Is_OpenED);
        Assert.False(Ad_Manager.Is_Ading);
        Assert.Equal(5, PlayerPrefs.GetInt("KeyHave"));

        Do("Jump", "Right", "Right", "Right", "Jump");
        Assert.False(Ad_Manager.Is_Ading);

        // Another shrine in the scene shows and spends the saved count, not the one it read at Start.
        Do("exit Shrine", "enter Shrine(Clone)", "Jump");
        Assert.Equal(5, other.Key_Have);
        Assert.Equal("have: <color=white>5</color>", Get<TextMesh>("Text_Have").text);

        Load();
        Assert.Equal(5, Get<Ad_Manager>("Shrine").Key_Have);
    }

    [Fact]
    public void Bag_shop_sells_for_prepare_points_at_a_rising_cost_into_the_quick_save()
    {
        // The stock is random, so ten loads check that each run offers three distinct items and
        // never item 5.
        for (int i = 0; i < 10; i++)
        {
            Load();
            int[] items = Get<Kaban_Chan>("Kaban").SellingItem;
            Assert.Equal(3, items.Distinct().Count());
            Assert.DoesNotContain(5, items);
        }

        PlayerPrefs.SetString("MainSave", JsonUtility.ToJson(new GameSave { Prepare_Have = 3 }));
        Load();
        Kaban_Chan kaban = Get<Kaban_Chan>("Kaban");
        int first = kaban.SellingItem[0];
        // Two Jumps after entering: one opens the shop, one buys. A purchase at cost 1 leaves 2
        // points in the quick save and raises the cost to 2.
        Do("Jump", "enter Kaban", "Jump", "Jump");
        Assert.Equal(2, kaban.Cost);
        Assert.Equal(2, ToolBox.DoLoad("QuickSave").Prepare_Have);
        Do("Right", "Jump");
        Assert.Equal(3, kaban.Cost);
        // The second purchase, at cost 2, leaves 0, while the main save keeps 3 until the level
        // starts.
        Assert.Equal(0, ToolBox.DoLoad("QuickSave").Prepare_Have);
        Assert.Equal(3, ToolBox.DoLoad("MainSave").Prepare_Have);

        Do("Left", "Left", "Jump");
        Assert.Equal(first, kaban.SellingItem[0]);
        Assert.False(Level_Manager.Selled_Item[first]);

        // Starting the level copies the quick save's 0 points into the main save.
        Do("enter LevelStarter");
        Assert.Equal(0, ToolBox.DoLoad("MainSave").Prepare_Have);
    }

    [Fact]
    public void Skill_terminal_sets_an_unlocked_skill_that_the_next_run_reads_back()
    {
        PlayerPrefs.SetString("MainSave", JsonUtility.ToJson(new GameSave { Gotten_How = 2 }));
        Load();
        SkillKaban terminal = Get<SkillKaban>("SkillKaban");
        Assert.Equal("Skill(New!)", Get<TextMesh>("SkillKaban_Text").text);
        // Left from 0 wraps to 4, and Right from 4 wraps back to 0.
        Do("Jump", "enter SkillKaban", "Jump", "Left");
        Assert.Equal(4, terminal.Select_Int);
        Assert.False(PlayerPrefs.HasKey("Is_GotNewSkill"));
        Do("Right");
        Assert.Equal(0, terminal.Select_Int);

        Do("Right", "Right", "Right");
        Assert.Equal("--Locked--\nGet More Score to Unlock", Get<TextMesh>("Skill_Des").text);
        // Jump on a locked skill keeps the menu open.
        Do("Jump");
        Assert.True(SkillKaban.Skilling);

        Do("Left");
        // Marking item 12 as sold makes the chosen skill's full power 7 instead of the 10 that the
        // next run reads.
        Level_Manager.Selled_Item[12] = true;
        Do("Jump");
        Assert.False(SkillKaban.Skilling);
        Assert.Equal(2, Player_Skill.Select_Skill);
        Assert.Equal(10 - 3, Player_Skill.SkillPow_Full);
        Assert.Equal(2, PlayerPrefs.GetInt("Select_Skill"));
        Assert.Contains("SkillThunder: trigger Trigger", Seen);

        Load();
        Assert.Equal(2, Player_Skill.Select_Skill);
        Assert.Equal(10, Player_Skill.SkillPow_Full);
        // The count of learned skills matches the seeded Gotten_How of 2.
        Assert.Equal(2, Player_Skill.Learn_HowMuch);
    }

    [Fact]
    public void Endless_mode_exists_after_the_ending_and_starts_the_level_at_10()
    {
        Load();
        Assert.Null(Host.Find("EndlessMode"));

        // Loading the ending scene first makes the endless-mode switch appear on the next load.
        Load("End");
        Load();
        EndlessModeManager endless = Get<EndlessModeManager>("EndlessMode");
        Do("Jump", "enter EndlessMode", "Jump");
        Assert.True(EndlessModeManager.Is_EndlessMode);
        Assert.Equal("Endless On", endless.Text_T.text);
        // While the thunder animation plays, Jump does not switch endless mode off.
        Do("anim Endless_Thunder Playing", "Jump");
        Assert.True(EndlessModeManager.Is_EndlessMode);

        Do("exit EndlessMode", "enter LevelStarter");
        Assert.Equal(1, PlayerPrefs.GetInt("Is_EndlessMode"));
        // Endless mode starts at level 10 instead of 1.
        Assert.Equal(10, Level_Manager.Level);
        Assert.Equal("Endless Mode\nStart", Get<Text>("Hint").text);
    }

    [Fact]
    public void Level_start_plays_the_level_music_starts_the_count_and_removes_the_start_shelter()
    {
        Load();
        Do("Jump", "enter LevelStarter");
        Assert.True(Get<Score_Counter>("Score_Counter").Start_CountTime);
        Assert.Equal("BGM_Level", SoundManger.Instance.AudioSource_BGM.clip.name);
        Assert.Contains("Canvas: play LevelStart", Seen);
        Assert.Null(Host.Find("Start_Shelter"));
        Assert.Null(Host.Find("LevelStarter"));
        Assert.Equal(1, Level_Manager.Level);
    }
}
