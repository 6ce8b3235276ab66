using UnityEngine;

public class Die : MonoBehaviour
{
    public GameObject coinPrefab;

    // Start is called before the first frame update
    void Start()
    {
        //尸体消失
        Invoke("DestroyLater", 1);

        // Both fire after 1 second. The coin value is 5 to 7, since the int upper bound is
        // exclusive.
        Invoke("GenCoin", 1);
    }

    void DestroyLater()
    {
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //生成金币
    void GenCoin()
    {
        int coinValue = Random.Range(5, 8);
        CoinMove move = coinPrefab.GetComponent<CoinMove>();
        move.coinsAdd = coinValue;
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
    }
}
