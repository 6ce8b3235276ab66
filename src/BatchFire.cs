/*
 * Moves one rain arrow along its local right at 5 units per second in the physics step and damages
 * each enemy it passes through by 1. After it touches the object named Ground, the arrow stays put
 * for 1.5 seconds and is then destroyed.
 */
using UnityEngine;

public class BatchFire : MonoBehaviour
{
    //弓箭的攻击力量
    private float powder = 1;
    //移动速度
    private float speed = 5;
    //撞击后暂时停留1.5秒时间
    private bool stop = false;
    private float stopTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (!stop)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        else
        {
            if (Time.time-stopTime>1.5f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("弓箭雨碰到了：" + collision.transform.tag);
        // Enemies do not stop the arrow, so one arrow can hit several of them.
        if (collision.transform.name.Equals("Ground"))
        {
            stop = true;
            stopTime = Time.time;
        }else if(collision.transform.tag.Equals("Enimy"))
        {
            BaseEnimy enimy = collision.gameObject.GetComponent<BaseEnimy>();
            enimy.OnAttack(this.powder);
        }
    }
}
