/*
 * Checks game rules by driving scenes frame by frame. Each test starts a scene with JobTests.Play,
 * sets static GlobalModel fields, advances frames with Program.Run, and then inspects found
 * objects or Engine.objects. The tests cover enemy attack scaling and firing order, clone reuse in
 * the object pool, path speed at a score of 1000, level 66 clearing the boss, and which path
 * pieces spawn diamonds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void EnemiesFireByTypeAndHitHarderWithFinishedLevels()
    {
        JobTests.Play("Fighting1");
        // The value is set before the scene is loaded again, so the enemies created by that load
        // see three finished levels.
        GlobalModel.haveFinishLevels = 3;
        Scenes.Load("Fighting1");
        Program.Run(1);
        // With haveFinishLevels at 3, the Small enemy's attack is expected to be 5 + 4 = 9.
        Assert.Equal(5 + 4, GameObject.Find("Small").GetComponent<AttackPlayer>().enemyAttack);
        var fired = new System.Collections.Generic.Dictionary<string, int>();
        for (int frame = 1; frame < 140; frame++)
        {
            Program.Run(1);
            foreach (string name in new[] { "Small", "Big", "Super" })
                if (!fired.ContainsKey(name) && GameObject.Find(name).transform.childCount > 0) fired[name] = frame;
        }
        // The windows sit about 12 frames apart, so the enemies fire in the order Small, then Big,
        // then Super.
        Assert.InRange(fired["Small"], 107, 111);
        Assert.InRange(fired["Big"], 119, 123);
        Assert.InRange(fired["Super"], 131, 135);
    }

    [Fact]
    public void PoolHandsBackTheOldestCloneAndNeverARenamedOne()
    {
        JobTests.Play("Fighting1");
        ObjectPool pool = ObjectPool._instance;
        Assert.NotSame(pool, BgObjectPool._instance);
        GameObject a = pool.GetFromPool("S2_effect", Vector3.zero, Quaternion.identity, null);
        GameObject b = pool.GetFromPool("S2_effect", Vector3.zero, Quaternion.identity, null);
        pool.ReturnPool(a);
        pool.ReturnPool(b);
        // Clones come back in the order they were returned, so a is handed out before b.
        Assert.Same(a, pool.GetFromPool("S2_effect", Vector3.zero, Quaternion.identity, null));
        Assert.Same(b, pool.GetFromPool("S2_effect", Vector3.zero, Quaternion.identity, null));
        a.name = "Renamed";
        pool.ReturnPool(a);
        // After being renamed, a is no longer handed out for the "S2_effect" key.
        Assert.NotSame(a, pool.GetFromPool("S2_effect", Vector3.zero, Quaternion.identity, null));
    }

    [Fact]
    public void PathsSpeedUpOnAThousandAndLevel66NeverReachesTheBoss()
    {
        JobTests.Play("Fighting2");
        GlobalModel.score = 1000;
        Program.Run(1);
        Assert.Equal(0.35f, GlobalModel.speed, 4);
        Program.Run(3);
        Assert.Equal(0.35f, GlobalModel.speed, 4);
        GlobalModel.score = 1001;
        Program.Run(1);
        Assert.Equal(0.35f, GlobalModel.speed, 4);

        JobTests.Play("Fighting66");
        GlobalModel.bossLevel = 8;
        // Path1 is moved far to the left before running frames. Afterwards the boss level must be
        // reset to 0, no Boss-tagged object may exist, and exactly two path pieces must remain.
        GameObject.FindWithTag("Path1").transform.position = new Vector3(-80.5f, 0, 0);
        Program.Run(2);
        Assert.Equal(0, GlobalModel.bossLevel);
        Assert.Null(GameObject.FindWithTag("Boss"));
        Assert.Equal(2, Engine.objects.Count(o => o.tag.StartsWith("Path")));
    }

    [Fact]
    public void DiamondsComeOnlyUnderTheListedPieces()
    {
        JobTests.Play("Fighting2");
        foreach (var (piece, some) in new[] { ("Path1", false), ("Path2", true) })
        {
            int before = Engine.objects.Count(o => o.name == "Diamond(Clone)");
            // Twenty instances give a random diamond spawn many chances to appear.
            for (int i = 0; i < 20; i++) Object.Instantiate(Resources.Load(piece));
            Assert.Equal(some, Engine.objects.Count(o => o.name == "Diamond(Clone)") > before);
        }
    }
}
