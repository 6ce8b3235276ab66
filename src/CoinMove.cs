/*
 * Flies a coin toward the CoinIcon-tagged object at 12 units per second. Once it is within 0.2 on
 * both x and y, it adds coinsAdd to the CoinValue text, plays a sound through GameCtrl and calls
 * OnCoinsChange.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CoinMove : MonoBehaviour
{
    //移动速度
    private float speed = 12;

    //获取的金币数量
    public int coinsAdd = 5;

    //目标位置
    private Vector3 targetPos;
    //偏移量
    private Vector3 offsertPos;
    // Start is called before the first frame update
    void Start()
    {
        GameObject coinIcon = GameObject.FindGameObjectWithTag("CoinIcon");
        targetPos = coinIcon.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
        // The target is captured in Start, so the coin heads for where the icon was when the coin
        // spawned.
        offsertPos = targetPos - transform.position;
        if (Mathf.Abs(offsertPos.x) <= 0.2f && Mathf.Abs(offsertPos.y) <= 0.2f)
        {
            Debug.Log("====!!!!!!!!!!!=======coin destory");
            Destroy(this.gameObject);
            Text coinValue = GameObject.FindGameObjectWithTag("CoinValue").GetComponent<Text>();
            // The counter lives only in the UI text; Int32.Parse throws if that text is not a
            // plain integer.
            int current = Int32.Parse(coinValue.text) + coinsAdd;
            //+更新数值
            coinValue.text = current.ToString();

            GameCtrl ctrl = GameObject.Find("Main Camera").GetComponent<GameCtrl>();
            ctrl.PlayAudioByName("金币掉落");

            //通知控制器刷新控制
            GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
            GameCtrl gameCtrl = mainCamera.GetComponent<GameCtrl>();
            gameCtrl.OnCoinsChange();
        }
        else
        {
            offsertPos.Normalize();
            transform.Translate(offsertPos*speed*Time.deltaTime);
        }
    }
}
