/*
 * Moves a bullet in world space at 2.5 units per second along a direction chosen in Start. The
 * bullet destroys itself on touching objects named Ground or Player.
 */
using UnityEngine;

public class EnimyBullet : MonoBehaviour
{
    public GameObject targetObj; //敌方目标对象
    private float speed = 2.5f;
    private Vector3 moveDirect;

    public void aimAt(Vector3 targetPos)
    {
        // The direction is always world left; targetPos is ignored.
        moveDirect = Vector3.left;
    }

    // Start is called before the first frame update
    void Start()
    {
        // With no target assigned, moveDirect stays zero and the bullet never moves.
        if (targetObj != null)
        {
            aimAt(targetObj.transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(moveDirect * speed * Time.deltaTime, Space.World);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("敌人发射的字段射中了 OnTriggerEnter:" + collision.transform.name);
        // The match is by object name, not by tag.
        if (collision.transform.name == "Ground" || collision.transform.name == "Player")
        {
            Destroy(gameObject);
        }
    }
}
