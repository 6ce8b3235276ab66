/*
 * Buys and places a trap by dragging from this object. A press with enough coins shows each free
 * slot of placeType from GameCtrl.placeRanges, spawns a disabled preview and pauses time, and
 * dragging moves the preview. Releasing resumes time, hides the slots, and either drops the
 * preview or snaps it into a free slot. A placed trap and its PlaceRect point at each other, the
 * link ChanZiControl later clears, and coins are deducted only after that.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DragAction : MonoBehaviour
{
    //摆放区域的类型=0为上方，=1为下方
    public int placeType = 0;
    public GameObject springItem;
    /// <summary>
    /// The price is checked on press, drag and release, and is written into the trap's
    /// HammerControl.coins, which the shovel later halves for a refund.
    /// </summary>
    public int coinsCost=20;

   
    //是否自定义高度，如果自定义就定义到中通以上过
    public bool isCustomBottomPoint;


    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 offset;
    private GameObject genItem;

    //踢出物体的高度
    private float genItemHeight;


    GameObject coinValue;
    private GameCtrl game;
    /// <summary>
    /// Maps the mouse to world space at this object's depth along the camera's forward axis, so the
    /// preview stays on that plane.
    /// </summary>
    private Vector3 MyScreenPointToWorldPoint(Vector3 ScreenPoint, Transform target)
    {
        Vector3 vectorFromCamera = target.position - Camera.main.transform.position;
        Vector3 positionOfTerrainPlane = Vector3.Project(vectorFromCamera, Camera.main.transform.forward);
        return Camera.main.ViewportToWorldPoint(new Vector3(ScreenPoint.x / Screen.width, ScreenPoint.y / Screen.height, positionOfTerrainPlane.magnitude));    
    }

    // Start is called before the first frame update
    void Start()
    {
        coinValue = GameObject.FindGameObjectWithTag("CoinValue");
        game = GameObject.Find("Main Camera").GetComponent<GameCtrl>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseDown()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Scene1_1"))
        {
            GameObject hand = GameObject.Find("手指指引");
            if (hand !=null)
            {
                Destroy(hand);
            }
        }
        int currentCoinValue = Int32.Parse( coinValue.GetComponent<Text>().text);
        // With too few coins nothing spawns and time keeps running. OnMouseUp still runs and
        // cleans up.
        if (currentCoinValue < coinsCost)
        {
            return;
        }
        Debug.Log("===可防止区域=="+game.placeRanges.Count);
        foreach (GameObject go in game.placeRanges)
        {
            PlaceRect placeRect = go.GetComponent<PlaceRect>();
            if (placeRect.type == this.placeType && !placeRect.isOccupied)
            {
                go.SetActive(true);
            }
        }
        startPos = MyScreenPointToWorldPoint(Input.mousePosition, this.transform);
        Vector3 gen = startPos + new Vector3(0, 1, 0);
        genItem = Instantiate(springItem, gen, Quaternion.identity);

        // HammerControl stays off while the trap is a preview, so the trap does nothing until it
        // is placed.
        genItem.GetComponent<HammerControl>().enabled = false;
        //通过内物体获取陷阱金币消耗
        genItem.GetComponent<HammerControl>().coins = coinsCost;

        genItemHeight = genItem.GetComponent<Renderer>().bounds.size.y;
        // Setting Time.timeScale to 0 freezes the game while dragging; OnMouseUp sets it back to 1
        // on every release.
        Time.timeScale = 0;

    }
    public void OnMouseDrag()
    {
        // A rejected press made no preview, even if coins arrive during the drag.
        if (genItem == null || Int32.Parse(coinValue.GetComponent<Text>().text) < coinsCost)
        {
            return;
        }
        endPos = MyScreenPointToWorldPoint(Input.mousePosition, this.transform);
        offset = endPos - startPos;
        genItem.transform.position += offset;
        startPos = endPos;

        GameObject canSetPlace = GetCurrentPlace();
    }

    public void OnMouseUp()
    {
        Time.timeScale = 1;
        Text coinValUI = coinValue.GetComponent<Text>();
        int currentCoinValue = Int32.Parse( coinValUI.text);
        // Coins may have dropped below the price since the press, and in that case the preview is
        // discarded.
        if (currentCoinValue < coinsCost && genItem != null)
        {
            Destroy(genItem);
            genItem = null;
        }

        foreach (GameObject go in game.placeRanges)
        {
            PlaceRect placeRect = go.GetComponent<PlaceRect>();
            if (placeRect.type == this.placeType)
            {
                go.SetActive(false);
                
            }
        }
        if (genItem == null)
        {
            return;
        }
        GameObject currentGo = GetCurrentPlace();
        if (currentGo == null)
        {
            Destroy(genItem);
            genItem = null;
            return;
        }

        Vector3 pos = currentGo.transform.position;
        //地容装置先默认放在地上吧
        if (placeType ==0)
        {
            // Top slots align the trap's top edge with the slot's top edge. A slot centred at y 2
            // with height 1 and a trap 0.4 tall give 2 + 0.5 - 0.2 = 2.3.
            pos.y = pos.y + currentGo.GetComponent<SpriteRenderer>().bounds.size.y / 2 - genItem.GetComponent<SpriteRenderer>().bounds.size.y / 2;
        }
        else if (placeType == 1)
        {
            // Bottom slots start from the slot's bottom edge. Normally the trap's bottom rests on
            // that edge, but with isCustomBottomPoint the trap's centre sits there instead.
            pos.y = pos.y - currentGo.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            if (!isCustomBottomPoint)
            {
                pos.y += genItem.GetComponent<SpriteRenderer>().bounds.size.y / 2;
            }
        }





        currentGo.GetComponent<PlaceRect>().isOccupied = true;
        currentGo.GetComponent<PlaceRect>().trap = genItem;
        
        genItem.GetComponent<HammerControl>().placeRect = currentGo;
        genItem.transform.SetPositionAndRotation(pos, Quaternion.identity);
        genItem.GetComponent<HammerControl>().enabled = true;

        //计算gold减少
        currentCoinValue = currentCoinValue - coinsCost;
        coinValUI.text = currentCoinValue.ToString();
        GameCtrl controller = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameCtrl>();
        controller.OnCoinsChange();
        // Clearing genItem means a later drag or release without a new press does nothing.
        genItem = null;

        controller.PlayAudioByName("陷阱放置");
    }

    //获取当前摆放的位置
    GameObject GetCurrentPlace()
    {
        //获取当前所在陷阱位置
        GameObject canSetPlace = null;
        // Traps whose name starts with this prefix are measured from their bottom edge, half their
        // height below the centre.
        Vector3 gp = genItem.transform.position;
        //genItem=地刺时需要特别处理
        if (genItem.name.StartsWith("地刺"))
        {
            gp -= new Vector3(0, genItem.GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
        }
        foreach (GameObject go in game.placeRanges)
        {
            PlaceRect placeRect = go.GetComponent<PlaceRect>();
            // The first free matching slot within 0.6 units wins, even when a later one is closer.
            if (placeRect.type == this.placeType && placeRect.isOccupied == false && Vector3.Distance(go.transform.position, gp) < 0.6f)
            {
                canSetPlace = go;
                break;
            }
        }

        return canSetPlace;
    }
}
