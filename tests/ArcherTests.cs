/*
 * Drives the archer's PlayerControl and the PlayerData store through the Level and Engine helpers.
 * Every test starts with Level.Load, places the archer, enemies or shots, and advances time with
 * Engine.Step (0.02 s) or Level.Run. It then checks facing, state, health, the life bar, UI
 * counter texts and the values that PlayerData reads back. Unlocks are written to PlayerPrefs, and
 * special arrow stocks are written into Text objects, so the tests set those directly to build
 * each case.
 */
using LocalData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcherTests
{
    /// <summary>
    /// Looks up a fired arrow by its clone name and gives null when none is active in the scene.
    /// </summary>
    static GameObject Arrow() => GameObject.Find("arrow(Clone)");

    [Fact]
    public void IdleArcherAimsAtTheNearestEnemyAndHisArrowHitsIt()
    {
        Level.Load();
        Level.Camera();
        var player = Level.Player();
        var near = Level.Enemy<BaseEnimy>("near", 3);
        Level.Enemy<BaseEnimy>("far", 5);
        // One 0.02 s step lets the idle archer pick a target. flipX true turns him toward the
        // enemy on the right, and he shows state 2, whereas with no target in range, as in the
        // next test, he stays at 0.
        Engine.Step(0.02f);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(2, player.State());
        // The arrow's horizontal of 1 shows it flies right, toward near at x 3 rather than far at
        // x 5.
        player.SendMessage("ReleaseArrow");
        Assert.Equal(1, Arrow().GetComponent<ArrowControl>().horizontal);
        Level.Run(0.4f);
        // 0.4 s is enough to cover the 3 units to near. The hit takes its hp from 10 to 9 and the
        // arrow is no longer found afterwards.
        Assert.Equal(9, near.hp);
        Assert.Null(Arrow());
        // With hp set to 1, the next one-point hit is lethal and the enemy's state drops to -1,
        // the value these tests use for a dying enemy.
        near.hp = 1;
        player.SendMessage("ReleaseArrow");
        Level.Run(0.4f);
        Assert.Equal(-1, near.State());
    }

    [Fact]
    public void AnEnemyNearHomeIsAimedAtFirstAndFarOrOffLevelOnesNot()
    {
        Level.Load();
        var player = Level.Player();
        // Neither near, raised to y 0.8, nor beyond, at x 7.3, becomes a target, so the state
        // stays 0.
        Level.Enemy<BaseEnimy>("near", 1, 0.8f);
        Level.Enemy<BaseEnimy>("beyond", 7.3f);
        Engine.Step(0.02f);
        Assert.Equal(0, player.State());
        // atHome at x -4 is chosen over nearer at x 1 even though nearer is closer. flipX false
        // shows the archer faced left toward it.
        Level.Enemy<BaseEnimy>("atHome", -4);
        Level.Enemy<BaseEnimy>("nearer", 1);
        Engine.Step(0.02f);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void ArrowsPassDyingEnemies()
    {
        Level.Load();
        var player = Level.Player();
        var dying = Level.Enemy<BaseEnimy>("dying", 2);
        // Setting the Animator state to -1 marks the enemy as dying without killing it, so the
        // arrow has to fly through it.
        dying.GetComponent<Animator>().SetInteger("state", -1);
        Engine.Step(0.02f);
        // flipX is forced true so the arrow goes right with no live target chosen. After 0.4 s it
        // is past x 3, beyond the enemy at 2.
        player.GetComponent<SpriteRenderer>().flipX = true;
        player.SendMessage("ReleaseArrow");
        Level.Run(0.4f);
        Assert.True(Arrow().transform.position.x > 3);
    }

    /// <summary>
    /// Both special arrows are unlocked in PlayerPrefs before Level.Player is called. The stocks
    /// are then written into the IceCount and FireCount texts, which hold the counts the archer
    /// spends and refills.
    /// </summary>
    static PlayerControl SpecialArrows(string ice, string fire)
    {
        Level.Load();
        Level.Camera();
        PlayerPrefs.SetInt("isIceArrowEnabled", 1);
        PlayerPrefs.SetInt("isFireArrowEnabled", 1);
        var player = Level.Player();
        GameObject.Find("IceCount").GetComponent<Text>().text = ice;
        GameObject.Find("FireCount").GetComponent<Text>().text = fire;
        return player;
    }

    [Fact]
    public void IceArrowSlowsTheEnemyTo30PercentFor3Seconds()
    {
        var player = SpecialArrows("4", "0");
        player.SendMessage("EnableIceArrow");
        var enemy = Level.Enemy<BaseEnimy>("dadao", 3);
        Engine.Step(0.02f);
        // Firing with ice selected and 4 in stock marks the arrow as ice and lowers the count to
        // 3.
        player.SendMessage("ReleaseArrow");
        Assert.True(Arrow().GetComponent<ArrowControl>().isIceActive);
        Assert.Equal("3", Level.Text("IceCount"));
        Level.Run(0.4f);
        // Measured after the hit, the enemy moves 0.15 units in one second where its normal pace
        // is 0.5, which is 30 percent, and it is tinted blue while slowed.
        float x = enemy.transform.position.x;
        Level.Run(1);
        Assert.Equal(x - 0.15f, enemy.transform.position.x, 2);
        Assert.Equal(new Color(84 / 255f, 134 / 255f, 245 / 255f), enemy.GetComponent<SpriteRenderer>().color);
        // Three seconds into the slowed window the effect has ended, and the enemy covers the full
        // 0.5 units a second again.
        Level.Run(2);
        x = enemy.transform.position.x;
        Level.Run(1);
        Assert.Equal(x - 0.5f, enemy.transform.position.x, 2);
    }

    [Fact]
    public void FireArrowBurnsEveryTwoSecondsForTenWithFloatingDamage()
    {
        var player = SpecialArrows("0", "4");
        player.SendMessage("EnableFireArrow");
        var enemy = Level.Enemy<BaseEnimy>("dadao", 1.5f);
        enemy.hp = 100;
        Level.Run(3);
        player.SendMessage("ReleaseArrow");
        Assert.Equal("3", Level.Text("FireCount"));
        Level.Run(0.3f);
        // The hit leaves 98 of 100 hp and spawns a floating damage text reading -1.
        Assert.Equal(98, enemy.hp);
        Assert.Equal("-1", Level.Text("hpReduce(Clone)"));
        // After 12 more seconds hp is 94, six points lost in all since the shot.
        Level.Run(12);
        Assert.Equal(94, enemy.hp);
        // From 2 hp, the second fire arrow brings hp to 0 within 0.3 s and the enemy enters its
        // dying state -1.
        enemy.hp = 2;
        player.SendMessage("ReleaseArrow");
        Level.Run(0.3f);
        Assert.Equal(0, enemy.hp);
        Assert.Equal(-1, enemy.State());
    }

    [Fact]
    public void AnEmptyStockShootsNormalAndSwitchesBackWhileTheOtherRefills()
    {
        // Ice is chosen with an empty ice stock, so the shot is a normal arrow. The 3.1 s run then
        // adds one to each stock: ice from 0 to 1 and fire from 9 to 10.
        var player = SpecialArrows("0", "9");
        player.SendMessage("EnableIceArrow");
        Engine.Step(0.02f);
        player.SendMessage("ReleaseArrow");
        Assert.False(Arrow().GetComponent<ArrowControl>().isIceActive);
        Level.Run(3.1f);
        Assert.Equal("1", Level.Text("IceCount"));
        Assert.Equal("10", Level.Text("FireCount"));
    }

    [Fact]
    public void LockedSpecialArrowsAreNotSelectedNorRefilled()
    {
        // No unlocks are stored here, so the ice stock of 5 is neither used nor refilled and fire
        // stays at 0.
        Level.Load();
        var player = Level.Player();
        GameObject.Find("IceCount").GetComponent<Text>().text = "5";
        player.SendMessage("EnableIceArrow");
        Level.Run(3.1f);
        player.SendMessage("ReleaseArrow");
        Assert.False(Arrow().GetComponent<ArrowControl>().isIceActive);
        Assert.Equal("5", Level.Text("IceCount"));
        Assert.Equal("0", Level.Text("FireCount"));
    }

    [Fact]
    public void ArcherIsHurtDiesAndComesBackWithTheGoldenBeam()
    {
        Level.Load();
        var game = Level.Camera();
        // The beam prefab is handed to the camera's GameCtrl; the last assertion finds its clone
        // as beam(Clone) after the revive.
        game.rebornFirePrefab = Engine.Prefab("beam").Box(1, 1, trigger: true, body: true);
        game.rebornFirePrefab.With<RebornFireControl>();
        var player = Level.Player();
        // A shot tagged EnimyAttack placed on the archer hurts him on contact: one step takes the
        // life bar from 1 to 0.9.
        var shot = Level.Make("shot", "EnimyAttack", 0, 0).Box(0.2f, 0.2f, trigger: true);
        Engine.Step(0.02f);
        Assert.Equal(0.9f, player.lifeBar.transform.localScale.x, 3);
        // The shot is removed first so only the 9 damage counts, taking the bar from 0.9 to 0 and
        // the state to -1.
        Object.Destroy(shot);
        player.SendMessage("OnAttack", 9f);
        Assert.Equal(-1, player.State());
        Assert.Equal(0, player.lifeBar.transform.localScale.x);
        // After AfterDie and a step the archer can no longer be found. After 3 s he is back with a
        // full bar and state 0, and the beam is in the scene.
        player.SendMessage("AfterDie");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("Player"));
        Level.Run(3);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(1, player.lifeBar.transform.localScale.x);
        Assert.Equal(0, player.State());
        Assert.NotNull(GameObject.Find("beam(Clone)"));
    }

    [Fact]
    public void GoldenBeamHurtsEnemiesRemovesShotsAndGoesAfter18Seconds()
    {
        Level.Load();
        var beam = Level.Make("beam").Box(1, 1, trigger: true, body: true).With<RebornFireControl>();
        var enemy = Level.Enemy<BaseEnimy>("dadao", 2);
        enemy.hp = 150;
        Level.Make("shot", "EnimyAttack", 4, 0).Box(0.2f, 0.2f, trigger: true);
        // In one second the beam takes 100 of the enemy's 150 hp and removes the EnimyAttack shot
        // at x 4.
        Level.Run(1);
        Assert.Equal(50, enemy.hp);
        Assert.Null(GameObject.Find("shot"));
        // The beam is still there after 1.7 s of run time and gone by 1.9 s.
        Level.Run(0.7f);
        Assert.NotNull(GameObject.Find("beam"));
        Level.Run(0.2f);
        Assert.Null(GameObject.Find("beam"));
    }

    /// <summary>
    /// Builds a level with an archer whose bombPrefab has a body, an Animator and a Bomb. The bomb
    /// unlock is left to each test.
    /// </summary>
    static PlayerControl Bomber()
    {
        Level.Load();
        Level.Camera();
        var player = Level.Player();
        player.bombPrefab = Engine.Prefab("bomb").Box(0.4f, 0.4f, body: true);
        player.bombPrefab.With<Animator>();
        player.bombPrefab.With<Bomb>();
        return player;
    }

    [Fact]
    public void BombIsThrownThenBlastsNearbyLiveEnemiesAndCoolsDown30Seconds()
    {
        var player = Bomber();
        PlayerPrefs.SetInt("isBombEnabled", 1);
        // The enemies sit at x -1.5, at x -0.5 raised to y 1.6, and at x -3. Only hit ends at 0
        // hp, so the blast reaches it but neither the raised nor the distant one.
        var hit = Level.Enemy<BaseEnimy>("hit", -1.5f, 0.5f);
        var high = Level.Enemy<BaseEnimy>("high", -0.5f, 1.6f);
        var far = Level.Enemy<BaseEnimy>("far", -3, 0);
        foreach (var e in new[] { hit, high, far }) e.STAND_SPEED = 0;
        Engine.Step(0.02f);
        // ThrowBomb is sent twice in a row. After one more step a bomb is found at x -0.5 moving
        // with velocity (-280, 600).
        player.SendMessage("ThrowBomb");
        player.SendMessage("ThrowBomb");
        Engine.Step(0.02f);
        var bomb = GameObject.Find("bomb(Clone)");
        Assert.Equal(-0.5f, bomb.transform.position.x, 3);
        Assert.Equal(new Vector2(-280, 600), bomb.GetComponent<Rigidbody2D>().velocity);
        // One second in, the cooldown text reads 29 of 30, the button is greyed to 0.33, and the
        // landed bomb has become a static trigger.
        Level.Run(1);
        Assert.Equal("29", Level.Text("BombTime"));
        Assert.Equal(new Color(0.33f, 0.33f, 0.33f), GameObject.Find("BombBtn").GetComponent<Image>().color);
        Assert.Equal(RigidbodyType2D.Static, bomb.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(bomb.GetComponent<BoxCollider2D>().isTrigger);
        // At 3 s the Animator state turns 1 and the blast sound plays, but hit keeps 10 hp until
        // the following 0.5 s, when the bomb is gone and hp is 0.
        Level.Run(2);
        Assert.Equal(1, bomb.GetComponent<Animator>().GetInteger("state"));
        Assert.Equal("炸弹爆炸", GameObject.Find("Main Camera").Sound());
        Assert.Equal(10, hit.hp);
        Level.Run(0.5f);
        Assert.Null(GameObject.Find("bomb(Clone)"));
        Assert.Equal(0, hit.hp);
        Assert.Equal(10, high.hp);
        Assert.Equal(10, far.hp);
        // 28 more seconds make 31.5 since the throw, past the 30 s cooldown, so the text is
        // emptied and a new bomb can be thrown.
        Level.Run(28);
        Assert.Equal("", Level.Text("BombTime"));
        player.SendMessage("ThrowBomb");
        Engine.Step(0.02f);
        Assert.NotNull(GameObject.Find("bomb(Clone)"));
    }

    [Fact]
    public void BombSparesDyingEnemiesAndNeedsTheUnlock()
    {
        // Without isBombEnabled the throw makes no bomb. Once it is unlocked, the blast 4 s later
        // leaves the dying enemy at x -0.5 at 10 hp.
        var player = Bomber();
        var dying = Level.Enemy<BaseEnimy>("dying", -0.5f);
        dying.GetComponent<Animator>().SetInteger("state", -1);
        Engine.Step(0.02f);
        player.SendMessage("ThrowBomb");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("bomb(Clone)"));
        PlayerPrefs.SetInt("isBombEnabled", 1);
        player.SendMessage("ThrowBomb");
        Level.Run(4);
        Assert.Equal(10, dying.hp);
    }

    [Fact]
    public void UpgradesRaiseTheStoredPowersBy15PercentAndHideThePanel()
    {
        Level.Load();
        var player = Level.Player();
        // The panel is found by its name and is deactivated by each upgrade message, including
        // after it is switched on again.
        var panel = Level.Make("升级属性");
        player.SendMessage("UpgradeAttack");
        Assert.False(panel.activeSelf);
        player.SendMessage("EnhanceFirePowder");
        panel.SetActive(true);
        player.SendMessage("EnhanceBombPowder");
        Assert.False(panel.activeSelf);
        player.SendMessage("UpgradeAttack");
        // PlayerData reads the stored powers. Two attack upgrades give 1 × 1.15 × 1.15 = 1.3225,
        // one fire upgrade gives 1 × 1.15 = 1.15, and one bomb upgrade gives 5 × 1.15 = 5.75, from
        // their defaults of 1, 1 and 5.
        var data = new PlayerData();
        Assert.Equal(1.3225f, data.powder, 4);
        Assert.Equal(1.15f, data.firePowder, 4);
        Assert.Equal(5.75f, data.bombPowder, 4);
    }

    [Fact]
    public void PlayerDataReadsDefaultsAndWhatIsSaved()
    {
        // Right after Level.Load a new PlayerData shows the defaults. Whatever SaveToLocal and
        // SetStartCoins store is what a second PlayerData reads back.
        Level.Load();
        var data = new PlayerData();
        Assert.Equal(("", 0, 0, 0, 20), (data.currentStage, data.isIceArrowEnabled, data.isFireArrowEnabled, data.isBombEnabled, data.startCoinNum));
        Assert.Equal((1f, 1f, 5f), (data.powder, data.firePowder, data.bombPowder));
        data.currentStage = "Scene1_3";
        data.isIceArrowEnabled = data.isFireArrowEnabled = data.isBombEnabled = 1;
        data.powder = 2;
        data.firePowder = 3;
        data.SaveToLocal();
        data.SetStartCoins(35);
        var read = new PlayerData();
        Assert.Equal(("Scene1_3", 1, 1, 1, 35), (read.currentStage, read.isIceArrowEnabled, read.isFireArrowEnabled, read.isBombEnabled, read.startCoinNum));
        Assert.Equal((2f, 3f), (read.powder, read.firePowder));
    }
}
