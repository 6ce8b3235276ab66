/*
 * Checks how traps are bought and used: coins flying to the counter, greying of unaffordable
 * buttons, dragging a trap onto a place slot, each trap's strikes and cooldowns, the shovel refund
 * and the ad dislike bridge. Placing leaves a drag already started, so tests continue with Drop or
 * their own drag messages. Trap and Shovel build a fresh level for their kind, and Hp reads every
 * enemy's hp in the order FindObjectsOfType returns them.
 */
using System.Linq;
using ByteDance.Union;
using UnityEngine;
using Xunit;

public class TrapTests
{
    /// <summary>
    /// Buttons whose cost exceeds the coin counter are tinted Grey, and affordable ones stay White.
    /// </summary>
    static readonly Color Grey = new Color(0.33f, 0.33f, 0.33f), White = new Color(1f, 1f, 1f);

    /// <summary>
    /// With 20 coins the 25-cost button turns grey and the 15-cost one stays white. A 3-coin drop
    /// raises the counter to 23, which is still below 25, so the colours stay as they were.
    /// </summary>
    [Fact]
    public void CoinFliesToTheCounterAndGreysTheTrapsItCannotPay()
    {
        Level.Load();
        Level.Camera(20);
        var dear = Level.Make("dear").Box(1, 1).With<DragAction>();
        dear.coinsCost = 25;
        var cheap = Level.Make("cheap").Box(1, 1).With<DragAction>();
        cheap.coinsCost = 15;
        Engine.Step(0.02f);
        Assert.Equal(Grey, dear.GetComponent<SpriteRenderer>().color);
        Assert.Equal(White, cheap.GetComponent<SpriteRenderer>().color);
        var coin = Level.Add<CoinMove>("coin");
        coin.coinsAdd = 3;
        Level.Run(0.5f);
        Assert.Equal(6, coin.transform.position.magnitude, 1);
        Level.Run(0.5f);
        Assert.Null(GameObject.Find("coin"));
        Assert.Equal("23", Level.Text("CoinValue"));
        Assert.Equal("金币掉落", GameObject.Find("Main Camera").Sound());
        Assert.Equal(Grey, dear.GetComponent<SpriteRenderer>().color);
        Assert.Equal(White, cheap.GetComponent<SpriteRenderer>().color);
    }

    /// <summary>
    /// The corpse drops no coin for the first second; by 1.1 s a coin worth 5 to 7 exists and the
    /// corpse is gone.
    /// </summary>
    [Fact]
    public void CorpseDropsFiveToSevenCoinsAfterOneSecond()
    {
        Level.Load();
        Level.Camera();
        var die = Level.Add<Die>("corpse");
        die.coinPrefab = Engine.Prefab("coin");
        die.coinPrefab.With<CoinMove>();
        Level.Run(0.9f);
        Assert.Null(GameObject.Find("coin(Clone)"));
        Level.Run(0.2f);
        Assert.InRange(GameObject.Find("coin(Clone)").GetComponent<CoinMove>().coinsAdd, 5, 7);
        Assert.Null(GameObject.Find("corpse"));
    }

    /// <summary>
    /// Builds the guide object, a trap button at (5, -4.5), and two slots on the same spot, one of
    /// the trap's type and one of the other type, both hidden. Pressing the button with enough
    /// coins shows only the matching slot, spawns a disabled trap clone and sets timeScale to 0.
    /// </summary>
    static (GameCtrl game, DragAction button, PlaceRect slot) Placing(int coins, int type = 0)
    {
        Level.Load();
        Level.Make("手指指引");
        var game = Level.Camera(coins);
        var button = Level.Make("button", x: 5, y: -4.5f).Box(1, 1).With<DragAction>();
        button.placeType = type;
        button.springItem = Engine.Prefab("地刺").Box(1, 0.4f, trigger: true);
        button.springItem.With<HammerControl>();
        button.springItem.With<Animator>();
        var slot = Level.Make("slot", x: 1, y: -2).Box(1, 1).With<PlaceRect>();
        slot.type = type;
        var other = Level.Make("other", x: 1, y: -2).Box(1, 1).With<PlaceRect>();
        other.type = 1 - type;
        // slot is index 0 and other index 1, which the placing test reads back.
        game.placeRanges.AddRange(new[] { slot.gameObject, other.gameObject });
        slot.gameObject.SetActive(false);
        other.gameObject.SetActive(false);
        Engine.Step(0.02f);
        Level.Mouse(5, -4.5f);
        button.SendMessage("OnMouseDown");
        return (game, button, slot);
    }

    /// <summary>
    /// Returns null when the drop left no trap clone in the scene.
    /// </summary>
    static GameObject Drop(DragAction button, float x, float y)
    {
        Level.Mouse(x, y);
        button.SendMessage("OnMouseDrag");
        button.SendMessage("OnMouseUp");
        Engine.Step(0.02f);
        return GameObject.Find("地刺(Clone)");
    }

    /// <summary>
    /// The slot's top is -1.5 and the trap is 0.4 tall, so the top-aligned centre is -1.5 - 0.2 =
    /// -1.7. A cost of 20 leaves 25 - 20 = 5 coins, which greys the button, and the trap records
    /// the 20 it cost.
    /// </summary>
    [Fact]
    public void DraggedTrapIsPlacedTopAlignedOnAFreeSlotForItsCost()
    {
        var (game, button, slot) = Placing(25);
        Assert.True(slot.gameObject.activeSelf);
        Assert.False(game.placeRanges[1].activeSelf);
        var trap = GameObject.Find("地刺(Clone)").GetComponent<HammerControl>();
        Assert.False(trap.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(trap.gameObject, Drop(button, 1, -2.8f));
        Assert.Null(GameObject.Find("手指指引"));
        Assert.Equal(new Vector3(1, -1.7f, 0), trap.transform.position);
        Assert.True(trap.enabled);
        Assert.True(slot.isOccupied);
        Assert.Equal(trap.gameObject, slot.trap);
        Assert.Equal(slot.gameObject, trap.placeRect);
        Assert.Equal(20, trap.coins);
        Assert.Equal("5", Level.Text("CoinValue"));
        Assert.Equal(Grey, button.GetComponent<SpriteRenderer>().color);
        Assert.Equal("陷阱放置", GameObject.Find("Main Camera").Sound());
        Assert.Equal(1, Time.timeScale);
        Assert.False(slot.gameObject.activeSelf);
    }

    /// <summary>
    /// The enemy stands at (1, -1.5) over the slot with STAND_SPEED 0, so it stays under the trap;
    /// the strike is only checked after release.
    /// </summary>
    [Fact]
    public void TrapDraggedOverFramesOntoAnEnemyStrikesItAfterRelease()
    {
        var (_, button, _) = Placing(30);
        Level.Enemy<BaseEnimy>("dadao", 1, -1.5f).STAND_SPEED = 0;
        Engine.Step(0.02f);
        Level.Mouse(1, -2.8f);
        button.SendMessage("OnMouseDrag");
        Engine.Step(0.02f);
        button.SendMessage("OnMouseUp");
        Level.Run(0.1f);
        Assert.True(GameObject.Find("地刺(Clone)").GetComponent<Animator>().GetBool("attack"));
        Assert.Equal("地刺", GameObject.Find("Main Camera").Sound());
    }

    /// <summary>
    /// Type 1 sits on the slot's bottom edge: -2.5 + 0.2 = -2.3.
    /// </summary>
    [Fact]
    public void TypeOneTrapIsBottomAligned()
    {
        var (_, button, _) = Placing(20, 1);
        Assert.Equal(-2.3f, Drop(button, 1, -2.8f).transform.position.y, 3);
    }

    /// <summary>
    /// Three refusals: 19 coins is below the cost of 20, so no drag starts and timeScale stays 1; x
    /// 3 misses the slot; and an occupied slot keeps the counter at 20.
    /// </summary>
    [Fact]
    public void NothingIsPlacedWhenTooPoorElsewhereOrOnAnOccupiedSlot()
    {
        var (_, button, slot) = Placing(19);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Drop(button, 1, -2.8f));
        Assert.False(slot.isOccupied);
        (_, button, slot) = Placing(20);
        Assert.Null(Drop(button, 3, -2.8f));
        Assert.Equal(1, Time.timeScale);
        (_, button, slot) = Placing(20);
        slot.isOccupied = true;
        Assert.Null(Drop(button, 1, -2.8f));
        Assert.Equal("20", Level.Text("CoinValue"));
    }

    /// <summary>
    /// The component is added to the clone and not to the prefab; the prefab name is what differs
    /// between the spike, dart and flame tests. Enemies stand at y 0, inside the trap's 1-unit-high
    /// box.
    /// </summary>
    static HammerControl Trap(string name, float width, params float[] enemies)
    {
        Level.Load();
        Level.Camera();
        var prefab = Engine.Prefab(name).Box(width, 1, trigger: true);
        prefab.With<Animator>();
        var trap = Object.Instantiate(prefab).With<HammerControl>();
        foreach (var x in enemies) Level.Enemy<BaseEnimy>("dadao", x).STAND_SPEED = 0;
        return trap;
    }

    static float[] Hp() => Object.FindObjectsOfType<BaseEnimy>().Select(e => e.hp).ToArray();

    /// <summary>
    /// A 3-wide box spans x -1.5 to 1.5, so all three enemies are inside. One Attack takes 2 hp
    /// from two of them and leaves the third at 10, and an enemy entering within the cooldown
    /// starts no strike.
    /// </summary>
    [Fact]
    public void SpikesStrikeOnEntryWith5SecondCooldownAndHitTheFirstTwo()
    {
        var spikes = Trap("地刺", 3, -1, 0, 1);
        var animator = spikes.GetComponent<Animator>();
        Engine.Step(0.02f);
        Assert.True(animator.GetBool("attack"));
        Assert.Equal("地刺", GameObject.Find("Main Camera").Sound());
        spikes.SendMessage("Attack");
        Assert.Equal(new[] { 8f, 8f, 10f }, Hp());
        Level.Run(1.1f);
        Assert.False(animator.GetBool("attack"));
        Level.Enemy<BaseEnimy>("dadao", 0.5f);
        Level.Run(0.1f);
        Assert.False(animator.GetBool("attack"));
    }

    /// <summary>
    /// An enemy with this clone name entering the box starts no strike.
    /// </summary>
    [Fact]
    public void SpikesIgnoreGhosts()
    {
        var spikes = Trap("地刺", 3);
        Level.Enemy<BaseEnimy>("幽灵怪(Clone)", 0);
        Level.Run(0.1f);
        Assert.False(spikes.GetComponent<Animator>().GetBool("attack"));
    }

    /// <summary>
    /// The first dart takes powder 3 from 10, leaving 7, and is gone within 0.5 s. No second hit
    /// lands by 3.9 s; one lands by 4.9 s, leaving 4.
    /// </summary>
    [Fact]
    public void DartLauncherFiresAtOnceThenEvery4SecondsAndTheDartHitsTheFirstEnemy()
    {
        var launcher = Trap("飞镖", 6, 2);
        launcher.powder = 3;
        launcher.bulletPrefab = Engine.Prefab("dart").Box(0.2f, 0.2f, trigger: true);
        launcher.bulletPrefab.With<FeiBiaoShoot>();
        Level.Run(0.5f);
        Assert.Equal(new[] { 7f }, Hp());
        Assert.Null(GameObject.Find("dart(Clone)"));
        Assert.Equal("魔力飞镖", GameObject.Find("Main Camera").Sound());
        Level.Run(3.4f);
        Assert.Equal(new[] { 7f }, Hp());
        Level.Run(1);
        Assert.Equal(new[] { 4f }, Hp());
    }

    /// <summary>
    /// Every enemy in the box loses 2 hp. The flame is off by 1.4 s and on again by 3.1 s, in line
    /// with the 3-second repeat.
    /// </summary>
    [Fact]
    public void FlamethrowerFlamesAtOnceThenEvery3SecondsAndHitsAllInside()
    {
        var flames = Trap("喷火器", 3, -1, 0, 1);
        var animator = flames.GetComponent<Animator>();
        Level.Run(0.1f);
        Assert.True(animator.GetBool("attack"));
        Assert.Equal("喷火器", GameObject.Find("Main Camera").Sound());
        flames.SendMessage("Attack");
        Assert.Equal(new[] { 8f, 8f, 8f }, Hp());
        Level.Run(1.3f);
        Assert.False(animator.GetBool("attack"));
        Level.Run(1.7f);
        Assert.True(animator.GetBool("attack"));
    }

    /// <summary>
    /// The shovel sits at (5, -4.5) with z 90; its spawned chan carries a coin prefab used for the
    /// refund.
    /// </summary>
    static ChanDragAction Shovel()
    {
        Level.Load();
        Level.Camera();
        var shovel = Level.Make("shovel", "Shovel").Box(1, 1).With<ChanDragAction>();
        shovel.transform.position = new Vector3(5, -4.5f, 90);
        shovel.chanPrefab = Engine.Prefab("chan");
        shovel.chanPrefab.With<Animator>();
        var chan = shovel.chanPrefab.With<ChanZiControl>();
        chan.coinPrefab = Engine.Prefab("coin");
        chan.coinPrefab.With<CoinMove>();
        Engine.Step(0.02f);
        return shovel;
    }

    /// <summary>
    /// Hovering tints the trap blue-violet. Releasing spawns the chan playing "Chan", and its Chan
    /// message removes the trap and itself, frees the slot and drops 12 coins, half of 25 with the
    /// fraction dropped.
    /// </summary>
    [Fact]
    public void ShovelRemovesTheTrapUnderItFreesItsSlotAndRefundsHalf()
    {
        var shovel = Shovel();
        var slot = Level.Add<PlaceRect>("slot", x: 1, y: -2);
        var trap = Level.Make("trap", "Trap", 1, -1.7f).Box(1, 0.4f, trigger: true).With<HammerControl>();
        trap.placeRect = slot.gameObject;
        trap.coins = 25;
        slot.trap = trap.gameObject;
        slot.isOccupied = true;
        Level.Mouse(5, -4.5f);
        shovel.SendMessage("OnMouseDown");
        Level.Mouse(1.1f, -2.6f);
        shovel.SendMessage("OnMouseDrag");
        Assert.Equal(new Color(0.26f, 0.37f, 1), trap.GetComponent<SpriteRenderer>().color);
        shovel.SendMessage("OnMouseUp");
        var chan = GameObject.Find("chan(Clone)");
        Assert.Equal("Chan", chan.GetComponent<Animator>().playedState);
        chan.SendMessage("Chan");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("trap"));
        Assert.Null(GameObject.Find("chan(Clone)"));
        Assert.False(slot.isOccupied);
        Assert.Equal(12, GameObject.Find("coin(Clone)").GetComponent<CoinMove>().coinsAdd);
    }

    /// <summary>
    /// With no trap under the mouse, the tint stays white, and Chan removes only the chan, with no
    /// coin.
    /// </summary>
    [Fact]
    public void ShovelOverNothingOnlyGoesItself()
    {
        var shovel = Shovel();
        var trap = Level.Make("trap", "Trap", -3, -1.7f).Box(1, 0.4f, trigger: true).With<HammerControl>();
        Level.Mouse(5, -4.5f);
        shovel.SendMessage("OnMouseDown");
        Level.Mouse(1.1f, -2.6f);
        shovel.SendMessage("OnMouseDrag");
        shovel.SendMessage("OnMouseUp");
        Assert.Equal(White, trap.GetComponent<SpriteRenderer>().color);
        GameObject.Find("chan(Clone)").SendMessage("Chan");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("chan(Clone)"));
        Assert.NotNull(GameObject.Find("trap"));
        Assert.Null(GameObject.Find("coin(Clone)"));
    }

    /// <summary>
    /// Records the picked option as "position:value" for the assert.
    /// </summary>
    class Listener : IDislikeInteractionListener
    {
        public string picked;
        public void OnSelected(int position, string value) { picked = position + ":" + value; }
    }

    /// <summary>
    /// Both calls reach the Java object in order, and the callback is passed as a proxy whose
    /// onSelected invoke is routed to the listener with its position and value.
    /// </summary>
    [Fact]
    public void AdDislikeReachesTheJavaObjectAndThePickedOptionTheListener()
    {
        var java = new AndroidJavaObject("ad");
        var ad = new AdDislike(java);
        var listener = new Listener();
        ad.ShowDislikeDialog();
        ad.SetDislikeInteractionCallback(listener);
        Assert.Equal(new[] { "showDislikeDialog", "setDislikeInteractionCallback" }, java.calls.Select(c => c.method));
        ((AndroidJavaProxy)java.calls[1].args[0]).Invoke("onSelected", new object[] { 2, "不感兴趣" });
        Assert.Equal("2:不感兴趣", listener.picked);
    }
}
