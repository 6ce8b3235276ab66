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
    public static void Load(string scene = "Scene1_1")
    {
        SceneManager.LoadScene(scene);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    public static void Run(float seconds, float frame = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame) Engine.Step(frame);
    }

    public static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static T Add<T>(string name, string tag = "Untagged", float x = 0, float y = 0) where T : Component, new() =>
        Make(name, tag, x, y).AddComponent<T>();

    public static GameCtrl Camera(int coins = 20)
    {
        var ctrl = Add<GameCtrl>("Main Camera", "MainCamera", 0, 0);
        ctrl.transform.position = new Vector3(0, 0, -10);
        ctrl.gameObject.AddComponent<Camera>();
        ctrl.gameObject.AddComponent<AudioSource>();
        ctrl.placeRanges = new List<GameObject>();
        ctrl.score = Add<Text>("Score").gameObject;
        ctrl.winGameWin = new GameObject("Win");
        ctrl.winGameWin.SetActive(false);
        Add<Text>("CoinValue", "CoinValue").text = coins.ToString();
        Make("CoinIcon", "CoinIcon", 8, 4);
        return ctrl;
    }
}
