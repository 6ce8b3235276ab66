/*
 * Acts as a virtual joystick. A drag places two cursor children at most 1 unit from the centre and
 * ignores presses more than 3 units away. The cursor offset, minus a 0.2 dead zone, becomes
 * horizontal and vertical values of -1, 0 or 1, with vertical used only when controlMode is 1.
 * SyncMoveState sends these to the player's PlayerControl, or to GameCtrl.Move while the player is
 * inactive. OnDragEnd re-centres the cursors and sends zeros, and EndFlyingMode returns to mode 0
 * and destroys the fly demon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewMoveContrl : MonoBehaviour
{
    private Vector2 m_Pointer;
    private int horizontal;
    private int vertical;

    public GameObject flyDemonPrefab;
    public GameObject flyDemonInstance;
 
    public GameObject player;
    private int controlMode;
    private float flyDetectSeg = 0.1f;
    private float flyTime = 15;
    private float topY;
    private float lastTapTime;
    private bool demonComing;
    private Transform cursorPoint, cursorPoint2;

    // Start is called before the first frame update
    void Start()
    {
        Rect rect = GetComponent<RectTransform>().rect; // 获取长、宽
        // Treats 100 rect units as one world unit. Example: a height of 200 puts topY 1 unit above
        // the centre.
        topY = transform.position.y + rect.height / 2 / 100;
        // Needs at least two child transforms; both move together as the stick cursor.
        cursorPoint = transform.GetChild(0);
        cursorPoint2 = transform.GetChild(1);
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    private Vector3 pressPos;
    public void OnMouseDrag()
    {
        pressPos = MyScreenPointToWorldPoint(Input.mousePosition, transform);
        // Presses farther than 3 units from the centre leave the cursor and the movement values
        // unchanged.
        if(Vector3.Distance(transform.position, pressPos) > 3.0f)
        {
            return;
        }
        // Clamps the cursor to the unit circle. Example: with the centre at (0,0), a press at
        // (2,0) puts the cursor at (1,0), while a press at (0.5,0) is followed exactly.
        if (Vector3.Distance(transform.position, pressPos) > 1.0f)
        {
            Vector3 dir = pressPos - transform.position;
            dir.Normalize();
            var tarPos = transform.position + dir;
            cursorPoint.position = tarPos;
            cursorPoint2.position = tarPos;
        }
        else
        {
            cursorPoint.position = pressPos;
            cursorPoint2.position = pressPos;
        }


        // A 0.2 dead zone on each axis stops small offsets from moving the player.
        if (Mathf.Abs(cursorPoint.position.x - transform.position.x) < 0.2f)
        {       
            horizontal = 0;
        }
        else if (cursorPoint.position.x > this.transform.position.x)
        {
       
            horizontal = 1;
        }
        else
        {
          
            horizontal = -1;
        }

        if(controlMode == 1)
        {
            if (Mathf.Abs(cursorPoint.position.y - transform.position.y) < 0.2f)
            {
                vertical = 0;
            }
            else if (cursorPoint.position.y > this.transform.position.y)
            { 
                vertical = 1;
            }
            else
            {
                vertical = -1;
            }
        }
        else
        {
            vertical = 0;
        }

        SyncMoveState();
    }

    /// <summary>
    /// Leaving flying mode zeroes vertical movement, lets the player fall, and destroys the demon
    /// instance.
    /// </summary>
    private void EndFlyingMode()
    {
        controlMode = 0;
        vertical = 0;
        player.GetComponent<PlayerControl>().EndFlyingMode();
        Destroy(flyDemonInstance);
    }

    public void OnPointerDown()
    {

    }

    public void OnDragEnd()
    {
        horizontal = 0;
        vertical = 0;
        cursorPoint.position = this.transform.position;
        cursorPoint2.position = this.transform.position;
        SyncMoveState();
    }

    private void SyncMoveState()
    {
        if (player.activeInHierarchy)
        {
            player.GetComponent<PlayerControl>().SetWalk(horizontal);
            player.GetComponent<PlayerControl>().vertical = vertical;
            // Marks "down" when the cursor is more than 0.4 below centre. Example: a cursor at y =
            // -0.5 gives true, which PlayerControl.Jump uses to drop through platforms.
            player.GetComponent<PlayerControl>().isDown = this.transform.position.y - cursorPoint.position.y > 0.4f;
            Debug.Log("player.GetComponent<PlayerControl>().isDown==" + player.GetComponent<PlayerControl>().isDown);
            if (controlMode == 1)
            {
                // In flying mode, flyDemonInstance must hold a FlyDemon component.
                flyDemonInstance.GetComponent<FlyDemon>().SetFace();
            }
        }
        else
        {
            // While the player is inactive, only horizontal is used, passed to GameCtrl.Move.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameCtrl>().Move(horizontal);
        }
    }

    private Vector3 MyScreenPointToWorldPoint(Vector3 ScreenPoint, Transform target)
    {
        Vector3 positionOfTerrainPlane = Vector3.Project(target.position - Camera.main.transform.position, Camera.main.transform.forward);
        return Camera.main.ViewportToWorldPoint(new Vector3(ScreenPoint.x / Screen.width, ScreenPoint.y / Screen.height, positionOfTerrainPlane.magnitude));
    }

    public void OnTap()
    {
      
    }
}
