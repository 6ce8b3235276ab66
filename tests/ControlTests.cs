/*
 * Checks how the archer is moved and made to jump: a touch pad and a joystick fed mouse positions
 * through Level.Mouse, the level bounds, contact with an enemy, jumping and dropping through
 * platforms, and the keyboard-driven Player component. Each test starts with Level.Load, places
 * objects with Level.Make and Box, and advances time with Engine.Step or Level.Run before reading
 * positions, velocities and states.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
    [Fact]
    public void TouchPadWalksTheArcherTheWayItIsPressed()
    {
        Level.Load();
        Level.Camera();
        var player = Level.Player();
        // The pad sits at (0, -4) and is 2 wide. A press at x 0.5, right of its centre, gives
        // horizontal 1, and the archer covers 2.5 units in one second.
        var pad = Level.Make("Pad", x: 0, y: -4).Box(2, 1);
        pad.With<MoveControl>();
        Engine.Step(0.02f);
        Level.Mouse(0.5f, -4);
        pad.SendMessage("OnMouseDown");
        Assert.Equal(1, player.horizontal);
        Level.Run(1);
        Assert.Equal(2.5f, player.transform.position.x, 2);
        // A drag to the pad's exact centre already counts as left, and releasing sets horizontal
        // back to 0.
        Level.Mouse(0, -4);
        pad.SendMessage("OnMouseDrag");
        Assert.Equal(-1, player.horizontal);
        pad.SendMessage("OnMouseUp");
        Assert.Equal(0, player.horizontal);
    }

    [Fact]
    public void ArcherStopsInsideTheBoundsAndAtATouchingEnemy()
    {
        Level.Load();
        // Starting at 7.2 and walking right, the archer stops at 7.6. Walking left into an enemy
        // at 7, even one in dying state -1, sets collideWithEnimy to -1 and holds him at 7.6.
        var player = Level.Player(7.2f);
        player.horizontal = 1;
        Level.Run(1);
        Assert.Equal(7.6f, player.transform.position.x, 1);
        player.horizontal = -1;
        Level.Enemy<BaseEnimy>("dadao", 7).GetComponent<Animator>().SetInteger("state", -1);
        Level.Run(1);
        Assert.Equal(-1, player.collideWithEnimy);
        Assert.Equal(7.6f, player.transform.position.x, 1);
    }

    [Fact]
    public void JoystickWalksTheArcherWithADeadZoneAndIsDown()
    {
        Level.Load();
        Level.Camera();
        var player = Level.Player();
        var stick = Level.Make("Stick", x: -5, y: -3).With<NewMoveContrl>();
        // The stick gets a 200 by 200 rect and two children; the first child, the knob, starts on
        // the stick's centre at x -5.
        stick.gameObject.With<RectTransform>().rect = new Rect(0, 0, 200, 200);
        var knob = Level.Make("Knob", x: -5, y: -3).transform;
        knob.parent = stick.transform;
        Level.Make("Knob2", x: -5, y: -3).transform.parent = stick.transform;
        stick.player = player.gameObject;
        Engine.Step(0.02f);
        // A drag 2 units right moves the knob only 1 unit, to -4, and so does a drag 4 units
        // right, so the knob stays within a unit of the centre. The drag also sets the archer
        // walking right in state 1.
        Level.Mouse(-3, -3);
        stick.OnMouseDrag();
        Assert.Equal(-4, knob.position.x, 3);
        Assert.Equal(1, player.State());
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1, player.horizontal);
        Level.Mouse(-1, -3);
        stick.OnMouseDrag();
        Assert.Equal(-4, knob.position.x, 3);
        // A drag only 0.1 left but 0.5 down stops the archer with state 0 and sets isDown. Ending
        // the drag recentres the knob and clears isDown.
        Level.Mouse(-5.1f, -3.5f);
        stick.OnMouseDrag();
        Assert.Equal(0, player.horizontal);
        Assert.Equal(0, player.State());
        Assert.True(player.isDown);
        stick.OnDragEnd();
        Assert.Equal(-5, knob.position.x, 3);
        Assert.False(player.isDown);
    }

    [Fact]
    public void JoystickPansTheCameraWhileTheArcherIsAway()
    {
        Level.Load();
        var camera = Level.Camera();
        var player = Level.Player();
        var stick = Level.Make("Stick", x: -5, y: -3).With<NewMoveContrl>();
        stick.gameObject.With<RectTransform>();
        Level.Make("Knob").transform.parent = stick.transform;
        Level.Make("Knob2").transform.parent = stick.transform;
        stick.player = player.gameObject;
        Engine.Step(0.02f);
        // With the archer inactive, a drag 1 unit left of the stick pans the camera to x -0.1.
        player.gameObject.SetActive(false);
        Level.Mouse(-6, -3);
        stick.OnMouseDrag();
        Assert.Equal(-0.1f, camera.transform.position.x, 3);
    }

    [Fact]
    public void JumpPushesUpOnlyFromTheGround()
    {
        Level.Load();
        var player = Level.Player();
        Level.Make("Ground", "Ground", 0, -1.2f).Box(20, 1);
        Engine.Step(0.02f);
        // Jump is called twice in the same frame, yet the velocity is 450, the value of one jump,
        // with state 3.
        player.Jump();
        player.Jump();
        Assert.Equal(450, player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(3, player.State());
    }

    [Fact]
    public void JumpWithIsDownAboveTheGroundDropsThroughFor03Seconds()
    {
        Level.Load();
        var player = Level.Player();
        Level.Make("Platform", "Ground", 0, -1.2f).Box(4, 1);
        Level.Make("Ground", "Ground", 0, -3).Box(20, 1);
        Engine.Step(0.02f);
        // With isDown set and a platform under him, Jump makes the archer's box a trigger and adds
        // no upward speed. The box is still a trigger at 0.28 s and solid again by 0.32 s.
        player.isDown = true;
        player.Jump();
        var box = player.GetComponent<BoxCollider2D>();
        Assert.True(box.isTrigger);
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
        Level.Run(0.28f);
        Assert.True(box.isTrigger);
        Level.Run(0.04f);
        Assert.False(box.isTrigger);
    }

    [Fact]
    public void DeadArcherCannotJump()
    {
        Level.Load();
        var player = Level.Player();
        Level.Make("Ground", "Ground", 0, -1.2f).Box(20, 1);
        Engine.Step(0.02f);
        // A 10-point hit kills the archer, and a dead archer's Jump leaves the vertical velocity
        // at 0.
        player.OnAttack(10);
        player.Jump();
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void KeyboardArcherWalksJumpsOncePerLandingAndShootsAtMostEveryShotSpeed()
    {
        Level.Load();
        // Player is a separate keyboard-driven archer, built here by hand with speed 2 and a shot
        // interval of 0.5 s.
        var player = Level.Make("Player", "Player").Box(0.6f, 1.4f, body: true).With<Player>();
        player.speed = 2;
        player.shotSpeed = 0.5f;
        player.arrow = Engine.Prefab("arrow");
        player.arrow.tag = "Arrow";
        Level.Make("Ground", "Ground", 0, -1.2f).Box(20, 1);
        Input.SetKey("d", true);
        // Holding d for 1 s at speed 2 reaches x 2, and holding a for 0.5 s brings him back to 1.
        Level.Run(1);
        Assert.Equal(2, player.transform.position.x, 1);
        Input.SetKey("d", false);
        Input.SetKey("a", true);
        Level.Run(0.5f);
        Assert.Equal(1, player.transform.position.x, 1);
        Input.SetKey("a", false);
        // Holding w for half a second ends with a vertical velocity of 260.
        Input.SetKey("w", true);
        Level.Run(0.5f);
        Assert.Equal(260, player.GetComponent<Rigidbody2D>().velocity.y);
        Input.SetKey("w", false);
        // With space held for 1.1 s and shotSpeed 0.5, shots come at 0, 0.5 and 1.0 s, so three
        // arrows tagged Arrow exist.
        Input.SetKey("space", true);
        Level.Run(1.1f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Arrow").Length);
    }
}
