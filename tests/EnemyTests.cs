/*
 * Checks the enemies and what surrounds them. It covers the GenerateEnimies spawner's timed routes
 * for every scene, and ground, flying and ranged enemies walking, attacking and dying. It also
 * covers enemy shots and bombs, the home that loses lives and then the game, the win once all
 * entries are out and dead, and the arrow pickup and arrow rain. Tests set prefabs and fields on
 * the components directly and advance time with Engine.Step or Level.Run, some passing 0.1 or 0.5
 * as a second argument.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Theory]
    [InlineData("Scene1_1", 0, 13, 98f)]
    [InlineData("Scene1_1", 1, 9, 100f)]
    [InlineData("Scene1_2", 0, 22, 98f)]
    [InlineData("Scene1_2", 1, 10, 100f)]
    [InlineData("Scene1_3", 0, 27, 98f)]
    [InlineData("Scene1_3", 1, 11, 102.5f)]
    [InlineData("Scene1_4", 0, 24, 102f)]
    [InlineData("Scene1_4", 1, 15, 106.5f)]
    [InlineData("Scene1_5", 0, 30, 102f)]
    [InlineData("Scene1_5", 1, 17, 106.5f)]
    [InlineData("Scene1_6", 0, 31, 102f)]
    [InlineData("Scene1_6", 1, 17, 106.5f)]
    [InlineData("Scene1_7", 0, 30, 102f)]
    [InlineData("Scene1_7", 1, 17, 106.5f)]
    [InlineData("Scene1_8", 0, 36, 110f)]
    [InlineData("Scene1_8", 1, 22, 116.5f)]
    public void EveryRouteReleasesAllItsEntriesByItsLastTime(string scene, int route, int count, float last)
    {
        Level.Load(scene);
        // Every prefab slot gets one prefab tagged Enimy, so all released entries can be counted
        // by tag whatever type each entry names.
        var enemy = Engine.Prefab("e");
        enemy.tag = "Enimy";
        var spawner = Level.Add<GenerateEnimies>("Spawner");
        spawner.pointIndex = route;
        spawner.dadaoEnimyPrefab = spawner.fashiEnimyPrefab = spawner.goastEnimyPrefab = spawner.dunpaiEnimyPrefab = enemy;
        spawner.flyEnimyPrefab = spawner.mengmaEnimyPrefab = spawner.bossEnimyPrefab = spawner.spiderEnimyPrefab = enemy;
        // Run in 0.5 s steps to 0.25 s before the last entry's time, the route is not complete;
        // one more step passes that time. For Scene1_1 route 0, the route is still incomplete at
        // 97.75 s, and at 98.25 s it is complete with 13 enemies.
        Level.Run(last - 0.25f, 0.5f);
        Assert.False(spawner.IsAllGenerated());
        Level.Run(0.5f, 0.5f);
        Assert.True(spawner.IsAllGenerated());
        Assert.Equal(count, GameObject.FindGameObjectsWithTag("Enimy").Length);
    }

    [Fact]
    public void Scene1_1BringsEachEntrysPrefabAtItsTime()
    {
        Level.Load();
        // Clones appear at the spawner's x of 6. dadao is absent at 9.9 s and present at 10.2 s;
        // fashi is absent at 32.9 s and present at 33.2 s.
        var spawner = Level.Add<GenerateEnimies>("Spawner", x: 6);
        spawner.dadaoEnimyPrefab = Engine.Prefab("dadao");
        spawner.fashiEnimyPrefab = Engine.Prefab("fashi");
        Level.Run(9.9f, 0.1f);
        Assert.Null(GameObject.Find("dadao(Clone)"));
        Level.Run(0.3f, 0.1f);
        Assert.Equal(6, GameObject.Find("dadao(Clone)").transform.position.x);
        Level.Run(22.7f, 0.1f);
        Assert.Null(GameObject.Find("fashi(Clone)"));
        Level.Run(0.3f, 0.1f);
        Assert.NotNull(GameObject.Find("fashi(Clone)"));
    }

    [Fact]
    public void GroundEnemyWalksLeftAttacksTheArcherAndWalksOnWhenHeLeaves()
    {
        Level.Load();
        var player = Level.Player();
        // From x 3 the enemy walks 0.5 units in the first second, and by 3.8 s it has reached the
        // archer in state 1.
        var enemy = Level.Enemy<BaseEnimy>("dadao", 3, 0.5f);
        Level.Run(1);
        Assert.Equal(2.5f, enemy.transform.position.x, 2);
        Assert.Equal(0, enemy.State());
        Level.Run(2.8f);
        Assert.Equal(1, enemy.State());
        // Attack, sent by hand, costs the archer a tenth of his bar. Once he is lifted to y 1.5
        // the enemy returns to state 0, and another Attack does no harm.
        enemy.SendMessage("Attack");
        Assert.Equal(0.9f, player.lifeBar.transform.localScale.x, 3);
        player.transform.position = new Vector3(0, 1.5f);
        Engine.Step(0.02f);
        Assert.Equal(0, enemy.State());
        enemy.SendMessage("Attack");
        Assert.Equal(0.9f, player.lifeBar.transform.localScale.x, 3);
    }

    [Fact]
    public void GroundEnemyLeavingAJumpPointIsPushedUp()
    {
        Level.Load();
        // The enemy starts on the jump point at x 3 and, after a second of walking, has velocity
        // (-20, 300).
        Level.Make("JumpPoint", "JumpPoint", 3, 0).Box(0.2f, 1, trigger: true);
        var enemy = Level.Enemy<BaseEnimy>("dadao", 3);
        Level.Run(1);
        Assert.Equal(new Vector2(-20, 300), enemy.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void DeadEnemyGoesScoresAndDropsItsCoins()
    {
        Level.Load();
        var game = Level.Camera();
        var enemy = Level.Enemy<BaseEnimy>("dadao", 3);
        // The enemy is set to 4 coins. A 10-point hit puts it in state -1, DeadAfter removes it,
        // the score text reads 1, and the coin clone carries all 4.
        enemy.coins = 4;
        Engine.Step(0.02f);
        enemy.OnAttack(10);
        Assert.Equal(-1, enemy.State());
        enemy.SendMessage("DeadAfter");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("dadao"));
        Assert.Equal("1", Level.Text("Score"));
        Assert.Equal(4, GameObject.Find("coin(Clone)").GetComponent<CoinMove>().coinsAdd);
    }

    [Fact]
    public void BatFliesToTheArchersXStopsBesideHimAndAttacksWithin01()
    {
        Level.Load();
        var player = Level.Player();
        // The bat at x -2 faces right and covers 0.5 units in the first second. It stops at x -1,
        // a unit short of the archer at 0, in state 0.
        var bat = Level.Enemy<BaseEnimy>("飞行蝙蝠", -2);
        Level.Run(1);
        Assert.True(bat.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-1.5f, bat.transform.position.x, 2);
        Level.Run(2);
        Assert.Equal(-1, bat.transform.position.x, 1);
        Assert.Equal(0, bat.State());
        // A bat at height 2 instead ends within 0.1 of the archer's x and attacks with state 1.
        var high = Level.Enemy<BaseEnimy>("飞行蝙蝠高", 1, 2);
        Level.Run(2.5f);
        Assert.Equal(1, high.State());
        Assert.InRange(high.transform.position.x, -0.1f, 0.1f);
    }

    [Fact]
    public void RangedEnemyFiresFrom4UnitsAndItsShotHurtsTheArcher()
    {
        Level.Load();
        var player = Level.Player();
        // At 3.5 units away, the ranged enemy is in its attack state 1 after one step.
        var mage = Level.Enemy<EnimyControl>("fashi", 3.5f, 0.5f);
        mage.bullet = Engine.Prefab("shot").Box(0.2f, 0.2f, trigger: true);
        mage.bullet.tag = "EnimyAttack";
        mage.bullet.With<EnimyBullet>();
        Engine.Step(0.02f);
        Assert.Equal(1, mage.State());
        // The shot is fired at y 0, is near x 1 after a second, and is gone 0.4 s later, having
        // taken a tenth of the archer's bar.
        mage.SendMessage("Fire");
        var shot = GameObject.Find("shot(Clone)");
        Assert.Equal(0, shot.transform.position.y, 3);
        Level.Run(1);
        Assert.Equal(1, shot.transform.position.x, 1);
        Level.Run(0.4f);
        Assert.Null(GameObject.Find("shot(Clone)"));
        Assert.Equal(0.9f, player.lifeBar.transform.localScale.x, 3);
    }

    [Fact]
    public void EnemyShotGoesOnTheGround()
    {
        Level.Load();
        Level.Make("Ground", "Ground", 0, -1).Box(20, 1);
        // targetObj is the shot itself. Placed just above the ground's top, the shot is gone
        // within 0.1 s.
        var shot = Level.Make("shot", x: 3, y: -0.45f).Box(0.2f, 0.2f, trigger: true, body: true).With<EnimyBullet>();
        shot.targetObj = shot.gameObject;
        Level.Run(0.1f);
        Assert.Null(GameObject.Find("shot"));
    }

    [Fact]
    public void FlyingEnemysBombFallsToTheGroundAndExplodesOnTheArcher()
    {
        Level.Load();
        Level.Camera();
        var player = Level.Player();
        Level.Make("Ground", "Ground", 0, -1.2f).Box(20, 1);
        // The flyer's bomb has a 0.4-square sprite. It falls and rests at y -0.5, which is 0.2
        // above the ground's top of -1.2 + 0.5 = -0.7, and its Animator attack flag is set.
        var flyer = Level.Enemy<FlyEnimyController>("flyer", 0.3f, 3);
        flyer.bullet = Engine.Prefab("bomb");
        flyer.bullet.With<SpriteRenderer>().size = new Vector2(0.4f, 0.4f);
        flyer.bullet.With<Animator>();
        flyer.bullet.With<EnimyBomb>();
        Engine.Step(0.02f);
        flyer.SendMessage("Fire");
        var bomb = GameObject.Find("bomb(Clone)");
        Level.Run(1.5f);
        Assert.Equal(-0.5f, bomb.transform.position.y, 1);
        Assert.True(bomb.GetComponent<Animator>().GetBool("attack"));
        // The attack message removes the bomb, takes a tenth of the archer's bar and plays the
        // blast sound.
        bomb.SendMessage("attack");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("bomb(Clone)"));
        Assert.Equal(0.9f, player.lifeBar.transform.localScale.x, 3);
        Assert.Equal("炸弹爆炸", GameObject.Find("Main Camera").Sound());
    }

    [Fact]
    public void EnemyReachingHomeCostsALifeAndTheLastOneLosesTheGame()
    {
        Level.Load();
        Level.Camera();
        var lives = Level.Add<UnityEngine.UI.Text>("homeLife");
        lives.gameObject.With<Animation>();
        var home = Level.Make("Home", "PlayerHome", -7, 0).Box(1, 2, trigger: true).With<Home>();
        home.loseGameWin = Level.Make("Lose");
        home.loseGameWin.SetActive(false);
        // With 2 home lives, the enemy placed 0.6 from the home at -7 is gone within 0.1 s. The
        // lives text reads 1 with its animation playing, and the score rises to 1.
        home.hp = 2;
        Level.Add<GenerateEnimies>("Spawner");
        Level.Enemy<BaseEnimy>("dadao", -6.4f);
        Level.Run(0.1f);
        Assert.Null(GameObject.Find("dadao"));
        Assert.Equal("1", lives.text);
        Assert.True(lives.GetComponent<Animation>().isPlaying);
        Assert.Equal("怪物进洞", GameObject.Find("Main Camera").Sound());
        Assert.Equal("1", Level.Text("Score"));
        Assert.False(home.loseGameWin.activeSelf);
        // The second entry takes the last life: the lose window shows, timeScale becomes 0 and the
        // win window stays hidden.
        Level.Enemy<BaseEnimy>("dadao", -6.4f);
        Level.Run(0.1f);
        Assert.True(home.loseGameWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameObject.Find("Main Camera").GetComponent<GameCtrl>().winGameWin.activeSelf);
    }

    [Fact]
    public void LevelIsWonWhenAllEntriesAreOutAndNoEnemyIsLeft()
    {
        Level.Load();
        var game = Level.Camera();
        var spawner = Level.Add<GenerateEnimies>("Spawner", x: 6);
        spawner.pointIndex = 1;
        // Route 1 of Scene1_1 has 9 entries, the last at 100 s. The enemy used as both prefabs is
        // destroyed, so only its clones are found later.
        spawner.dadaoEnimyPrefab = spawner.fashiEnimyPrefab = Level.Enemy<BaseEnimy>("dadao", 6).gameObject;
        Object.Destroy(spawner.dadaoEnimyPrefab);
        Level.Run(32, 0.5f);
        // At 32 s one clone is killed while entries remain, so the level is not yet won.
        GameObject.Find("dadao(Clone)").SendMessage("DeadAfter");
        Level.Run(1);
        Assert.False(game.winGameWin.activeSelf);
        // By 101 s all 9 entries are out. Killing every Enimy shows the win window within 0.04 s,
        // timeScale becomes 0, and the score reads 9.
        Level.Run(68, 0.5f);
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enimy")) enemy.SendMessage("DeadAfter");
        Level.Run(0.04f);
        Assert.True(game.winGameWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("9", Level.Text("Score"));
    }

    [Fact]
    public void ArrowPickupAndItsLightGoWhenTheArcherTouchesIt()
    {
        Level.Load();
        Level.Player();
        // The pickup at x 0.5 overlaps the archer at 0, so one step removes both it and its
        // lightObj.
        var pick = Level.Make("pickup", x: 0.5f).Box(0.5f, 0.5f).With<ArrowOnPick>();
        pick.lightObj = Level.Make("light");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("pickup"));
        Assert.Null(GameObject.Find("light"));
    }

    [Fact]
    public void ArrowRainFillsSevenInNineSlotsWithTiltedArrows()
    {
        Level.Load();
        Level.Camera();
        Level.Player();
        Level.Make("金币", x: 2, y: 8);
        var call = Level.Make("rain", x: 0.5f).Box(0.5f, 0.5f, trigger: true).With<CallBatchFire>();
        call.arrowPrefab = Engine.Prefab("rainArrow");
        call.arrowPrefab.tag = "Rain";
        call.arrowPrefab.With<BatchFire>();
        // The seed fixes Random, so the arrow count and the first arrow's tilt of -36.323 degrees
        // repeat on every run.
        Random.InitState(7);
        Engine.Step(0.02f);
        // Between 200 and 280 rain arrows are spawned in one step with the rain sound, and the
        // rain trigger is gone one step later.
        var arrows = GameObject.FindGameObjectsWithTag("Rain");
        Assert.InRange(arrows.Length, 200, 280);
        Assert.Equal(-36.323f, arrows[0].transform.rotation.eulerAngles.z, 2);
        Assert.Equal("箭雨", GameObject.Find("Main Camera").Sound());
        Level.Run(0.02f);
        Assert.Null(GameObject.Find("rain"));
    }

    [Fact]
    public void RainArrowFliesAlongItsTiltHitsEachEnemyForOneAndStopsOnTheGround()
    {
        Level.Load();
        var arrow = Level.Make("rainArrow", x: 0, y: 3).Box(0.3f, 0.1f, trigger: true, body: true);
        // The arrow is tilted -36.323 degrees. In 0.2 s it moves from (0, 3) to (0.806, 2.408), a
        // step of length 1 along that tilt, which is 5 units a second.
        arrow.transform.Rotate(new Vector3(0, 0, -36.323f), Space.World);
        arrow.With<BatchFire>();
        var enemy = Level.Enemy<BaseEnimy>("dadao", 2.4f, 1.2f);
        enemy.STAND_SPEED = 0;
        Level.Make("Ground", "Ground", 0, -1).Box(20, 1);
        Level.Run(0.2f);
        Assert.Equal(0.806f, arrow.transform.position.x, 2);
        Assert.Equal(2.408f, arrow.transform.position.y, 2);
        Level.Run(1);
        // The arrow crosses the enemy at (2.4, 1.2) and takes only 1 hp.
        Assert.Equal(9, enemy.hp);
        // By 1.2 s it lies on the ground: x holds through the next 1.4 s, and the arrow is gone by
        // 2.8 s.
        float x = arrow.transform.position.x;
        Level.Run(1.4f);
        Assert.Equal(x, arrow.transform.position.x, 3);
        Assert.NotNull(GameObject.Find("rainArrow"));
        Level.Run(0.2f);
        Assert.Null(GameObject.Find("rainArrow"));
    }
}
