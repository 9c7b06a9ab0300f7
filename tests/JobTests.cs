/*
 * Drives the game's scenes through Program and checks what they do to the GlobalModel statics, the
 * scene objects and the UI widgets, one test per feature. Every test begins with Play, which puts
 * the session statics back, starts a scene and runs one frame. Program.Act queues an input such as
 * a key, touch, click, press or release, and Program.Run advances frames. Most checks follow a
 * Run, so the input has been handled first. BossAt brings a boss in through the background pool,
 * and the boss tests build on it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, on the scenes the example builds, driven as the example drives them.</summary>
public class JobTests
{
    /// <summary>Starts a scene as the program does, with the session's statics back at their start values.</summary>
    internal static void Play(string scene)
    {
        // Statics keep their values between tests in one process, so each field a test may change
        // is set back before the scene starts.
        GlobalModel.bossLevel = 0;
        GlobalModel.score = 0;
        GlobalModel.highGrade = 0;
        GlobalModel.speed = 0.33f;
        GlobalModel.haveFinishLevels = 0;
        UIController.isPause = false;
        Program.Start(scene);
        // One frame runs first, so a test starts from a scene that has already had an update.
        Program.Run(1);
    }

    /// <summary>
    /// FindWithTag only returns an object that is active in the hierarchy, so this is null while
    /// the player is inactive.
    /// </summary>
    internal static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

    /// <summary>The boss piece comes as the level brings it, with the boss enemy at x.</summary>
    internal static Boss BossAt(float x)
    {
        // The piece is placed 55 units right of x, and the boss enemy inside it sits at x.
        // BossAt(5) puts the piece at 60.
        BgObjectPool._instance.GetFromPool("Boss", new Vector3(x + 55, 0, 0), Quaternion.identity);
        Program.Run(1);
        return GameObject.FindWithTag("BossEnemy").GetComponent<Boss>();
    }

    [Fact]
    public void LevelScrollChainsWayPiecesToOneBossAndPoolsTheBackdrop()
    {
        Play("Fighting1");
        // For each backdrop kind the piece is moved to that kind's x. One frame later the piece
        // must be inactive.
        foreach (var (tag, x) in new[] { ("Stone", -134f), ("Tree", -325f) })
        {
            GameObject first = null;
            for (int i = 0; i < 3; i++)
            {
                GameObject piece = Engine.objects.Last(o => o.tag == tag && o.activeSelf);
                // The piece taken at i == 1 is checked after the loop. Being active again shows
                // that a later spawn reused it from the pool.
                if (i == 1) first = piece;
                piece.transform.position = new Vector3(x, 0, 0);
                Program.Run(1);
                Assert.False(piece.activeSelf);
            }
            Assert.True(first.activeSelf);
        }
        // Ordinary scrolling then has to produce a Way3 piece within 505 frames. Within 2600 more
        // it must reach boss level 2 with exactly one Boss object.
        Program.Run(505);
        Assert.Contains(Engine.objects, o => o.tag == "Way3");
        Program.Run(2600);
        Assert.Equal(2, GlobalModel.bossLevel);
        Assert.Single(Engine.objects, o => o.tag == "Boss");
    }

    [Fact]
    public void RandomPathsSpawnOneSuccessorEachAndTheBossAfterSeven()
    {
        Play("Fighting2");
        GameObject first = GameObject.FindWithTag("Path1");
        Assert.True(first.transform.position.x > -1);
        // At -80.5 the first path spawns its successor. Two active Path pieces afterwards means
        // exactly one successor was made.
        first.transform.position = new Vector3(-80.5f, 0, 0);
        Program.Run(5);
        Assert.Equal(1, GlobalModel.bossLevel);
        Assert.Equal(2, Engine.objects.Count(o => o.tag.StartsWith("Path") && o.activeSelf));
        // At -139.5 the path is past its end and must be put away.
        first.transform.position = new Vector3(-139.5f, 0, 0);
        Program.Run(1);
        Assert.False(first.activeSelf);
        // A boss level of 8 is past the seven paths the test name gives, so the next successor
        // must be the Boss piece.
        GlobalModel.bossLevel = 8;
        Engine.objects.First(o => o.tag.StartsWith("Path") && o.activeSelf).transform.position = new Vector3(-80.5f, 0, 0);
        Program.Run(1);
        Assert.NotNull(GameObject.FindWithTag("Boss"));
    }

    [Fact]
    public void JumpTwiceThenRefusedUntilLanding()
    {
        Play("Fighting1");
        Rigidbody body = Player.GetComponent<Rigidbody>();
        Program.Act("key:Space");
        Program.Run(1);
        // A first jump leaves an upward speed above 34.
        Assert.True(body.velocity.y > 34);
        Program.Act("touch:Jump");
        Program.Run(1);
        // The second jump sets a lower speed, between 29 and 30.
        Assert.InRange(body.velocity.y, 29, 30);
        Program.Act("touch:Skill1");
        Program.Run(1);
        // The third jump is refused. Only gravity acted during that frame, so the speed drops
        // below 29.8.
        Assert.True(body.velocity.y < 29.8f);
        // 400 frames are enough to land, and landing restores the jump.
        Program.Run(400);
        Program.Act("key:Space");
        Program.Run(1);
        Assert.True(body.velocity.y > 34);
    }

    [Fact]
    public void StrikeKillsANearEnemyAfterADelayAndHurtsANearBoss()
    {
        Play("Fighting1");
        GameObject small = GameObject.Find("Small");
        Program.Act("key:Q");
        Program.Run(1);
        // The strike marks the near enemy dead in the same frame.
        Assert.True(small.GetComponent<AttackPlayer>().isEnemyDeath);
        Program.Run(16);
        // The object is still present 16 frames later and gone 2 frames after that, so its removal
        // is delayed.
        Assert.NotNull(GameObject.Find("Small"));
        Program.Run(2);
        Assert.Null(GameObject.Find("Small"));
        Boss boss = BossAt(5);
        Program.Act("touch:Skill2");
        Program.Run(1);
        // A touch strike near the boss takes exactly one playerAttack off its starting 100 HP.
        Assert.Equal(100 - GlobalModel.playerAttack, boss.bossHP);
    }

    [Fact]
    public void SkillsSpendManaCoolDownAndHurtTheBossThroughThePool()
    {
        Play("Fighting1");
        Boss boss = BossAt(5);
        // Skill3 is clicked twice on consecutive frames. The checks below fix the mana at 25.
        Program.Act("click:Skill3");
        Program.Run(1);
        Program.Act("click:Skill3");
        Program.Run(1);
        Assert.Equal(25, GlobalModel.playerMP);
        // The mana bar shows 25 of 30, checked to three decimals.
        Assert.Equal(25f / 30, UIController._instance.mp.GetComponent<UISlider>().value, 3);
        // The first child sprite of the Skill3 button is almost full, which the test reads as a
        // cooldown that has just begun.
        Assert.True(GameObject.Find("Skill3").transform.GetChild(0).GetComponent<UISprite>().fillAmount > 0.99f);
        Program.Run(75);
        // The Skill3 button pairs with the S2_effect clone and the skill2_AD damage. The clone
        // hangs under the player.
        GameObject effect = GameObject.Find("S2_effect(Clone)");
        Assert.Same(Player.transform, effect.transform.parent);
        Assert.Equal(100 - PlayerController.skill2_AD, boss.bossHP);
        Program.Run(80);
        // 80 frames later the effect is only deactivated, not destroyed, since the same object is
        // still referenced.
        Assert.False(effect.activeSelf);
        Program.Act("click:Skill4");
        Program.Run(120);
        // After Skill4, mana is 20 and the boss has also lost skill3_AD.
        Assert.Equal(20, GlobalModel.playerMP);
        Assert.Equal(100 - PlayerController.skill2_AD - PlayerController.skill3_AD, boss.bossHP);
    }

    [Fact]
    public void BossFightStopsScrollingShowsItsButtonsAndEndsInVictory()
    {
        Play("Fighting1");
        Boss boss = BossAt(5);
        Transform stone = GameObject.Find("Stone").transform;
        float x = stone.position.x;
        Program.Run(5);
        // While the boss is present the backdrop does not scroll, so the stone keeps its x.
        Assert.Equal(x, stone.position.x);
        foreach (string name in new[] { "Left", "Right", "Skill3", "Skill4", "Jump", "BossHP" })
            Assert.NotNull(GameObject.Find(name));
        // GameObject.Find skips inactive objects, so a null here means Skill1 is hidden during the
        // boss fight.
        Assert.Null(GameObject.Find("Skill1"));
        Assert.True(Camera.main.GetComponent<CameraMove>().enabled);
        Assert.True(GameObject.Find("BossVoice").GetComponent<UIPlaySound>().enabled);
        Program.Act("press:Right");
        Program.Run(10);
        Program.Act("release:Right");
        Program.Run(1);
        // Ten frames of holding Right move the player and the following camera to x = 2, within
        // two decimals.
        Assert.Equal(2, Player.transform.position.x, 2);
        Assert.Equal(2, Camera.main.transform.position.x, 2);
        // With 10 HP left, one Q strike has to end the fight. Victory shows and the boss object is
        // gone.
        boss.bossHP = 10;
        Program.Act("key:Q");
        Program.Run(1);
        Assert.True(UIController._instance.victoryUI.activeSelf);
        Assert.Null(GameObject.FindWithTag("BossEnemy"));
    }

    [Fact]
    public void EnemyBulletsAndContactLowerHP()
    {
        Play("Fighting1");
        GameObject small = GameObject.Find("Small");
        // Within 150 frames the enemy fires an S1 bullet as its child, and the bullet costs 5 HP.
        // The HP bar shows 95 of 100.
        Program.Run(150);
        Assert.NotNull(small.transform.Find("S1(Clone)"));
        Assert.Equal(95, GlobalModel.playerHP);
        Assert.Equal(0.95f, UIController._instance.hp.GetComponent<UISlider>().value, 3);
        // The attack timer is set to -100 before the enemy is put on the player. The test then
        // expects exactly one more 5-point loss over 30 frames.
        small.GetComponent<AttackPlayer>().timer = -100;
        small.transform.position = Player.transform.position;
        Program.Run(30);
        Assert.Equal(90, GlobalModel.playerHP);
        // An enemy's skill effect and a boss shot hurt the player; the bar follows, no coin is counted.
        GameObject effect = (GameObject)Object.Instantiate(Resources.Load("Effect3"));
        effect.transform.SetParent(small.transform);
        effect.transform.position = Player.transform.position;
        Program.Run(1);
        Assert.Equal(85, GlobalModel.playerHP);
        Assert.Equal(0.85f, UIController._instance.hp.GetComponent<UISlider>().value, 3);
        int coins = GlobalModel.coinCount;
        Boss boss = BossAt(60);
        GameObject shot = (GameObject)Object.Instantiate(Resources.Load("S1"));
        // A shot tagged BossEnemy under the boss costs 10 HP, and the coin count must not change.
        shot.tag = "BossEnemy";
        shot.transform.SetParent(boss.transform);
        shot.transform.position = Player.transform.position;
        Program.Run(1);
        Assert.Equal(75, GlobalModel.playerHP);
        Assert.Equal(coins, GlobalModel.coinCount);
    }

    [Fact]
    public void PickUpsCountAndSaveAndTheFloatingItemGoes()
    {
        Play("Fighting1");
        int coins = GlobalModel.coinCount, diamonds = GlobalModel.diamond;
        Object.Instantiate(Resources.Load("coin"), Vector3.zero, Quaternion.identity);
        Object.Instantiate(Resources.Load("Diamond"), Vector3.zero, Quaternion.identity);
        // Coin, diamond and the floating Item all sit at the origin, so one frame of contacts
        // collects them together.
        GameObject.Find("Item").transform.position = Vector3.zero;
        Program.Run(1);
        Assert.Equal(coins + 1, GlobalModel.coinCount);
        Assert.Equal(diamonds + 1, GlobalModel.diamond);
        Assert.Equal((coins + 1).ToString(), GameObject.Find("Coins").GetComponent<UILabel>().text);
        Assert.Equal((diamonds + 1).ToString(), GameObject.Find("Diamonds").GetComponent<UILabel>().text);
        // PlayerPrefs.Save writes key=value lines, so the saved diamond count appears as a line of
        // its own.
        Assert.Contains("diamond=" + (diamonds + 1), File.ReadAllLines(PlayerPrefs.path));
        Assert.Null(GameObject.Find("Item"));
    }

    [Fact]
    public void HudButtonsPauseRestartReturnAndUnlock()
    {
        Play("Fighting3");
        Transform stone = GameObject.Find("Stone").transform;
        Program.Act("click:Pause");
        Program.Run(1);
        float x = stone.position.x;
        // While paused, three frames leave the stone where it was.
        Program.Run(3);
        Assert.Equal(x, stone.position.x);
        Program.Act("click:Continue");
        Program.Run(1);
        Assert.True(stone.position.x < x);
        Program.Act("click:Pause");
        // Pause and Return happen in the same frame. The return must still clear isPause on the
        // way to MainUI.
        Program.Act("click:Return");
        Program.Run(1);
        Assert.Equal("MainUI", Scenes.current);
        Assert.False(UIController.isPause);

        // The cases give (scene, levels finished before, levels finished after). Fighting3 with 3
        // finished gives 4, Fighting1 with 5 stays 5, and Fighting66 with 66 stays 66.
        foreach (var (scene, finished, after) in new[] { ("Fighting3", 3, 4), ("Fighting1", 5, 5), ("Fighting66", 66, 66) })
        {
            Play(scene);
            GlobalModel.haveFinishLevels = finished;
            // The victory screen is brought up directly instead of by winning the fight.
            UIController._instance.UISetActive();
            Program.Act("click:VictoryReturn");
            Program.Run(1);
            Assert.Equal(after, GlobalModel.haveFinishLevels);
            Assert.Equal("MainUI", Scenes.current);
        }

        foreach (var (button, scene) in new[] { ("Restart", "Fighting3"), ("Endless", "Fighting66"), ("FailedReturn", "MainUI") })
        {
            Play("Fighting3");
            // Zero HP and two frames bring up the failure screen, and its buttons are tested from
            // there.
            GlobalModel.playerHP = 0;
            Program.Run(2);
            Program.Act("click:" + button);
            Program.Run(1);
            Assert.Equal(scene, Scenes.current);
        }
        // After the last case, which returns to MainUI from Fighting3, currentLevels is -1.
        Assert.Equal(-1, GlobalModel.currentLevels);
    }

    [Fact]
    public void DeathByHPOrFallShowsTheFailureScreen()
    {
        foreach (bool fall in new[] { false, true })
        {
            Play("Fighting1");
            // y = -8 counts as a fall, just as zero HP counts as death.
            if (fall) Player.transform.position = new Vector3(0, -8, 0);
            else GlobalModel.playerHP = 0;
            Program.Run(2);
            Assert.True(UIController._instance.failedUI.activeSelf);
            Assert.False(UIController._instance.pauseButton.GetComponent<UIButton>().enabled);
        }
    }

    [Fact]
    public void ScoreAboveTheHighScoreIsANewRecord()
    {
        Play("Fighting1");
        GlobalModel.score = 500;
        GlobalModel.highGrade = 100;
        Program.Run(1);
        UILabel label = GameObject.Find("Score").GetComponent<UILabel>();
        // A score above the high score shows a record line above the number for one frame and
        // becomes the new high score.
        Assert.Equal("新纪录\n500", label.text);
        Assert.Equal(500, GlobalModel.highGrade);
        Program.Run(1);
        // On the next frame the label shows the number alone.
        Assert.Equal("500", label.text);
    }

    [Fact]
    public void OutfitCarouselStartsOnTheCurrentOutfitAndTurnsToAClickedCard()
    {
        // The outfit is set before Play, so the carousel is built around Player2.
        GlobalModel.playerClothses = "Player2";
        Play("MainUI");
        GameObject front = GameObject.Find("2");
        Assert.True(front.GetComponent<UIToggle>().value);
        Assert.Equal("Player2", front.GetComponent<CardInfo>().cardTexture.mainTexture.name);
        GameObject side = GameObject.Find("1");
        string outfit = side.GetComponent<CardInfo>().cardTexture.mainTexture.name;
        // No frame is run after the click, so the outfit, the rename and the tween target are all
        // set within Act itself.
        Program.Act("click:1");
        Assert.Equal(outfit, GlobalModel.playerClothses);
        // The clicked card takes the name "2", and its tween goes to x = 0.
        Assert.Equal("2", side.name);
        Assert.Equal(Vector3.zero.x, side.GetComponent<TweenPosition>().to.x);
        Assert.False(front.GetComponent<UIToggle>().value);
    }

    [Fact]
    public void ViewportFollowsItsMarkers()
    {
        Play("Fighting1");
        Camera cam = GameObject.Find("UICamera").GetComponent<Camera>();
        // At start the UI camera's rect is x -0.1 and width 1.2, with orthographic size 1.
        Assert.Equal(-0.1f, cam.rect.x, 3);
        Assert.Equal(1.2f, cam.rect.width, 3);
        Assert.Equal(1f, cam.orthographicSize, 3);
        // Moving the TopLeft marker to (-10, 7.5) makes both the rect height and the size 0.75
        // after one frame.
        GameObject.Find("TopLeft").transform.position = new Vector3(-10, 7.5f, 0);
        Program.Run(1);
        Assert.Equal(0.75f, cam.rect.height, 3);
        Assert.Equal(0.75f, cam.orthographicSize, 3);
    }

    /// <summary>
    /// Counts the trigger-enter messages the weapon object receives.
    /// </summary>
    class Contacts : MonoBehaviour
    {
        public int count;

        void OnTriggerEnter(Collider other) { count++; }
    }

    [Fact]
    public void WeaponIgnoresWeapAndTestMovesItsObject()
    {
        Play("Fighting1");
        GameObject weap = GameObject.FindWithTag("Weap");
        Contacts contacts = weap.AddComponent<Contacts>();
        float x = GameObject.Find("Cloud").transform.position.x;
        // Physics.Simulate only sends a message when a pair first starts touching. One frame far
        // away clears any existing contacts, so every overlap on the way back is new.
        weap.transform.position += new Vector3(0, 50, 0);
        Program.Run(1);
        weap.transform.position -= new Vector3(0, 50, 0);
        Program.Run(4);
        // No trigger enters at all after the return shows that the weapon's contacts are ignored.
        Assert.Equal(0, contacts.count);
        // Over the five frames, the component on Cloud moves it 1 unit left.
        Assert.Equal(x - 1, GameObject.Find("Cloud").transform.position.x, 3);
    }
}
