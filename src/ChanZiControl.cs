/*
 * Finishes a shovel action by removing the shovel and freeing the PlaceRect slot of the trap
 * chosen by the Shovel-tagged ChanDragAction. It then refunds half of that trap's cost as a flying
 * coin and destroys the trap. With no chosen trap, only the shovel goes.
 */
using UnityEngine;

public class ChanZiControl : MonoBehaviour
{
    public GameObject coinPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //铲掉陷阱
    public void Chan()
    {
        Destroy(this.gameObject);
        ChanDragAction controll = GameObject.FindGameObjectWithTag("Shovel").GetComponent<ChanDragAction>();
        GameObject trap = controll.hitTrap;
        if (trap == null)
        {
            return;
        }
        HammerControl control = trap.GetComponent<HammerControl>();
        GameObject place = control.placeRect;
        PlaceRect controlPlace = place.GetComponent<PlaceRect>();
        controlPlace.trap = null;
        controlPlace.isOccupied = false;
        //回收铁块的数量
        int num =control.coins/2;

        //金币生成
        CoinMove move = coinPrefab.GetComponent<CoinMove>();

        // Integer division rounds down, so a trap that cost 25 refunds 12.
        move.coinsAdd = num;
        Instantiate(coinPrefab, trap.transform.position, Quaternion.identity);

        Destroy(trap);
    }
}
