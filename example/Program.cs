// Plays the engine's part for level Scene1_1: builds the level as its scene would, steps the
// frames and sends what the engine's animations and input would send. No game rule lives here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.LoadScene("Scene1_1");
// With the Camera's orthographicSize of 5, these sizes make ViewportToWorldPoint span 2 × 5 = 10
// units high and 10 × 1600 / 1000 = 16 units wide, the same view the Mouse mapping below assumes.
Screen.width = 1600;
Screen.height = 1000;

// With w above 0, the renderer and the box get the same size, so the drawn bounds and the contact
// area agree; with w at 0 the object gets neither. Contacts are only tested for pairs where at
// least one side has a Rigidbody2D, so body decides whether two triggers can ever touch.
GameObject Make(GameObject go, string tag, float x, float y, float w = 0, float h = 0, bool trigger = false, bool body = false)
{
    go.tag = tag;
    go.transform.position = new Vector3(x, y);
    if (w > 0)
    {
        go.AddComponent<SpriteRenderer>().size = new Vector2(w, h);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
    }
    if (body) go.AddComponent<Rigidbody2D>();
    return go;
}
GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0) => Make(new GameObject(name), tag, x, y);
Text Label(string name, string text) { var t = Obj(name).AddComponent<Text>(); t.text = text; return t; }

// Prefabs
var coin = Engine.Prefab("金币");
coin.AddComponent<CoinMove>();
// Engine.Prefab objects are kept out of the scene, so these scripts get no Start or Update until
// Instantiate copies them in.
var arrow = Make(Engine.Prefab("arrow"), "Arrow", 0, 0, 0.5f, 0.1f, trigger: true);
arrow.AddComponent<ArrowControl>();
var bullet = Make(Engine.Prefab("fashiBullet"), "EnimyAttack", 0, 0, 0.2f, 0.2f, trigger: true);
bullet.AddComponent<EnimyBullet>();
GameObject Enemy(string name, bool ranged)
{
    var go = Make(Engine.Prefab(name), "Enimy", 0, 0, 0.6f, 1.4f, body: true);
    go.AddComponent<Animator>();
    go.AddComponent<AudioSource>();
    var enemy = ranged ? go.AddComponent<EnimyControl>() : go.AddComponent<BaseEnimy>();
    enemy.coinPrefab = coin;
    if (ranged) ((EnimyControl)enemy).bullet = bullet;
    return go;
}
var trap = Make(Engine.Prefab("地刺"), "Trap", 0, 0, 1, 0.4f, trigger: true);
trap.AddComponent<Animator>();
trap.AddComponent<HammerControl>();
var beam = Make(Engine.Prefab("金光"), "Untagged", 0, 0, 1, 1, trigger: true, body: true);
beam.AddComponent<RebornFireControl>();

// The scene
var camera = Obj("Main Camera", "MainCamera", 0, 0);
camera.transform.position = new Vector3(0, 0, -10);
camera.AddComponent<Camera>();
camera.AddComponent<AudioSource>();
// GameCtrl's Start parses the CoinValue label and colours each DragAction's SpriteRenderer, so the
// label and the button must both exist before the first Step, as they do here.
var game = camera.AddComponent<GameCtrl>();
Obj("Canvas");
var coins = Label("CoinValue", "20");
coins.tag = "CoinValue";
Obj("CoinIcon", "CoinIcon", 7.5f, 4.5f);
var lives = Label("homeLife", "5");
lives.gameObject.AddComponent<Animation>();
Label("FireCount", "0");
Label("IceCount", "0");
Label("BombTime", "");
Obj("BombBtn").AddComponent<Image>();
Make(new GameObject("Ground"), "Ground", 0, -3, 20, 1);
Obj("LeftTop", "LeftTop", -8, 4);
Obj("RightBottom", "RightBottom", 8, -3);
var player = Make(new GameObject("Player"), "Player", -2, -1.8f, 0.6f, 1.4f, body: true);
player.AddComponent<Animator>();
player.AddComponent<AudioSource>();
var archer = player.AddComponent<PlayerControl>();
archer.arrowPrefab = arrow;
archer.lifeBar = Obj("LifeBar");
var home = Make(new GameObject("Home"), "PlayerHome", -7, -1.8f, 1, 2, trigger: true).AddComponent<Home>();
home.loseGameWin = Obj("LoseWin");
home.loseGameWin.SetActive(false);
var spawner = Obj("Spawner", "Untagged", 7, -1.8f).AddComponent<GenerateEnimies>();
spawner.dadaoEnimyPrefab = Enemy("dadao", false);
spawner.fashiEnimyPrefab = Enemy("fashi", true);
var slot = Make(new GameObject("Slot"), "Untagged", 1, -2, 1, 1).AddComponent<PlaceRect>();
// PlaceRect gets no Start or Update while the slot is inactive, because the frame loop skips
// inactive objects.
slot.gameObject.SetActive(false);
game.placeRanges = new List<GameObject> { slot.gameObject };
game.winGameWin = Obj("WinWin");
game.winGameWin.SetActive(false);
game.score = Label("Score", "0").gameObject;
game.rebornFirePrefab = beam;
var button = Make(new GameObject("地刺按钮"), "Untagged", 5, -4.5f, 1, 1);
button.AddComponent<DragAction>().springItem = trap;

// World point to screen point: the camera shows 16 × 10 units on 1600 × 1000 pixels.
void Mouse(float x, float y) { Input.mousePosition = new Vector3(x * 100 + 800, y * 100 + 500); }

// At 0.02 s each, 2000 frames make 40 s of game time. Once timeScale is 0, Time.time stops, so the
// printed time can be lower.
for (int frame = 1; frame <= 40 * 50; frame++)
{
    Engine.Step(0.02f);
    if (frame == 5 * 50)
    {
        // Mouse(5, -4.5) gives pixel (1300, 50), over the button, and Mouse(1, -2.8) gives pixel
        // (900, 220).
        Mouse(5, -4.5f);
        button.SendMessage("OnMouseDown");
        Mouse(1, -2.8f);
        button.SendMessage("OnMouseDrag");
        // All three messages arrive within one frame, with no Step between them.
        button.SendMessage("OnMouseUp");
    }
    if (frame % 25 != 0) continue;
    // The animation clips' events, twice a second.
    if (player.activeInHierarchy && player.GetComponent<Animator>().GetInteger("state") == 2) player.SendMessage("ReleaseArrow");
    foreach (var enemy in GameObject.FindGameObjectsWithTag("Enimy"))
    {
        int state = enemy.GetComponent<Animator>().GetInteger("state");
        // The same Animator state 1 means a shot for a ranged enemy and a swing for a melee one.
        // The two are told apart by whether an EnimyControl is attached.
        if (state == 1) enemy.SendMessage(enemy.GetComponent<EnimyControl>() != null ? "Fire" : "Attack");
        if (state == -1) enemy.SendMessage("DeadAfter");
    }
    foreach (var placed in GameObject.FindGameObjectsWithTag("Trap"))
    {
        // A placed trap strikes every half second for as long as its attack flag stays true.
        if (placed.GetComponent<Animator>().GetBool("attack")) placed.SendMessage("Attack");
    }
}
Console.WriteLine($"After {Time.time:F0} s: coins {coins.text}, home lives {lives.text}, score {game.score.GetComponent<Text>().text}");
