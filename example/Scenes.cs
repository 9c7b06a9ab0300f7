// Builds the game's scenes and prefabs in code from the real scripts, as Unity would load them from its scene files.
using UnityEngine;

/// <summary>
/// Assets builds the shared prefabs once, and Build makes a scene's objects around them. The scenes
/// other than the menu differ only in how the ground starts.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Name of the last scene built. Program.Status reads it to choose which status line to print.
    /// </summary>
    public static string current;
    /// <summary>
    /// The four Way prefabs. Assets fills this on the first Build, and because it stays set
    /// afterwards, later loads reuse the same prefabs.
    /// </summary>
    static GameObject[] ways;

    /// <summary>Ends the running scene and builds the named one.</summary>
    public static void Load(string name)
    {
        // The old scene is cleared before anything new is made, so no object of the previous scene
        // survives into the new one.
        Engine.Clear();
        Build(name);
    }

    static void Build(string name)
    {
        // Hooks this builder into Engine, so scene loads asked for by game code while frames run
        // also come back here.
        Engine.buildScene = Build;
        // Only the first Build creates the prefabs; every later scene finds ways already set.
        if (ways == null) Assets();
        current = name;
        // The menu gets only the card manager: no camera, HUD, player or ground.
        if (name == "MainUI")
        {
            GameObject cards = Make("CardManager");
            // SelectCard's cardManager is the very object it sits on.
            cards.AddComponent<SelectCard>().cardManager = cards;
            return;
        }
        // The camera starts at (0, 5, -10), ten units in front of the play plane at z 0.
        GameObject cam = Make("Main Camera", "MainCamera", null, 0, 5, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMove>();
        cam.AddComponent<CameraFollowPlayer>();
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        LoopPlayMusic loop = music.AddComponent<LoopPlayMusic>();
        // Each clip carries only a name.
        loop.jumpClip = new AudioClip { name = "jump" };
        loop.swordClip = new AudioClip { name = "sword" };
        Make("ObjectPool").AddComponent<ObjectPool>();
        Make("BgObjectPool").AddComponent<BgObjectPool>();

        // The HUD, its buttons wired to UIController as the inspector would.
        GameObject root = Make("UI Root");
        UIController ui = root.AddComponent<UIController>();
        ui.hp = Bar("HP", root, true);
        ui.mp = Bar("MP", root, true);
        // The boss bar gets no label child, unlike HP and MP.
        ui.bossHP = Bar("BossHP", root, false);
        ui.coinText = Make("Coins", "Untagged", root);
        ui.coinText.AddComponent<UILabel>();
        ui.diamondText = Make("Diamonds", "Untagged", root);
        ui.diamondText.AddComponent<UILabel>();
        // The pause panel is built 600 above its parent. Because tween.from is that same point,
        // PlayReverse puts it back there, while the unset tween.to leaves PlayForward bringing it
        // to (0, 0, 0).
        ui.pauseUI = Make("PauseUI", "Untagged", root, 0, 600);
        TweenPosition tween = ui.pauseUI.AddComponent<TweenPosition>();
        tween.from = new Vector3(0, 600, 0);
        // Each Button call adds the UIController method to that button's onClick list, as the
        // inspector wiring would.
        Button("Continue", ui.pauseUI, ui.ContinueGame);
        Button("Return", ui.pauseUI, ui.ReturnMain);
        ui.victoryUI = Make("VictoryUI", "Untagged", root);
        Button("VictoryReturn", ui.victoryUI, ui.VictoryReturnMain);
        ui.failedUI = Make("FailedUI", "Untagged", root);
        Button("Restart", ui.failedUI, ui.RefreshGame);
        Button("FailedReturn", ui.failedUI, ui.OnFailedReturnMain);
        Button("Endless", ui.failedUI, ui.RefreshEndless);
        ui.pauseButton = Button("Pause", root, ui.PasueGame);
        ui.skills = Make("Skills", "Untagged", root);
        // The score text and the ShowScore script share one object.
        Make("Score", "Untagged", root).AddComponent<UILabel>().gameObject.AddComponent<ShowScore>();
        // The boss voice sound is built switched off.
        Make("BossVoice", "Untagged", root).AddComponent<UIPlaySound>().enabled = false;
        GameObject uiCam = Make("UICamera");
        uiCam.AddComponent<Camera>();
        UIViewport viewport = uiCam.AddComponent<UIViewport>();
        // The viewport corners sit at (-10, 10) and (10, 0) in world space, with no parent.
        viewport.topLeft = Make("TopLeft", "Untagged", null, -10, 10).transform;
        viewport.bottomRight = Make("BottomRight", "Untagged", null, 10, 0).transform;

        GameObject player = Make("Player", "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        // Solid player box 1 wide, 2 high and 1 deep, centred 1 above the feet, so its bottom is
        // at the object's origin.
        Box(player, 1, 1, 2, 1, false);
        PlayerController pc = player.AddComponent<PlayerController>();
        // Each skill button is made under Skills with a Cooldown sprite whose fill starts at 0.
        pc.skill1 = Skill("Skill1", ui.skills);
        pc.skill3 = Skill("Skill3", ui.skills);
        pc.skill4 = Skill("Skill4", ui.skills);
        pc.left = Make("Left", "Untagged", ui.skills);
        pc.right = Make("Right", "Untagged", ui.skills);
        pc.jumpSkill = Make("Jump", "Untagged", ui.skills);
        // The sword is a child 1 up and 1.2 forward of the player, so it moves with it; its
        // trigger is 1 by 0.2 by 0.2.
        GameObject sword = Make("Sword", "Untagged", player, 0, 1, 1.2f);
        Box(sword, 0, 1, 0.2f, 0.2f, true);
        sword.AddComponent<Weapon>();
        // A separate object tagged Weap, not parented to the player, with the same trigger size as
        // the sword.
        Box(Make("Weap", "Weap", null, 1.2f, 1), 0, 1, 0.2f, 0.2f, true);

        GameObject item = Make("Item", "Untagged", null, 0, 6);
        item.AddComponent<SkillsUpAndDown>();
        // The item's trigger reaches 20 deep in z.
        Box(item, 0, 1, 1, 20, true);
        GameObject cloud = Make("Cloud", "Untagged", null, 30, 25, 30);
        // The cloud is turned -90 degrees about y.
        cloud.transform.rotation = Quaternion.Euler(0, -90, 0);
        cloud.AddComponent<CharacterController>();
        cloud.AddComponent<Test>();
        // Three enemies stand at x 6, 25 and 40 with attack 5, 8 and 12; Enemy gives each 50 HP.
        Enemy(Make("Small", "Enemy", null, 6), EnemyInfo.EnemyType.SMALL, 5);
        Enemy(Make("Big", "Enemy", null, 25), EnemyInfo.EnemyType.BIG, 8);
        Enemy(Make("Super", "Enemy", null, 40), EnemyInfo.EnemyType.SUPER, 12);
        Make("Tree", "Tree", null, 0, 47, 50.1f).AddComponent<BgMove>();
        Make("Stone", "Stone", null, 0, 30.8f, 5.5f).AddComponent<BgMove>();
        // Fighting1 lays Way1 at x 0 and Way2 at x 100.
        if (name == "Fighting1")
        {
            // Two chains: Way1 and Way3 take turns, Way2 and Way4 count the way to the boss.
            Object.Instantiate(ways[0], Vector3.zero, Quaternion.identity);
            Object.Instantiate(ways[1], new Vector3(100, 0, 0), Quaternion.identity);
        }
        else
        {
            // Any other scene name, for example Fighting2, starts the ground through
            // RandomPathManager instead.
            Make("PathManager").AddComponent<RandomPathManager>();
        }
    }

    /// <summary>The prefabs: Resources and the Way pieces that BgMove references.</summary>
    static void Assets()
    {
        // Bullet and effect prefabs, each registered in Resources under its own name.
        foreach (string s in new[] { "S1", "S2", "S3", "S2_effect", "Effect3" })
        {
            // A two-letter name (S1, S2, S3) marks a bullet, tagged Effect1 with a 0.5 by 0.5 by 4
            // trigger. The longer names are tagged Effect, get a 1 by 1 by 1 trigger and a
            // SkillDamage.
            bool bullet = s.Length == 2;
            GameObject b = Make(s, bullet ? "Effect1" : "Effect");
            // No gravity, so these objects keep their height.
            b.AddComponent<Rigidbody>().useGravity = false;
            Box(b, 0, bullet ? 0.5f : 1, bullet ? 0.5f : 1, bullet ? 4 : 1, true);
            b.AddComponent<Tools>();
            if (!bullet) b.AddComponent<SkillDamage>();
            Resources.Add(s, b);
        }
        // One coin prefab and one diamond prefab are shared by every ground piece.
        GameObject coin = Pickup("coin"), diamond = Pickup("Diamond");
        for (int i = 1; i <= 8; i++)
        {
            // Path1 to Path8, each 144.3 wide with its top at the origin, gain a WayMove and are
            // registered under their names.
            GameObject path = Ground("Path" + i, 144.3f, 0, coin, diamond);
            path.AddComponent<WayMove>();
            Resources.Add(path.name, path);
        }
        ways = new GameObject[4];
        // Way1 to Way4 are 340 wide. Way4's height of 11.07 puts its collider top 11.07 below its
        // origin and moves its Tools child down by the same amount.
        for (int i = 0; i < 4; i++) ways[i] = Engine.Prefab(Ground("Way" + (i + 1), 340, i == 3 ? 11.07f : 0, coin, diamond));
        GameObject boss = Make("Boss", "Boss");
        // Solid boss ground 270 wide centred at x 30, so it runs from -105 to 165 with its top at
        // 0.
        Box(boss, 30, -5, 270, 10, 20, false);
        // The boss enemy is a child 55 to the left of the boss ground's origin.
        GameObject bossEnemy = Make("BossEnemy", "BossEnemy", boss, -55);
        Enemy(bossEnemy, EnemyInfo.EnemyType.BIG, 10);
        // Replaces the 1 by 2 by 2 box that Enemy gave with a 2 by 8 by 20 box centred on the
        // object.
        bossEnemy.GetComponent<Collider>().size = new Vector3(2, 8, 20);
        bossEnemy.GetComponent<Collider>().center = Vector3.zero;
        // Boss.Awake copies this value as the starting HP that the HP bar divides by.
        bossEnemy.AddComponent<Boss>().bossHP = 100;
        Resources.Add("Boss", boss);
        // Every Way piece gets a BgMove that points at all four Way prefabs and the boss.
        foreach (GameObject way in ways)
        {
            BgMove move = way.AddComponent<BgMove>();
            move.bg1 = ways[0];
            move.bg2 = ways[1];
            move.bg3 = ways[2];
            move.bg4 = ways[3];
            move.boss = boss;
        }
        // These two prefabs use the tags Tree and Stone, the same tags as the backdrops Build
        // places in the scene.
        GameObject horizon = Make("_Horizon", "Tree");
        horizon.AddComponent<BgMove>();
        Resources.Add("_Horizon", horizon);
        GameObject backgr = Make("Backgr", "Stone");
        backgr.AddComponent<BgMove>();
        Resources.Add("Backgr", backgr);

        GameObject card = Make("Card");
        card.AddComponent<UIToggle>();
        card.AddComponent<TweenPosition>();
        CardInfo info = card.AddComponent<CardInfo>();
        // The card's texture is also the first of its two widgets.
        info.cardTexture = Make("Texture", "Untagged", card).AddComponent<UITexture>();
        info.widgets = new UIWidget[] { info.cardTexture, Make("Frame", "Untagged", card).AddComponent<UISprite>() };
        Resources.Add("Card", card);
        // Three textures named Player1 to Player3, found under Pictures/.
        for (int i = 1; i <= 3; i++) Resources.Add("Pictures/Player" + i, new Texture { name = "Player" + i });
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are relative to the parent when one is
    /// given.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The collider centre always has z 0.
    /// </summary>
    static Collider Box(GameObject go, float centerX, float centerY, float sizeX, float sizeY, float sizeZ, bool trigger)
    {
        Collider c = go.AddComponent<Collider>();
        c.center = new Vector3(centerX, centerY, 0);
        c.size = new Vector3(sizeX, sizeY, sizeZ);
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Shorthand with the centre at x 0; the first number is the centre height.
    /// </summary>
    static Collider Box(GameObject go, float centerY, float sizeX, float sizeY, float sizeZ, bool trigger)
    {
        return Box(go, 0, centerY, sizeX, sizeY, sizeZ, trigger);
    }

    /// <summary>A ground piece whose top lies at world height 0, with coins and diamonds on a child.</summary>
    static GameObject Ground(string tag, float width, float height, GameObject coin, GameObject diamond)
    {
        GameObject piece = Make(tag, tag);
        // A 10-high box centred at -5 - height has its top at -height, which is 0 for every piece
        // except Way4.
        Box(piece, -5 - height, width, 10, 20, false);
        // Pickups sit 20 along the piece and 1 above the collider top.
        ToolController tools = Make("Tools", "Untagged", piece, 20, 1 - height).AddComponent<ToolController>();
        // All three coin slots hold the same prefab.
        tools.coin1 = tools.coin2 = tools.coin3 = coin;
        tools.diamond = diamond;
        return piece;
    }

    static GameObject Pickup(string name)
    {
        GameObject go = Make(name);
        // A trigger 1 by 1 by 20 centred on the pickup.
        Box(go, 0, 1, 1, 20, true);
        go.AddComponent<Tools>();
        Resources.Add(name, go);
        return go;
    }

    /// <summary>
    /// Every enemy gets 50 HP and a 1 by 2 by 2 trigger centred 1 above its origin.
    /// </summary>
    static void Enemy(GameObject go, EnemyInfo.EnemyType type, int attack)
    {
        go.AddComponent<Animator>();
        AttackPlayer enemy = go.AddComponent<AttackPlayer>();
        enemy.enemyType = type;
        enemy.enemyAttack = attack;
        enemy.enemyHP = 50;
        Box(go, 1, 1, 2, 2, true);
    }

    static GameObject Bar(string name, GameObject parent, bool label)
    {
        GameObject bar = Make(name, "Untagged", parent);
        bar.AddComponent<UISlider>();
        // Only bars asked for a label get a Label child.
        if (label) Make("Label", "Untagged", bar).AddComponent<UILabel>();
        return bar;
    }

    static GameObject Button(string name, GameObject parent, EventDelegate.Callback click)
    {
        GameObject go = Make(name, "Untagged", parent);
        // The callback runs when the UIButton gets a click.
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, click);
        return go;
    }

    static GameObject Skill(string name, GameObject parent)
    {
        GameObject go = Make(name, "Untagged", parent);
        go.AddComponent<UIButton>();
        // The cooldown overlay starts empty, with a fill of 0.
        Make("Cooldown", "Untagged", go).AddComponent<UISprite>().fillAmount = 0;
        return go;
    }
}
