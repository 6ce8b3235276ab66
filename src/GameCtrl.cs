using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's controller, on Main Camera: plays the named sounds, greys the trap buttons the
/// coins can't pay for, counts the score, wins the level, brings the dead archer back and pans the
/// camera while he is away.
/// </summary>
public class GameCtrl : MonoBehaviour
{
    //陷阱摆放区域
    public List<GameObject> placeRanges;
    //胜利窗口
    public GameObject winGameWin;
    //分数
    public GameObject score;
    //复活时的金光
    public GameObject rebornFirePrefab;
    //复活等待时间
    public float rebornTime = 3;
    //镜头移动速度
    public float cameraMoveSpeed = 5;

    private AudioSource audioSource;
    private GameObject player;
    private int scoreNum;
    private bool enimyDied;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        OnCoinsChange();
    }

    // Update is called once per frame
    void Update()
    {
        // An enemy that reports is removed only at the end of its frame, so the win is checked
        // from the next frame on. A lost game has stopped time and is never won.
        if (enimyDied && Time.timeScale > 0 && IsLevelClear())
        {
            enimyDied = false;
            winGameWin.SetActive(true);
            Time.timeScale = 0;
        }
    }

    //所有线路出完怪并且场上没有怪物
    private bool IsLevelClear()
    {
        foreach (GenerateEnimies generate in FindObjectsOfType<GenerateEnimies>())
        {
            if (!generate.IsAllGenerated())
            {
                return false;
            }
        }
        return GameObject.FindGameObjectsWithTag("Enimy").Length == 0;
    }

    public void PlayAudioByName(string name)
    {
        audioSource.clip = Resources.Load<AudioClip>(name);
        audioSource.Play();
    }

    //金币变化后刷新陷阱按钮
    public void OnCoinsChange()
    {
        int coins = Int32.Parse(GameObject.FindGameObjectWithTag("CoinValue").GetComponent<Text>().text);
        foreach (DragAction drag in FindObjectsOfType<DragAction>())
        {
            // Buttons the coins can't pay for turn grey, the others white.
            drag.GetComponent<SpriteRenderer>().color = drag.coinsCost > coins ? new Color(0.33f, 0.33f, 0.33f) : new Color(1f, 1f, 1f);
        }
    }

    //敌人死亡或进洞
    public void OnEnimyDie()
    {
        scoreNum++;
        score.GetComponent<Text>().text = scoreNum.ToString();
        enimyDied = true;
    }

    //人物死亡，稍后复活
    public void OnPlayerDie()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        player.SetActive(false);
        Invoke("RebornPlayer", rebornTime);
    }

    private void RebornPlayer()
    {
        player.SetActive(true);
        PlayerControl control = player.GetComponent<PlayerControl>();
        control.Reborn();
        control.RestoreToIdel();
        // The golden beam sets off from where the archer stands.
        Instantiate(rebornFirePrefab, player.transform.position, Quaternion.identity);
    }

    //人物不在时摇杆移动镜头
    public void Move(int horizontal)
    {
        transform.Translate(Vector3.right * horizontal * cameraMoveSpeed * Time.deltaTime);
    }
}
