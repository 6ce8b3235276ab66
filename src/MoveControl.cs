/*
 * Turns presses and drags on this on-screen control into a walking direction for the player. The
 * press position is converted to world space at this control's depth. Pressing right of the
 * control's centre gives 1, pressing left gives -1, and releasing gives 0. Each change is written
 * straight to PlayerControl.horizontal on the object tagged "Player".
 */
using UnityEngine;

public class MoveControl: MonoBehaviour
{
    private Vector2 m_Pointer;
    private int horizontal;
    public GameObject player;
    public float playerMoveSpeed;
    private Vector3 pressPos;
    // Start is called before the first frame update
    void Start()
    {
        Input.multiTouchEnabled = true;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnMouseDown()
    {
        pressPos = MyScreenPointToWorldPoint(Input.mousePosition, transform);
        Debug.Log("touch=" + pressPos.x + ", control=" + this.transform.position.x);
        // Only x is compared, so vertical drag position has no effect. A press exactly on the
        // centre counts as left.
        if (pressPos.x > this.transform.position.x)
        {
            horizontal = 1;
        }
        else
        {
            horizontal = -1;
        }
        SyncPlayerState();
    }

    void OnMouseDrag()
    {
        pressPos = MyScreenPointToWorldPoint(Input.mousePosition, transform);
        Debug.Log("Drag touch=" + pressPos.x + ", control=" + this.transform.position.x);
        if (pressPos.x > this.transform.position.x)
        {
            horizontal = 1;
        }
        else
        {
            horizontal = -1;
        }
        SyncPlayerState();
    }

    private void SyncPlayerState()
    {
        // Looks the player up by tag on every call, so an object tagged "Player" with a
        // PlayerControl must exist whenever input arrives.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>().horizontal = horizontal;
    }


    void OnMouseUp()
    {
        Debug.Log("!!!!OnMouseUp=======");
        horizontal = 0;
        SyncPlayerState();
    }

    /// <summary>
    /// Projects the camera-to-target vector onto the camera's forward axis to get the target's
    /// depth. It converts pixels to viewport fractions by dividing by the screen size, so the
    /// returned point lies on the target's plane. Example: a press at (960, 540) on a 1920×1080
    /// screen becomes viewport (0.5, 0.5).
    /// </summary>
    private Vector3 MyScreenPointToWorldPoint(Vector3 ScreenPoint, Transform target)
    {
        Vector3 positionOfTerrainPlane = Vector3.Project(target.position - Camera.main.transform.position, Camera.main.transform.forward);
        return Camera.main.ViewportToWorldPoint(new Vector3(ScreenPoint.x / Screen.width, ScreenPoint.y / Screen.height, positionOfTerrainPlane.magnitude));
    }

}
