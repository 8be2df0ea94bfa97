/*
 * Loads the Main scene and drives single level pieces with Play's Do commands (at, hit, enter,
 * wait, send, activate, anim), checking the player's statics, scene objects and the lines printed
 * into Seen. Cases cover gem pickup and bounce, bounce pads, the chasing platform, a hazard's
 * effect on enemies and gems, ground and wall spawning, both bosses and the corpse, the follow
 * camera, pooled effects and a test sprite. Where a state would take long to reach, a case sets a
 * static or a component field directly before the next command.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's pieces: gems, pads, platforms, hazards, walls, bosses, the camera and effects.</summary>
public class LevelTests : Play
{
    [Fact]
    public void Gems_are_collected_after_the_pickup_delay_by_combo_and_size_and_bounce_on_landing()
    {
        Load();
        Gem_Bouncing gem = Get<Gem_Bouncing>("Gem");
        // Gem counts: the first gem, at scale 2 with no combo, adds 10 but only after a delay
        // (still active at once, gone after 0.5 s); the second, at scale 1 with Combo_Count 4,
        // adds 3 (10 to 13).
        gem.transform.localScale = new Vector3(2, 2, 1);
        Do("Jump", "at Gem -14.2 27");
        Assert.True(gem.gameObject.activeSelf);
        Do("wait 0.5");
        Assert.False(gem.gameObject.activeSelf);
        Assert.Equal(10, Player_Status.Gem_Have);
        Assert.Equal(10, Player_Status.Score);
        Assert.Equal("0010", ComponentGetter.HayUI.Now_UI.GemKoRe.text);
        Assert.Contains("CollectGem: play FadeIn", Seen);

        Player_ComboSystem.Combo_Count = 4;
        ComponentGetter.Pool_Gem.GetOne(new Vector3(-14.2f, 27, 0), Quaternion.identity, new Vector3(1, 1, 1));
        Do("wait 0.6");
        Assert.Equal(13, Player_Status.Gem_Have);

        // With SkillIng_Suck on and item 2 sold, a pooled gem gets Distance 4 and sets Fly after
        // one step; picking it up adds 8 (13 to 21).
        Gem_Bouncing.SkillIng_Suck = true;
        Level_Manager.Selled_Item[2] = true;
        ComponentGetter.Pool_Gem.GetOne(new Vector3(-30, 27, 0), Quaternion.identity, new Vector3(1, 1, 1));
        Assert.Equal(4, gem.Distance);
        Do("wait 0.02");
        Assert.True(gem.Fly);
        Do("at Gem -14.2 27", "wait 0.6");
        Assert.Equal(21, Player_Status.Gem_Have);

        Gem_Bouncing.SkillIng_Suck = false;
        ComponentGetter.Pool_Gem.GetOne(new Vector3(-30, 27, 0), Quaternion.identity, new Vector3(1, 1, 1));
        // Each landing is checked on its own: the fall speed is set, one frame runs, then the
        // Ground hit gives the rebound, so 10 down gives 8 up, 5 gives 4.5 and 1 gives 3.
        foreach ((float fall, float rebound) in new[] { (-10f, 8f), (-5f, 4.5f), (-1f, 3f) })
        {
            gem.RIGID.velocity = new Vector2(0, fall);
            Host.Frame();
            Do("hit Gem Ground");
            Assert.Equal(rebound, gem.RIGID.velocity.y, 4);
        }
    }

    [Fact]
    public void Bounce_pad_bounces_a_falling_player_and_a_platform_pad_works_once()
    {
        Load();
        Do("Jump");
        // Falling at −5, the player is thrown up at 15, gets back one bullet from 0, has
        // Muteki_ING set and plays Big_Rotating.
        Player_Control.RIGID.velocity = new Vector2(0, -5);
        Player_Control.Bullet_Count = 0;
        Do("hit Bouncing");
        Assert.Equal(new Vector2(0, 15), Player_Control.RIGID.velocity);
        Assert.Equal(1, Player_Control.Bullet_Count);
        Assert.True(Player_Muteki.Muteki_ING);
        Assert.Contains("Player: play Big_Rotating", Seen);

        // Rising at +5, the player keeps that velocity on hitting the pad.
        Player_Control.RIGID.velocity = new Vector2(0, 5);
        Do("hit Bouncing");
        Assert.Equal(new Vector2(0, 5), Player_Control.RIGID.velocity);

        Player_Control.RIGID.velocity = new Vector2(0, -1);
        // The platform pad disables itself after its bounce.
        Do("hit Bouncing_Platform");
        Assert.False(Host.Find("Bouncing_Platform").activeSelf);
    }

    [Fact]
    public void Chase_platform_knocks_back_hurts_after_its_cooldown_and_follows_the_player()
    {
        Load();
        Chase_Platform chase = Get<Chase_Platform>("Chase_Platform");
        // The first hit costs 1 HP (5 to 4) and knocks the player to (2, 8); a second hit at once
        // costs nothing.
        Do("Jump", "wait 0.3", "hit Chase_Platform");
        Assert.Equal(4, Player_Status.Player_HP);
        Assert.Equal(new Vector2(2, 8), Player_Control.RIGID.velocity);
        Assert.Contains("Player: trigger Hurt", Seen);
        Do("hit Chase_Platform");
        Assert.Equal(4, Player_Status.Player_HP);

        // After 0.3 s a hit while Muteki_ING is set does no harm; with the platform's Save set and
        // Dir 1, a hit knocks the player to (−8, 2.4) and HP stays 4.
        Do("wait 0.3");
        Player_Muteki.Muteki_ING = true;
        Do("hit Chase_Platform");
        Player_Muteki.Muteki_ING = false;
        chase.Save = true;
        chase.Dir = 1;
        Do("hit Chase_Platform");
        Assert.Equal(4, Player_Status.Player_HP);
        Assert.Equal(new Vector2(-8, 2.4f), Player_Control.RIGID.velocity);

        // With the player at x −10, the platform is at x −13 after 1.1 s.
        Do("at Player -10 27", "wait 1.1");
        Assert.Equal(-13, chase.transform.position.x, 4);
    }

    [Fact]
    public void Hazard_flings_and_kills_enemies_and_puts_gems_back_unless_both_skills_run()
    {
        Load();
        Level_Collider4Enermy hazard = Get<Level_Collider4Enermy>("Hazard");
        // With Kill_Enermy off the enemy is flung 3 to either side and 5 up; with it on, the enemy
        // is destroyed.
        hazard.Kill_Enermy = false;
        Do("hit Hazard Enermy");
        Vector2 flung = Get<Rigidbody2D>("Enermy").velocity;
        Assert.Equal(3, Math.Abs(flung.x));
        Assert.Equal(5, flung.y);
        hazard.Kill_Enermy = true;
        Do("hit Hazard Enermy");
        Assert.Null(Host.Find("Enermy"));

        // The gem stays active while both skill flags are set; clearing SkillIng_Charge alone lets
        // the hazard disable it.
        Gem_Bouncing.SkillIng_Charge = true;
        Gem_Bouncing.SkillIng_Suck = true;
        Do("hit Hazard Gem");
        Assert.True(Host.Find("Gem").activeSelf);
        Gem_Bouncing.SkillIng_Charge = false;
        Do("hit Hazard Gem");
        Assert.False(Host.Find("Gem").activeSelf);
    }

    [Fact]
    public void Wall_spawns_once_as_the_player_nears_with_its_ground_and_goes_when_the_player_is_far_below()
    {
        Load();
        // Looks for Ground_0 to Ground_3 clones, skips absent ones and needs at least one; each
        // found piece must sit on one of its spawner's points and share that point's x scale sign.
        int pieces = 0;
        foreach (string name in Enumerable.Range(0, 4).Select(i => "Ground_" + i + "(Clone)"))
        {
            GameObject piece = GameObject.Find(name);
            if (piece == null) continue;
            pieces++;
            Ground_Spawn spawn = piece.transform.parent.GetComponent<Ground_Spawn>();
            Transform point = spawn.Spawn_Ground.Single(p => p.position == piece.transform.position);
            Assert.Equal(Math.Sign(point.localScale.x), Math.Sign(piece.transform.localScale.x));
        }
        Assert.True(pieces > 0);

        Wall_Spawn wall = Get<Wall_Spawn>("Wall_Spawn");
        Assert.Null(GameObject.Find("Wall"));
        // Bringing the player to y 25 spawns the wall at (0, 11, 0) and sets Run_Once; with the
        // player at y 0, the spawner is gone after 1.1 s while the wall stays.
        Do("at Player 0 25");
        Assert.Equal(new Vector3(0, 11, 0), GameObject.Find("Wall").transform.position);
        Assert.True(wall.Run_Once);
        Do("at Player 0 0", "wait 1.1");
        Assert.Null(Host.Find("Wall_Spawn"));
        Assert.NotNull(GameObject.Find("Wall"));
    }

    [Fact]
    public void Descending_boss_wakes_fires_each_cannon_once_a_volley_and_keeps_the_player_below()
    {
        Load();
        Boss boss = Get<Boss>("Boss");
        // At y 15 the boss stays off; at y 5 it wakes within 0.5 s, starts the boss battle and
        // sits at y 32.
        Do("at Player 220 15");
        Assert.False(boss.On);
        Do("at Player 220 5", "wait 0.5");
        Assert.True(boss.On);
        Assert.True(Level_Manager.BossBattle);
        Assert.Contains("Boss: trigger Live", Seen);
        Assert.Equal(32, boss.transform.position.y);

        // After 4.1 s near the boss it is shooting and slashing, and the player is still below it.
        Do("at Player 200 28", "wait 4.1");
        Assert.True(boss.Shooting);
        Assert.True(boss.ANIME.GetBool("Slash"));
        Assert.True(Player_Control.PlayerTransform.position.y < boss.transform.position.y);

        Do("wait 2");
        // Two more seconds give three shot sounds, and Cannon_Order holds cannons 0, 1 and 2 once
        // each, in any order.
        Assert.Equal(3, Seen.Count(l => l == "SE: play SE_BossShoot"));
        Assert.Equal(new[] { 0, 1, 2 }, boss.Cannon_Order.OrderBy(i => i));
        Assert.Equal(new Vector3(0.8f, 0.8f, 8), GameObject.Find("Pooled_DmgBall(Clone)").transform.localScale);
    }

    [Fact]
    public void Horizontal_boss_attacks_by_distance_and_spawns_tentacles_mirrored_above()
    {
        Load();
        BossHoriz boss = Get<BossHoriz>("BossHoriz");
        // Two seconds into the chase the battle is on and AttackLocation is 2 for the player's
        // starting place.
        Do("activate BossHoriz", "anim BossHoriz Chase", "wait 2.1");
        Assert.True(Level_Manager.BossBattle);
        Assert.Equal(2, boss.ANIME.GetInteger("AttackLocation"));

        Do("at Player 200 27", "wait 3.2");
        GameObject tentacle = GameObject.Find("Tentacle(Clone)");
        // A tentacle spawned above the boss has a negative y scale, one below it a positive one.
        bool above = tentacle.transform.position.y > Host.Find("BossHoriz").transform.position.y;
        Assert.Equal(above ? -1 : 1, Math.Sign(tentacle.transform.localScale.y));
    }

    [Fact]
    public void Boss_corpse_flies_off_and_goes_once_far_from_the_player()
    {
        Load();
        Do("activate BossCropse");
        BossCropse corpse = Get<BossCropse>("BossCropse");
        // The corpse is launched up and to the right; it stays while the player is near and is
        // gone within 2.1 s of the player moving to x 100.
        Assert.True(corpse.RIGID.velocity.x > 0 && corpse.RIGID.velocity.y > 0);
        Do("wait 2.1");
        Assert.NotNull(Host.Find("BossCropse"));
        Do("at Player 100 27", "wait 2.1");
        Assert.Null(Host.Find("BossCropse"));
    }

    [Fact]
    public void Camera_follows_by_level_direction_with_boss_offsets_and_settles_after_a_shake()
    {
        Load();
        Camera_Follow follow = Get<Camera_Follow>("Main_Camera");
        // After leaving the shelter the offsets are X 0 and Y 28 − 1.7 = 26.3.
        Do("Jump", "enter Shelter_Enter", "enter Shelter_Exit", "wait 0.1");
        Assert.Equal(0, follow.Camera_X);
        Assert.Equal(28 - 1.7f, follow.Camera_Y, 4);

        // At the new place the offsets become X 11.4 and Y 0, and within a second the camera is
        // less than 0.5 from (11.4, 0, −11).
        Do("at Player 10 26", "wait 1");
        Assert.Equal(11.4f, follow.Camera_X, 4);
        Assert.Equal(0, follow.Camera_Y);
        Assert.True((follow.transform.position - new Vector3(11.4f, 0, -11)).magnitude < 0.5f);

        // In a level-2 boss battle X drops to 9.7 and Z moves to −15.
        Level_Manager.BossBattle = true;
        Level_Manager.Level = 2;
        Do("wait 0.1");
        Assert.Equal(9.7f, follow.Camera_X, 4);
        Assert.Equal(-15, follow.Camera_Z);

        // Level_Direction 2 changes the Y offset to 27.7.
        Level_Manager.Level_Direction = 2;
        Do("at Player 3 26", "wait 0.1");
        Assert.Equal(27.7f, follow.Camera_Y, 4);

        // A shake sets SmoothTime to 0.075, and after 0.6 s it is back at 0.1.
        Do("send Main_Camera Camera_Shock");
        Assert.Equal(0.075f, follow.SmoothTime);
        Do("wait 0.6");
        Assert.Equal(0.1f, follow.SmoothTime);
    }

    [Fact]
    public void Effects_go_back_to_their_pool_or_are_destroyed_with_their_root()
    {
        Load();
        // Each variant reloads first: Bye disables the effect and returns it to the EffectSlash
        // pool; DIE destroys the effect alone, or its Effects root as well when Need_Root is set.
        Do("send Effect Bye");
        Assert.False(Host.Find("Effect").activeSelf);
        Assert.Contains(Host.Find("Effect"), Get<ObjectPool>("SwimmingPool_EffectSlash").Pool);

        Load();
        Do("send Effect DIE");
        Assert.Null(Host.Find("Effect"));
        Assert.NotNull(Host.Find("Effects"));

        Load();
        Get<Destroy>("Effect").Need_Root = true;
        Do("send Effect DIE");
        Assert.Null(Host.Find("Effects"));
    }

    [Fact]
    public void Test_sprite_is_red_every_frame()
    {
        Load();
        // The sprite must use Test_Material, and a white color set from outside is red again after
        // one 0.02 s step.
        SpriteRenderer sprite = Get<SpriteRenderer>("Test");
        Assert.Equal("Test_Material", sprite.material.name);
        sprite.color = Color.white;
        Do("wait 0.02");
        Assert.Equal(Color.red, sprite.color);
    }
}
