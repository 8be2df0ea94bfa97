// Builds the scenes Main and End from the game's classes and wires their fields as the Unity scenes
// would. Art, sounds and animators are blank placeholders named after what they stand for.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The inactive root for template objects. Each scene builder recreates it first, and Prefab
    /// depends on it being set.
    /// </summary>
    static GameObject prefabs;

    /// <summary>A GameObject at (x, y) under parent (a GameObject or a Component), or at the root.</summary>
    static GameObject Obj(string name, object parent = null, float x = 0, float y = 0)
    {
        // The parent may be a Transform, any Component or a GameObject. Any other value, null
        // included, leaves p null and the new object at the root.
        Transform p = parent as Transform ?? (parent as Component)?.transform ?? (parent as GameObject)?.transform;
        // Children of a RectTransform are built with a RectTransform too, so every object created
        // under the Canvas is a UI object.
        GameObject g = new GameObject(name, p is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
        if (p != null)
        {
            g.transform.SetParent(p);
        }
        // Set after SetParent, so x and y are relative to the parent; for a root object they are
        // world coordinates.
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Creates a fresh named object for each call and returns only the new component; reach the
    /// object through its gameObject.
    /// </summary>
    static T Add<T>(string name, object parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// Returns the same object, so it can be deactivated inline where it is created or assigned.
    /// </summary>
    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Passing enabled as false gives a sprite that starts hidden.
    /// </summary>
    static SpriteRenderer Sprite(string name, object parent, bool enabled = true)
    {
        SpriteRenderer sr = Add<SpriteRenderer>(name, parent);
        sr.enabled = enabled;
        return sr;
    }

    /// <summary>
    /// Labels always start with their MeshRenderer disabled.
    /// </summary>
    static MeshRenderer Label(string name, object parent)
    {
        MeshRenderer mr = Add<MeshRenderer>(name, parent);
        mr.enabled = false;
        return mr;
    }

    static Sprite Art(string name) { return new Sprite { name = name }; }
    /// <summary>
    /// Arts("Item", 13) gives sprites named Item_0 to Item_12, so sprite names match array indexes.
    /// </summary>
    static Sprite[] Arts(string name, int count) { return Enumerable.Range(0, count).Select(i => Art(name + "_" + i)).ToArray(); }
    static AudioClip Clip(string name) { return new AudioClip(name); }

    /// <summary>The colliders that keep the player in place while a menu is open; off until then.</summary>
    static BoxCollider2D[] Blocks(string name, object parent)
    {
        // Always exactly two colliders, for example Shrine_Block_0 and Shrine_Block_1, both
        // disabled.
        return Enumerable.Range(0, 2).Select(i =>
        {
            BoxCollider2D c = Add<BoxCollider2D>(name + "_Block_" + i, parent);
            c.enabled = false;
            return c;
        }).ToArray();
    }

    /// <summary>
    /// Templates go under the inactive Prefabs root, so they are inactive in the hierarchy while
    /// their own flags stay on.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return Obj(name, prefabs.transform);
    }

    /// <summary>
    /// Both audio sources are children of the SoundManger object. BgmDachi keeps the order of the
    /// names given, so index 0 is the first name.
    /// </summary>
    static SoundManger Sound(string[] bgm)
    {
        SoundManger sm = Add<SoundManger>("SoundManger");
        sm.AudioSource_SE = Add<AudioSource>("SE", sm);
        sm.AudioSource_BGM = Add<AudioSource>("BGM", sm);
        sm.BgmDachi = bgm.Select(Clip).ToArray();
        return sm;
    }

    /// <summary>
    /// Wires every Main scene object in one call. Runner.Load then runs the first frame, so these
    /// fields are already set when each Start runs.
    /// </summary>
    public static void MainScene()
    {
        // Must come first, because every Prefab call below hangs its template under this root.
        prefabs = Off(Obj("Prefabs"));

        Level_Manager lm = Add<Level_Manager>("Level_Manager");
        // Selled_4Test gets one false flag for each of the 13 shop items, which matches the 13
        // Item sprites given to Shop_Manager.
        lm.Level_HowMuch = 3;
        lm.Sell_HowMuch = 13;
        lm.Selled_4Test = new bool[13];
        lm.Partical_GameClear = Off(Obj("Partical_GameClear", lm));

        // The start shelter's music plays on awake.
        SoundManger sound = Sound(new[] { "BGM_Shelter", "BGM_Level", "BGM_2", "BGM_Boss" });
        // Index 0 is BGM_Shelter, the first name passed to Sound.
        sound.AudioSource_BGM.clip = sound.BgmDachi[0];
        sound.AudioSource_BGM.Play();

        Shop_Manager shop = Add<Shop_Manager>("Shop_Manager");
        shop.Selling_Sprites = Arts("Item", 13);
        shop.SE_UIEnter = Clip("SE_UIEnter");
        shop.SE_UISelect = Clip("SE_UISelect");
        shop.SE_Buy = Clip("SE_Buy");
        shop.SE_SacrificeTrigger = Clip("SE_SacrificeTrigger");

        Player_Skill skill = Add<Player_Skill>("Player_Skill");
        skill.Skill_SpriteS_4input = Arts("Skill", 5);
        skill.SkillShow_SpriteS = Arts("SkillShow", 5);
        skill.SkillThunder_ANIME = Add<Animator>("SkillThunder", skill);
        skill.CollectGem_ANIME = Add<Animator>("CollectGem", skill);
        skill.SE_SkillCharge = Clip("SE_SkillCharge");

        Add<Player_Muteki>("Player_Muteki");
        Score_Counter counter = Add<Score_Counter>("Score_Counter");

        ToolBox tools = Add<ToolBox>("ToolBox");
        GameObject plus = Prefab("Plus");
        tools.Plus_GameObject_4input = plus;
        // The sprite renderer sits on the Plus template itself, while the text mesh is a child
        // object under it.
        tools.SR_4input = plus.AddComponent<SpriteRenderer>();
        tools.Textt_4input = Add<TextMesh>("Plus_Text", plus);
        tools.Sprites_4input = new[] { Art("Heal") };
        tools.SE_Heal4input = Clip("SE_Heal");

        ComponentGetter getter = Add<ComponentGetter>("ComponentGetter");
        // Enemy names run from E0 to E14. The loop below also builds a pool for each of them.
        getter.Enermy_Dachi_Name = Enumerable.Range(0, 15).Select(i => "E" + i).ToArray();
        GameObject pools = Obj("Pools");
        // The loop covers 17 fixed pools plus 15 enemy pools, 32 in all, each one under Pools.
        foreach (string pool in new[] { "SunLight", "Enermy", "Backgorund", "PlayerShadow", "Platform", "Ruins", "JumpDust", "RunDust", "EffectSlash", "DmgBall", "Gem", "BlueExplo1", "BlueExplo2", "Cropse", "Platform_R", "Ruins_R", "CropseHit" }
            .Concat(getter.Enermy_Dachi_Name.Select(n => "Enermy_" + n)))
        {
            // For example, EffectSlash becomes SwimmingPool_EffectSlash, and its template is
            // Pooled_EffectSlash under Prefabs.
            Add<ObjectPool>("SwimmingPool_" + pool, pools.transform).Prefab = Prefab("Pooled_" + pool);
        }

        // The player, the main camera and the start shelter all begin at (-14, 27).
        GameObject player = Obj("Player", null, -14, 27);
        player.tag = "Player";
        player.AddComponent<Player_Control>().SE_SkillTrigger = Clip("SE_SkillTrigger");
        player.AddComponent<Player_Status>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider2D>();

        GameObject cameraObject = Obj("Main_Camera", null, -14, 27);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.enabled = false;
        Camera_Follow follow = cameraObject.AddComponent<Camera_Follow>();
        follow.enabled = false;
        follow.MY_Camera = camera;
        follow.SmoothTime = 0.1f;
        follow.TurnTime = 0.1f;
        follow.Shock_Force = 0.5f;
        follow.Smooth_ReturnTime_Full = 0.5f;
        cameraObject.AddComponent<Snapshot>();

        // Canvas must run before StartShelter. StartShelter looks up Canvas and Hint by name and
        // calls GetComponent on the result, which would throw on null.
        Canvas();
        StartShelter(counter);
        Shelters();
        Level();
    }

    /// <summary>
    /// Builds one status panel under a holder placed at (x, x). Down gets 0 and sits at the origin,
    /// while Right and Up get 9999. The suffix, such as " (Down)", keeps the three panels' child
    /// names distinct.
    /// </summary>
    static UI_Manager.Status Layout(string side, Transform canvas, float x)
    {
        // The holder is passed on as a Transform, so Add uses it as the parent. Because it sits
        // under the Canvas it has a RectTransform, and so every child gets one too.
        Component holder = Obj("Status_" + side, canvas, x, x).transform;
        string n = " (" + side + ")";
        return new UI_Manager.Status
        {
            HP_Image = Add<Image>("HP_Image" + n, holder),
            HP_Text = Add<Text>("HP_Text" + n, holder),
            HP_Text_Inside = Add<Text>("HP_Text_Inside" + n, holder),
            HP_Light = Add<Animator>("HP_Light" + n, holder),
            HPBonus_Image = Add<Image>("HPBonus_Image" + n, holder),
            AttackTime_Image = Add<Image>("AttackTime_Image" + n, holder),
            AttackTime_Text = Add<Text>("AttackTime_Text" + n, holder),
            AttackTime_Text_Inside = Add<Text>("AttackTime_Text_Inside" + n, holder),
            AtttackTime_Light = Add<Animator>("AttackTime_Light" + n, holder),
            GemKoRe = Add<Text>("GemKoRe" + n, holder),
            Combo_Image = Add<Image>("Combo_Image" + n, holder),
            SkillFill = new[] { Add<Image>("SkillFill_0" + n, holder), Add<Image>("SkillFill_1" + n, holder) },
            SkillText = Add<Animator>("SkillText" + n, holder),
            SkillCharge = Add<Image>("SkillCharge" + n, holder),
            SkillThunder_ANIME = Add<Animator>("SkillThunder" + n, holder),
        };
    }

    static void Canvas()
    {
        // Built directly rather than through Obj, so the root canvas itself gets a RectTransform;
        // Obj then gives one to each child.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        Transform c = canvas.transform;
        UI_Manager ui = canvas.AddComponent<UI_Manager>();
        ui.ANIME = canvas.AddComponent<Animator>();
        ui.Status_Down = Layout("Down", c, 0);
        ui.Status_Right = Layout("Right", c, 9999);
        ui.Status_Up = Layout("Up", c, 9999);
        ui.Hint = Add<Text>("Hint", c);
        ui.ScreenLight = Add<Animator>("ScreenLight", c);
        Add<Animator>("Logo");
        Add<Animator>("StartANIME", c);

        UI_Roatate rotate = canvas.AddComponent<UI_Roatate>();
        // Finds the three panels that Layout made, in the order Down, Right, Up. The cast holds
        // because they were created under the Canvas.
        rotate.UI_Status = new[] { "Down", "Right", "Up" }.Select(s => (RectTransform)c.FindChild("Status_" + s)).ToArray();
        // Button holders follow the same placement as the panels: Down at the origin, Right and Up
        // at 9999.
        rotate.UI_Button = new[] { "Down", "Right", "Up" }.Select(s => (RectTransform)Obj("Buttons_" + s, c, s == "Down" ? 0 : 9999, s == "Down" ? 0 : 9999).transform).ToArray();
        rotate.Patten_Pause = (RectTransform)Obj("Patten_Pause", c).transform;
        rotate.Patten_Score = (RectTransform)Obj("Patten_Score", c).transform;

        PausePatten pause = canvas.AddComponent<PausePatten>();
        pause.ANIME = Add<Animator>("Pause", c);
        // Thirteen necklace gem images, one for each shop item, with Necklace_Order set to the
        // identity order 0 to 12.
        pause.Necklace_GemPos = Enumerable.Range(0, 13).Select(i => Add<Image>("Gem (" + i + ")", rotate.Patten_Pause)).ToArray();
        pause.Necklace_Order = Enumerable.Range(0, 13).ToArray();
        // The four button images go under the Down holder, in the same order as the button
        // commands that Runner presses.
        pause.ButtonS = new[] { "Jump", "Left", "Right", "Pause" }.Select(b => Add<Image>("Button_" + b, rotate.UI_Button[0])).ToArray();
        pause.SkillShow_Img = Add<Image>("SkillShow", rotate.Patten_Pause);
        // Option_Text and Pause_Text are one shared Text component.
        pause.Option_Text = pause.Pause_Text = Add<Text>("Pause_Text", rotate.Patten_Pause);
        pause.Pause_PreText = Add<Text>("Pause_PreText", rotate.Patten_Pause);
        pause.Pause_String = new[] { "Resume", "Restart", "Option" };
        pause.Option_String = new[] { "Button Alpha", "SE Volume", "BGM Volume", "Back" };
        // Eleven number strings, from "0" to "10".
        pause.Integer = Enumerable.Range(0, 11).Select(i => i.ToString()).ToArray();
        pause.SE_Pause = Clip("SE_Pause");
    }

    static void StartShelter(Score_Counter counter)
    {
        // Every object made in this method sits at the shelter's position, (-14, 27), because each
        // is placed at local (0, 0) under it.
        GameObject start = Obj("Start_Shelter", null, -14, 27);

        Ad_Manager shrine = Add<Ad_Manager>("Shrine", start);
        shrine.TestMod = true;
        shrine.Gate = Obj("Gate", start);
        shrine.ANIME_Gate = shrine.Gate.AddComponent<Animator>();
        shrine.Ruins = Obj("Ruins", start);
        shrine.ANIME_Camrea = Add<Animator>("Shrine_Camera", start);
        shrine.ANIME_Reward = Add<Animator>("Reward", start);
        shrine.ANIME_AdSpriteTrigger = Add<Animator>("AdSpriteTrigger", start);
        // Each menu gets its own pair of disabled block colliders.
        shrine.Collider4Player = Blocks("Shrine", start);
        shrine.Text = Label("Shrine_Label", start);
        shrine.SR = Sprite("Shrine_Mark", start, false);
        shrine.Text_Have = Add<TextMesh>("Text_Have", start);
        shrine.Text_Des = Add<TextMesh>("Text_Des", start);
        shrine.SpriteS_AdPatten = Arts("AdPatten", 5);
        shrine.AdPatten_Sprite = Sprite("AdPatten", start);
        shrine.AdPatten_SpriteLight = Sprite("AdPatten_Light", start);
        shrine.AdPatten_SpriteLightTransform = shrine.AdPatten_SpriteLight.transform;
        shrine.AdPatten_PointLightTransform = Obj("AdPatten_PointLight", start).transform;
        // Three light positions one unit apart along x. AdPatten_PointLightPos is assigned the
        // same array instance, so a change to one shows in the other.
        shrine.AdPatten_LightPos = new[] { new Vector3(-1, 0, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 0) };
        shrine.AdPatten_LightScale = new[] { new Vector3(1, 1, 1), new Vector3(1, 1, 1), new Vector3(1, 1, 1) };
        shrine.AdPatten_PointLightPos = shrine.AdPatten_LightPos;
        shrine.SE_GateOpen = Clip("SE_GateOpen");

        Kaban_Chan kaban = Add<Kaban_Chan>("Kaban", start);
        kaban.ANIME = Add<Animator>("Kaban_Board", start);
        kaban.Collider4Player = Blocks("Kaban", start);
        kaban.Text = Label("Kaban_Label", start);
        kaban.SR = Sprite("Kaban_Mark", start, false);
        kaban.Text_Name = Add<TextMesh>("Kaban_Name", start);
        kaban.Text_Des = Add<TextMesh>("Kaban_Des", start);
        kaban.Text_Prepare = Add<TextMesh>("Kaban_Prepare", start);
        // The item sprites are numbered 1 to 3, not 0 to 2.
        kaban.ANIME_Sprite = Enumerable.Range(1, 3).Select(i => Sprite("Kaban_Item_" + i, start)).ToArray();

        SkillKaban skill = Add<SkillKaban>("SkillKaban", start);
        skill.ANIME = Add<Animator>("SkillKaban_Board", start);
        skill.SR = Sprite("SkillKaban_Mark", start, false);
        skill.Text = Label("SkillKaban_Label", start);
        skill.Text_text = Add<TextMesh>("SkillKaban_Text", start);
        skill.Collider4Player = Blocks("SkillKaban", start);
        skill.Skill_Sprite = Sprite("Skill_Sprite", start);
        skill.Skill_Namae = Add<TextMesh>("Skill_Namae", start);
        skill.Skill_Des = Add<TextMesh>("Skill_Des", start);
        skill.SkillTrigger_Sprite = Sprite("SkillTrigger", start);
        skill.SkillTrigger_ANIME = skill.SkillTrigger_Sprite.gameObject.AddComponent<Animator>();
        skill.Skill_LockColor = new Color(0.3f, 0.3f, 0.3f, 1);
        // Five offsets from -2 to 2 along x: index 0 is at (-2, 0) and index 4 at (2, 0).
        skill.SkillTrigger_Offset = Enumerable.Range(0, 5).Select(i => new Vector2(i - 2, 0)).ToArray();
        skill.SkillTrigger_Scale = Enumerable.Range(0, 5).Select(i => new Vector2(1, 1)).ToArray();

        EndlessModeManager endless = Add<EndlessModeManager>("EndlessMode", start);
        endless.Ruins = Obj("Endless_Ruins", start);
        endless.ANIME = Add<Animator>("Endless_Switch", start);
        endless.ANIME_SkillThunder = Add<Animator>("Endless_Thunder", start);
        endless.Text_MR = Label("Endless_Label", start);
        // The label's object also carries the TextMesh, so Text_MR and Text_T share one
        // GameObject.
        endless.Text_T = endless.Text_MR.gameObject.AddComponent<TextMesh>();
        endless.SR = Sprite("Endless_Mark", start, false);
        endless.SE_SkillThunder = Clip("SE_SkillThunder");

        LevelStarter starter = Add<LevelStarter>("LevelStarter", start);
        starter.Canvas_ANIME = Host.Find("Canvas").GetComponent<Animator>();
        starter.SC = counter;
        starter.Start_Shelter = start;
        starter.LevelHint = Host.Find("Hint").GetComponent<Text>();
    }

    /// <summary>
    /// Builds one event stand under parent. A fire stand names its story animator plain "Story",
    /// while the other stand prefixes it with its name.
    /// </summary>
    static Event_System Event(string name, GameObject parent, bool fire)
    {
        Event_System e = Add<Event_System>(name, parent);
        e.Is_Fire = fire;
        e.Collider4Player = Blocks(name, parent);
        e.Text = Label(name + "_Label", parent);
        e.SR = Sprite(name + "_Mark", parent, false);
        e.Story_ANIME = Add<Animator>(fire ? "Story" : name + "_Story", parent);
        e.Shop_ANIME = Add<Animator>(name + "_Board", parent);
        e.Shop_Trigger = Add<Animator>(name + "_Trigger", parent);
        // Two inactive objects in a fixed order: index 0 is the fire object and index 1 the stall.
        e.Event_Object = new[] { Off(Obj(name + "_Fire", parent)), Off(Obj(name + "_Stall", parent)) };
        e.Buroka_Fire = Sprite(name + "_Buroka_Fire", parent, false);
        e.Buroka_Shop = Sprite(name + "_Buroka_Shop", parent, false);
        e.DsSword = Sprite(name + "_DsSword", parent, false);
        e.Des_Text = Add<TextMesh>(name + "_Des", parent);
        e.ANIME_Sprite = Enumerable.Range(1, 3).Select(i => Sprite(name + "_Item_" + i, parent)).ToArray();
        return e;
    }

    /// <summary>
    /// Two shelters, one with the shop and one with the campfire.
    /// </summary>
    static void Shelters()
    {
        // Runs twice. false builds the shop shelter at (0, 30), and true builds the campfire
        // shelter at (0, 28).
        foreach (bool fire in new[] { false, true })
        {
            string n = fire ? "Fire" : "Shelter";
            GameObject shelter = Obj(fire ? "Shelter_Fire" : "Shelter", null, 0, fire ? 28 : 30);
            // The camera and the event holder start inactive, and both triggers below share them.
            GameObject shelterCamera = Off(Obj(n + "_Camera", shelter));
            shelterCamera.AddComponent<Camera>();
            GameObject events = Off(Obj(n + "_Event", shelter));
            Event(fire ? "Campfire" : "Shop", events, fire);

            // Makes an Enter trigger and then an Exit trigger for each shelter, four triggers in
            // all.
            foreach (bool enter in new[] { true, false })
            {
                Level_EnterShelter trigger = Add<Level_EnterShelter>(n + (enter ? "_Enter" : "_Exit"), shelter);
                trigger.Enter_or_Exit = enter;
                trigger.Is_Start = true;
                // The enter spawn point is at the shelter's origin, and the exit spawn point is
                // two units below it.
                trigger.Spawn = Obj(n + (enter ? "_Spawn_In" : "_Spawn_Out"), shelter, 0, enter ? 0 : -2).transform;
                trigger.Shelter_Camera = shelterCamera;
                trigger.Event = events;
                // Only the exit trigger has Jump set, although Jump_Force 10 is set on both.
                trigger.Jump = !enter;
                trigger.Jump_Force = 10;
            }
        }
    }

    static void Level()
    {
        // Two bounce pads, both with force 15; only the second one is marked as a platform.
        Add<Bouncing>("Bouncing", null, -16, 26).Bounc_Force = 15;
        Bouncing platformPad = Add<Bouncing>("Bouncing_Platform", null, -18, 26);
        platformPad.Bounc_Force = 15;
        platformPad.Is_Platform = true;

        foreach (bool save in new[] { false, true })
        {
            // false gives Chase_Platform at x -20 and true gives Chase_Platform_Save at x -22,
            // both at y 27.
            Chase_Platform chase = Add<Chase_Platform>(save ? "Chase_Platform_Save" : "Chase_Platform", null, save ? -22 : -20, 27);
            chase.Distance = 3;
            chase.Pon_Force = 8;
            chase.Pon_Force_X = 2;
            chase.Save = save;
        }

        GameObject gem = Obj("Gem", null, -10, 27);
        gem.tag = "GEM";
        Gem_Bouncing bouncing = gem.AddComponent<Gem_Bouncing>();
        bouncing.RIGID = gem.AddComponent<Rigidbody2D>();
        bouncing.SR = gem.AddComponent<SpriteRenderer>();
        bouncing.COL = gem.AddComponent<BoxCollider2D>();
        bouncing.Looks = Arts("Gem", 2);
        bouncing.Draw_Force = 5;
        bouncing.Fly_Force = 10;
        bouncing.Min_Dis = 0.5f;
        bouncing.Collect_CD_Full = 0.5f;
        bouncing.SE_GotGem = Clip("SE_GotGem");

        Obj("Ground", null, -10, 25).layer = 8;

        Level_Collider4Enermy hazard = Add<Level_Collider4Enermy>("Hazard", null, -6, 25);
        hazard.Kill_Enermy = true;
        hazard.Kill_Gem = true;
        hazard.Give_Velocity = true;
        hazard.Velocity = new Vector2(3, 5);

        GameObject enermy = Obj("Enermy", null, -6, 27);
        enermy.tag = "Enermy";
        enermy.AddComponent<Enermy>();
        enermy.AddComponent<Rigidbody2D>();
        enermy.AddComponent<BoxCollider2D>();

        Wall_Spawn wall = Add<Wall_Spawn>("Wall_Spawn", null, 0, 21);
        wall.Wall = Prefab("Wall");
        Obj("Spawn_Wall", wall, 0, -10);
        // Both spawners share these four ground templates and two enemy templates. Each spawner
        // gets its own List through ToList, so changing one list leaves the other unchanged.
        GameObject[] grounds = Enumerable.Range(0, 4).Select(i => Prefab("Ground_" + i)).ToArray();
        GameObject[] enermies = new[] { "A", "B" }.Select(n =>
        {
            GameObject e = Prefab("Enermy_" + n);
            e.tag = "Enermy";
            e.AddComponent<Enermy>();
            return e;
        }).ToArray();
        // Side 1 is placed at local x -3 and stored as Wall_Child_1; side 2 is at x 3 and stored
        // as Wall_Child_2.
        foreach (int side in new[] { 1, 2 })
        {
            Ground_Spawn spawn = Add<Ground_Spawn>("Wall_Child_" + side, wall, side == 1 ? -3 : 3, 0);
            // Eight ground points, each one unit lower, from y 0 to -7.
            spawn.Spawn_Ground = Enumerable.Range(0, 8).Select(i =>
            {
                Transform point = Obj("Ground_Point_" + i, spawn, 0, -i).transform;
                // Even points keep x scale 1 and odd points get -1, so point 3, for example, is
                // mirrored.
                point.localScale = new Vector3(i % 2 == 0 ? 1 : -1, 1, 1);
                return point;
            }).ToList();
            spawn.Ground = grounds.ToList();
            // Three enemy points at y 0, -2 and -4.
            spawn.Spawn_Enermy = Enumerable.Range(0, 3).Select(i => Obj("Enermy_Point_" + i, spawn, 0, -2 * i).transform).ToList();
            spawn.Enermy = enermies.ToList();
            if (side == 1) wall.Wall_Child_1 = spawn.gameObject;
            else wall.Wall_Child_2 = spawn.gameObject;
        }

        Boss boss = Add<Boss>("Boss", null, 200, 32);
        boss.ANIME = boss.gameObject.AddComponent<Animator>();
        // Three cannons at local x -1, 0 and 1, one unit below the boss. Cannon_Transform lists
        // their transforms in the same order.
        boss.Cannon = Enumerable.Range(0, 3).Select(i => Add<Animator>("Cannon_" + i, boss, i - 1, -1)).ToArray();
        boss.Cannon_Transform = boss.Cannon.Select(a => a.transform).ToArray();
        boss.Time_Dis_Max = 0.3f;
        boss.SE_StepS = new[] { Clip("SE_BossStep") };
        boss.SE_ShootS = new[] { Clip("SE_BossShoot") };
        boss.SE_Charge = Clip("SE_BossCharge");
        boss.SE_Attack = Clip("SE_BossAttack");
        boss.SE_Hurt = Clip("SE_BossHurt");

        BossHoriz horiz = Add<BossHoriz>("BossHoriz", null, 100, 27);
        horiz.ANIME = horiz.gameObject.AddComponent<Animator>();
        horiz.Tantaccal = Prefab("Tentacle");
        horiz.Action_Time_Full = 2;
        horiz.Speed_Move = 2;
        horiz.Tantaccal_Left_4Test = 3;
        horiz.SE_Charge = Clip("SE_HorizCharge");
        horiz.SE_Attack = Clip("SE_HorizAttack");
        horiz.SE_Hurt = Clip("SE_HorizHurt");
        // BossHoriz, and BossCropse below, are switched off only after their fields are set, so
        // the fields are already in place whenever they are activated, for example by Runner's
        // activate command.
        Off(horiz.gameObject);

        BossCropse corpse = Add<BossCropse>("BossCropse", null, -14, 30);
        corpse.RIGID = corpse.gameObject.AddComponent<Rigidbody2D>();
        corpse.SR = corpse.gameObject.AddComponent<SpriteRenderer>();
        corpse.Fly_Force = 5;
        Off(corpse.gameObject);

        GameObject effects = Obj("Effects", null, -14, 27);
        Effect_PutBack effect = Add<Effect_PutBack>("Effect", effects);
        // This name matches the pool SwimmingPool_EffectSlash built in MainScene's pool loop.
        effect.Namae = "SwimmingPool_EffectSlash";
        effect.gameObject.AddComponent<Destroy>();
        // A second Destroy, this one on a child of Effect_Root and with Need_Root set.
        Add<Destroy>("Effect_Rooted", Obj("Effect_Root", null, -14, 27)).Need_Root = true;

        GameObject test = Obj("Test", null, -14, 29);
        test.AddComponent<SpriteRenderer>();
        test.AddComponent<Test>().M = new Material { name = "Test_Material" };
    }

    /// <summary>
    /// Like MainScene, it recreates Prefabs first. Its music list starts with BGM_Earthquake at
    /// index 0.
    /// </summary>
    public static void EndScene()
    {
        prefabs = Off(Obj("Prefabs"));
        Sound(new[] { "BGM_Earthquake", "BGM_End", "BGM_2", "BGM_3" });

        End_Anime end = Add<End_Anime>("End_Anime");
        end.ANIME = end.gameObject.AddComponent<Animator>();
        // The camera object is made at the parent's origin and then moved to local z -10.
        end.CAMERA = Obj("End Camera", end, 0, 0).transform;
        end.CAMERA.localPosition = new Vector3(0, 0, -10);
        end.Shock_Force = 0.5f;
        end.SmoothTime = 0.2f;
        end.SE_Explo = new[] { Clip("SE_Explo") };

        // The End canvas holds only a PausePatten with Is_End set and an Animator.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        PausePatten pause = canvas.AddComponent<PausePatten>();
        pause.Is_End = true;
        pause.ANIME = canvas.AddComponent<Animator>();
    }
}
