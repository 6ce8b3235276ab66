/*
 * Lets the player drag a shovel onto a placed trap. Pressing spawns a shovel preview, dragging
 * moves it and marks the trap under it, and releasing plays the shovel's Chan animation.
 * ChanZiControl.Chan reads hitTrap from this component to decide what to remove.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChanDragAction : MonoBehaviour
{
    public GameObject chanPrefab;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 offset;
    private GameObject genItem;

    private GameObject coinValue;

    //所有陷阱
    private GameObject[] traps;

    //想要铲掉的陷阱
    public GameObject hitTrap;
    /// <summary>
    /// Turns a screen position into a world point at the target's depth along the camera's forward
    /// axis. On a 1920x1080 screen, the mouse at (960, 540) maps to the point straight ahead of the
    /// camera at that depth.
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
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseDown()
    {
        // Traps are gathered once per press, so traps placed during the drag are not considered.
        traps = GameObject.FindGameObjectsWithTag("Trap");
        Debug.Log("!!!!OnMouseDown=======");
        startPos = MyScreenPointToWorldPoint(Input.mousePosition, this.transform);
        Vector3 gen = startPos + new Vector3(0, 1, -90);
        genItem = Instantiate(chanPrefab, gen, Quaternion.identity);
    }
    public void OnMouseDrag()
    {
        Debug.Log("!!!!OnMouseDrag=======");
        endPos = MyScreenPointToWorldPoint(Input.mousePosition, this.transform);
        offset = endPos - startPos;
        genItem.transform.position += offset;
        startPos = endPos;
        // hitTrap is cleared and rebuilt on each drag frame. A trap within 0.6 of a point slightly
        // below and left of the shovel turns blue, and when several qualify the last one in the
        // array wins.
        hitTrap = null;
        for (int i = 0; i < traps.Length; i++)
        {
            GameObject trap = traps[i];
            Debug.Log("trap pos = "+ trap.transform.position);
            Debug.Log("genItem pos = "+ genItem.transform.position);
            Vector3 ppos = genItem.transform.position + new Vector3(-0.1f, -0.1f, 0);
            if (Vector3.Distance(trap.transform.position, ppos) < 0.6f)
            {
                Debug.Log("===匹配上了==="+trap.name);
                trap.GetComponent<SpriteRenderer>().color = new Color(0.26f, 0.37f, 1);
                hitTrap = trap;
            }
            else
            {
                trap.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
            }
        }
    }

    public void OnMouseUp()
    {
        int ironValue = Int32.Parse(coinValue.GetComponent<Text>().text);
        Debug.Log("!!!!OnMouseUp=======");
        genItem.GetComponent<Animator>().Play("Chan");
        
    }
}
