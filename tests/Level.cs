/*
 * Builds the objects the game's scripts look up by name or tag, laid out as the level's scene has
 * them, so that each test can start from a known world. Load clears the engine's shared state and
 * must come first in every test. Camera and Player then add the main camera, coin counter, level
 * bounds and archer UI, and Enemy adds foes with their drop prefabs. Run, Mouse and the small
 * extensions let tests step fixed frames, point the mouse in world units and chain component
 * set-up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Makes the objects most jobs look up, as the level's scene has them.</summary>
static class Level
{
    /// <summary>
    /// Resets everything an earlier test could leave behind, since the state is static and shared:
    /// the scene, saved prefs, time scale, held keys and screen size.
    /// </summary>
    public static void Load(string scene = "Scene1_1")
    {
        SceneManager.LoadScene(scene);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        // Only these four keys are released, so a test that holds any other key must release it
        // itself.
        foreach (var key in new[] { "a", "d", "w", "space" }) Input.SetKey(key, false);
        // The camera at z -10 shows 16 × 10 units on 1600 × 1000 pixels.
        Screen.width = 1600;
        Screen.height = 1000;
    }

    public static void Run(float seconds, float frame = 0.02f)
    {
        // The 1e-4 margin absorbs float drift, so Run(0.1f) steps exactly 5 frames (t = 0, 0.02,
        // 0.04, 0.06, 0.08) and not a sixth when t adds up to just under 0.1.
        for (float t = 0; t < seconds - 1e-4f; t += frame) Engine.Step(frame);
    }

    /// <summary>
    /// Maps world units to pixels at 100 per unit with (0, 0) at the screen centre, so Mouse(5,
    /// -4.5f) gives pixel (1300, 50).
    /// </summary>
    public static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x * 100 + 800, y * 100 + 500); }

    /// <summary>
    /// The position is set with z 0, so it lies in the 2D plane the colliders use.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static T Add<T>(string name, string tag = "Untagged", float x = 0, float y = 0) where T : Component, new() =>
        Make(name, tag, x, y).AddComponent<T>();

    public static T With<T>(this GameObject go) where T : Component, new() => go.AddComponent<T>();

    /// <summary>
    /// The sprite gets the collider's size, so any colour checks and hits cover the same area; body
    /// adds a Rigidbody2D for moving actors.
    /// </summary>
    public static GameObject Box(this GameObject go, float w, float h, bool trigger = false, bool body = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        go.AddComponent<SpriteRenderer>().size = new Vector2(w, h);
        if (body) go.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>
    /// Throws if no object has that name, since Find then returns null.
    /// </summary>
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Gives null when the source has no clip, so asserting a clip name fails when no sound was
    /// set.
    /// </summary>
    public static string Sound(this GameObject go) => go.GetComponent<AudioSource>().clip?.name;

    /// <summary>
    /// coins is written into the CoinValue text, which the game's coin logic reads and rewrites.
    /// </summary>
    public static GameCtrl Camera(int coins = 20)
    {
        var ctrl = Add<GameCtrl>("Main Camera", "MainCamera", 0, 0);
        // z -10 is the camera position that the view size in Load assumes.
        ctrl.transform.position = new Vector3(0, 0, -10);
        ctrl.gameObject.With<Camera>();
        ctrl.gameObject.With<AudioSource>();
        // Starts empty; tests add the place slots they want the controller to show and hide.
        ctrl.placeRanges = new List<GameObject>();
        ctrl.score = Add<Text>("Score").gameObject;
        ctrl.winGameWin = Make("Win");
        // Kept inactive, as the win window is hidden until the level is won.
        ctrl.winGameWin.SetActive(false);
        Add<Text>("CoinValue", "CoinValue").text = coins.ToString();
        Make("CoinIcon", "CoinIcon", 8, 4);
        Make("Canvas");
        return ctrl;
    }

    /// <summary>The archer standing at (x, y), with the level's bounds, home and archer UI.</summary>
    public static PlayerControl Player(float x = 0, float y = 0)
    {
        // The bounds span x -8 to 8 and y -3 to 4, and home sits at x -7 on the archer's own
        // height.
        Make("LeftTop", "LeftTop", -8, 4);
        Make("RightBottom", "RightBottom", 8, -3);
        Make("Home", "PlayerHome", -7, y);
        Add<Text>("BombTime");
        Add<Image>("BombBtn");
        Add<Text>("FireCount").text = "0";
        Add<Text>("IceCount").text = "0";
        // A body with a 0.6 × 1.4 box, the same size that Enemy gives foes.
        var go = Make("Player", "Player", x, y).Box(0.6f, 1.4f, body: true);
        go.With<Animator>();
        go.With<AudioSource>();
        var player = go.With<PlayerControl>();
        player.lifeBar = Make("LifeBar");
        // Trigger box with the Arrow tag, so arrows pass through colliders and report hits by
        // trigger.
        player.arrowPrefab = Engine.Prefab("arrow").Box(0.5f, 0.1f, trigger: true);
        player.arrowPrefab.tag = "Arrow";
        player.arrowPrefab.With<ArrowControl>();
        return player;
    }

    /// <summary>
    /// Every enemy has the Enimy tag and the same body box; its coin and hpReduce prefabs are made
    /// fresh for each call.
    /// </summary>
    public static T Enemy<T>(string name, float x, float y = 0) where T : BaseEnimy, new()
    {
        var go = Make(name, "Enimy", x, y).Box(0.6f, 1.4f, body: true);
        go.With<Animator>();
        go.With<AudioSource>();
        var enemy = go.With<T>();
        enemy.coinPrefab = Engine.Prefab("coin");
        enemy.coinPrefab.With<CoinMove>();
        enemy.hpReduce = Engine.Prefab("hpReduce");
        enemy.hpReduce.With<Text>();
        return enemy;
    }

    /// <summary>
    /// Reads the Animator's integer "state" parameter, which tests compare against expected
    /// animation states.
    /// </summary>
    public static int State(this Component c) => c.GetComponent<Animator>().GetInteger("state");
}
