/*
 * Drives a 2D player: A or D moves it sideways, W jumps only while grounded, and Space fires arrow
 * prefabs no faster than shotSpeed allows. The collision callbacks track ground contact in the
 * isGround flag, which Update reads before jumping.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed;//移动的速度

    public GameObject arrow;//箭的预设体
    public float shotSpeed;//射箭的速度
    float timer = 0;//计算射击的时间

    Rigidbody2D rBody;
    bool isGround = false;
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        // The keys form one else-if chain, so holding A or D blocks the jump.
        if (Input.GetKey("a"))// 按住A
        {
            transform.Translate(Vector3.right * -speed * Time.deltaTime);
        }
        else if (Input.GetKey("d"))//按住D
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        else if (Input.GetKey("w"))//按住W
        {
            if (isGround) {
                Debug.Log("====Add Force===");
                rBody.AddForce(Vector2.up * 260f);
                // Cleared at once so that a held W adds force only once, until landing sets the
                // flag again.
                isGround = false;
            }
        }

        timer += Time.deltaTime;//计算射箭的时间
        Shoot();//控制射箭

    }
    void Shoot()
    {
        if (Input.GetKey(KeyCode.Space) && timer > shotSpeed)
        {
            timer = 0;//归零
            Instantiate(arrow, transform.position, transform.rotation);//生产预设体
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            this.isGround = true;
        }else if (collision.collider.tag == "Enimy") {
            Debug.Log("失去生命值");
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            this.isGround = false;
        }
    }
}
