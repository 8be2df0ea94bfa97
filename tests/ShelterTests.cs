/*
 * Enters the Main scene's shelters through Play's Do commands and checks the shelter camera and
 * music, the shop's prices, purchases and item draw, and the campfire's healing and story steps.
 * The shop and campfire depend on Level_Manager, Player_Status and Event_System statics, so cases
 * set these before or during a visit to reach a given price, stock or story state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level's shelters: cameras and music, the shop and the campfire.</summary>
public class ShelterTests : Play
{
    [Fact]
    public void Shelters_switch_cameras_resume_their_music_and_the_first_exit_enables_the_main_camera()
    {
        Load();
        GameObject main = Host.Find("Main_Camera");
        AudioSource bgm = SoundManger.Instance.AudioSource_BGM;
        // Entering moves the player to Shelter_Spawn_In, turns off the main camera, turns on the
        // shelter camera and event, and plays BGM_Shelter.
        Do("Jump", "enter Shelter_Enter");
        Assert.False(main.activeSelf);
        Assert.True(Host.Find("Shelter_Camera").activeSelf);
        Assert.True(Host.Find("Shelter_Event").activeSelf);
        Assert.Equal(Host.Find("Shelter_Spawn_In").transform.position, Player_Control.PlayerTransform.position);
        Assert.Equal("BGM_Shelter", bgm.clip.name);

        // The first exit re-enables the main camera and its follow script, clears Is_First and
        // launches the player up at 10; the shelter track's play time, between 1 and 1.1 s, is
        // kept.
        Do("wait 1", "enter Shelter_Exit");
        Assert.True(main.activeSelf);
        Assert.False(Host.Find("Shelter_Event").activeSelf);
        Assert.True(main.GetComponent<Camera>().enabled);
        Assert.True(ComponentGetter.CF.enabled);
        Assert.False(Level_EnterShelter.Is_First);
        Assert.Equal(10, Player_Control.RIGID.velocity.y);
        float stopped = SoundManger.Instance.ShelterBGM_PlayTime;
        Assert.InRange(stopped, 1f, 1.1f);

        // On re-entry the shelter track must resume at that kept time, printed with two decimals.
        Do("wait 1", "enter Shelter_Enter");
        Assert.Equal("BGM: play BGM_Shelter at " + stopped.ToString("0.00") + " s", Seen.Last(l => l.StartsWith("BGM: play")));
    }

    [Fact]
    public void Shop_prices_by_level_and_sells_for_gems()
    {
        Load();
        // At level 3 the price is 300 + 200 = 500; purchases raise it to 900 and then 1400.
        Level_Manager.Level = 3;
        Do("Jump", "enter Shelter_Enter");
        Event_System shop = Get<Event_System>("Shop");
        Assert.Equal(300 + 200, shop.ItemPrice);
        // The stock is set by hand to items 5, 6 and 8, with 1500 gems and 3 of 5 HP.
        shop.SellingItem = new[] { 5, 6, 8 };
        Player_Status.Gem_Have = 1500;
        ComponentGetter.PC.HP_Change(-2);

        // The campfire's shelter is active too, but only the shop, whose trigger is entered, answers.
        Do("enter Fire_Enter", "enter Shop", "Jump");
        Assert.True(Event_System.Shopping);
        Assert.False(Event_System.Resting);
        // The Heart (item 6) costs 500, leaving 1000 gems, raises max HP to 7, marks item 6 sold
        // and puts its sprite in the first necklace slot.
        Assert.Equal("Heart  <color=white><size=30>500SMax HP +2</size></color>", shop.Des_Text.text);
        Do("Jump");
        Assert.Equal(1000, Player_Status.Gem_Have);
        Assert.Equal(900, shop.ItemPrice);
        Assert.Equal(7, Player_Status.Player_HP_Max);
        Assert.Equal("3/7", ComponentGetter.HayUI.Now_UI.HP_Text.text);
        Assert.True(Level_Manager.Selled_Item[6]);
        Image necklace = Get<PausePatten>("Canvas").Necklace_GemPos[0];
        Assert.True(necklace.enabled);
        Assert.Equal("Item_6", necklace.sprite.name);
        Assert.Contains("SE: play SE_SacrificeTrigger", Seen);

        // A second Jump on the sold slot costs nothing and shows sold out.
        Do("Jump");
        Assert.Equal(1000, Player_Status.Gem_Have);
        Assert.Equal("sold out", shop.Des_Text.text);

        // The cursor starts on item 6: Left reaches item 5 (900, leaving 100 and HP 7), Right
        // twice item 8, which fails at 100 gems and at 1400 raises both bullet counts to 2, the
        // third sale.
        Do("Left", "Jump");
        Assert.Equal(100, Player_Status.Gem_Have);
        Assert.Equal(7, Player_Status.Player_HP);
        Assert.Equal(1400, shop.ItemPrice);
        Do("Right", "Right", "Jump");
        Assert.Equal(100, Player_Status.Gem_Have);
        Assert.Equal(1, Player_Control.Bullet_Max);

        Player_Status.Gem_Have = 1400;
        Do("Jump");
        Assert.Equal(2, Player_Control.Bullet_Max);
        Assert.Equal(2, Player_Control.Bullet_Count);
        Assert.Equal(3, Event_System.Selled_HowMuch);

        // One more Right reaches the exit, and Jump leaves the shop.
        Do("Right", "Jump");
        Assert.False(Event_System.Shopping);
    }

    [Fact]
    public void Shop_at_level_10_keeps_the_flat_price_after_a_purchase_and_item_12_cuts_the_skill_cost()
    {
        Load();
        Level_Manager.Level = 10;
        Do("Jump", "enter Shelter_Enter");
        Event_System shop = Get<Event_System>("Shop");
        // At level 10 the price is a flat 800 and becomes 1440 after a purchase; item 12 lowers
        // SkillPow_Full from 6 to 3.
        Assert.Equal(800, shop.ItemPrice);
        shop.SellingItem[1] = 12;
        Player_Status.Gem_Have = 800;
        Do("enter Shop", "Jump", "Jump");
        Assert.Equal(0, Player_Status.Gem_Have);
        Assert.Equal(1440, shop.ItemPrice);
        Assert.Equal(6 - 3, Player_Skill.SkillPow_Full);
    }

    [Fact]
    public void Shop_draws_only_unsold_items()
    {
        Load();
        // Only items 4 and 9 are unsold, with 11 sales recorded, so the shop draws twice and its
        // first two slots hold exactly those items.
        Level_Manager.Selled_Item = Enumerable.Range(0, 13).Select(i => i != 4 && i != 9).ToArray();
        Event_System.Selled_HowMuch = 11;
        Do("Jump", "enter Shelter_Enter");
        Event_System shop = Get<Event_System>("Shop");
        Assert.Equal(2, shop.Draw_Times);
        Assert.Equal(new[] { 4, 9 }, shop.SellingItem.Take(2).OrderBy(i => i));
    }

    [Fact]
    public void Campfire_heals_once_and_the_story_decides_when_the_player_stands_up()
    {
        Load();
        ComponentGetter.PC.HP_Change(-1);
        // Resting raises HP from 4 to the maximum of 5 while the plus text shows +2; a second Jump
        // keeps the player resting until the story's END animation, after which Jump ends the rest
        // and resets Press_Progress.
        Do("Jump", "enter Fire_Enter", "enter Campfire", "Jump");
        Assert.True(Event_System.Resting);
        Assert.Equal(5, Player_Status.Player_HP);
        Assert.Equal("+2", Get<TextMesh>("Plus_Text").text);
        Assert.NotNull(Host.Find("Plus(Clone)"));

        Do("Jump");
        Assert.True(Event_System.Resting);
        Do("anim Story END", "Jump");
        Assert.False(Event_System.Resting);
        Assert.Equal(0, Get<Event_System>("Campfire").Press_Progress);

        ComponentGetter.PC.HP_Change(-1);
        // With Story_Progress 2 there is no second heal (HP stays 4), and the Jump after END sends
        // the story's Continue and keeps the rest going; a further Jump ends it.
        Event_System.Story_Progress = 2;
        Do("Jump");
        Assert.Equal(4, Player_Status.Player_HP);
        Do("Jump", "anim Story END", "Jump");
        Assert.True(Event_System.Resting);
        Assert.Contains("Story: trigger Continue", Seen);
        Do("Jump");
        Assert.False(Event_System.Resting);
    }
}
