/*
 * Checks the screens around play: the loading bar, the start-scene jump, the typewriter tip, the
 * hint finger, the ready panel and the pop-in scale. Each test loads a scene, adds only the
 * component under test, then steps frames and asserts on scale, the active scene's name or whether
 * a named object still exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// The bar grows by 0.01 of scale per 0.02 s frame: 0.11 after one frame, plus 85 frames over
    /// 1.7 s gives 0.96, and 10 more frames reach 1 and open MainScene. The monster rides 0.2 units
    /// past the bar's right end.
    /// </summary>
    [Fact]
    public void LoadingBarGrowsInHundredthsThenOpensMainScene()
    {
        Level.Load("Loading");
        var bar = Level.Add<SpriteRenderer>("Bar", x: -2);
        var monster = Level.Make("Monster");
        bar.gameObject.With<Progress>().monsterObj = monster;
        bar.SendMessage("SetLoadingPercentage", 50);
        Assert.Equal(0.5f, bar.transform.localScale.x, 3);
        Engine.Step(0.02f);
        Assert.Equal(0.11f, bar.transform.localScale.x, 3);
        Assert.Equal(-2 + 0.11f + 0.2f, monster.transform.position.x, 3);
        Level.Run(1.7f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal(0.96f, bar.transform.localScale.x, 3);
        Level.Run(0.2f);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The first frame without input keeps Start open, which shows the jump is driven by the held
    /// key and not by time.
    /// </summary>
    [Fact]
    public void HoldingAJumpsToMainGame()
    {
        Level.Load("Start");
        Level.Add<JumpScene>("Jump");
        Engine.Step(0.02f);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Input.SetKey("a", true);
        Engine.Step(0.02f);
        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// 1.05 s is 53 frames and shows 5 characters; after ShowText, counting starts again, so 0.45 s
    /// shows 2. The object stays, since isOver is off by default.
    /// </summary>
    [Fact]
    public void TypewriterShowsFiveCharactersASecondAndRestartsOnShowText()
    {
        Level.Load();
        var text = Level.Add<Text>("Tip");
        text.text = "0123456789";
        var typer = text.gameObject.With<ReadTxt>();
        Level.Run(1.05f);
        Assert.Equal("01234", text.text);
        typer.ShowText("abcdefgh");
        Level.Run(0.45f);
        Assert.Equal("ab", text.text);
        Level.Run(3);
        Assert.Equal("abcdefgh", text.text);
        Assert.NotNull(GameObject.Find("Tip"));
    }

    /// <summary>
    /// Three characters at five a second take 0.6 s, so the tip is still there after 0.5 s and gone
    /// after 1 s.
    /// </summary>
    [Fact]
    public void TypewriterWithIsOverGoesWhenDone()
    {
        Level.Load();
        var text = Level.Add<Text>("Tip");
        text.text = "abc";
        text.gameObject.With<ReadTxt>().isOver = true;
        Level.Run(0.5f);
        Assert.NotNull(GameObject.Find("Tip"));
        Level.Run(0.5f);
        Assert.Null(GameObject.Find("Tip"));
    }

    /// <summary>
    /// Four calls leave the finger in place; the fifth removes it within one frame.
    /// </summary>
    [Fact]
    public void FingerGoesOnTheFifthRun()
    {
        Level.Load();
        var finger = Level.Add<HideFinger>("Finger");
        for (int i = 0; i < 4; i++) finger.runTimeAdd();
        Level.Run(0.1f);
        Assert.NotNull(GameObject.Find("Finger"));
        finger.runTimeAdd();
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("Finger"));
    }

    [Fact]
    public void ReadyPanelGoesOnHide()
    {
        Level.Load();
        Level.Add<ReadyControl>("Ready").SendMessage("hide");
        Engine.Step(0.02f);
        Assert.Null(GameObject.Find("Ready"));
    }

    /// <summary>
    /// Scale follows Time.timeSinceLevelLoad; the 1.03 bound allows one frame of overshoot past 1.
    /// An object added at 2.6 s starts at full size, because the time since load is already past 1.
    /// </summary>
    [Fact]
    public void PopInFollowsTimeSinceLevelLoadUpToOne()
    {
        Level.Load();
        var pop = Level.Add<EnlargeShow>("Pop");
        Level.Run(0.5f);
        Assert.Equal(Time.timeSinceLevelLoad, pop.transform.localScale.x, 3);
        Level.Run(2);
        Assert.InRange(pop.transform.localScale.x, 1, 1.03f);
        var late = Level.Add<EnlargeShow>("Late");
        Level.Run(0.1f);
        Assert.Equal(1, late.transform.localScale.x);
    }
}
