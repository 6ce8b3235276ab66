/*
 * Moves a fired arrow along its local x axis every frame and decides on trigger contact whether
 * the arrow is used up. Enemies read its damage and its ice or fire flags in their own trigger
 * handler. Each consumed arrow tells the player's PlayerControl that it is gone.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour
{
    private float speed = 10;
    private float powder = 1;
    public float firePowder = 1;

    /// <summary>
    /// Multiplies the travel direction: 1 moves along local right, -1 along local left, 0 holds the
    /// arrow still.
    /// </summary>
    public int horizontal = 1;
    public GameObject aimEnimy;

    private Vector3 moveDirect;

    public bool isIceActive = false;
    public bool isFireActive = false;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //弓箭的运动方向，一直不变
        transform.Translate(Vector3.right * horizontal * speed * Time.deltaTime);
    }

    //当自身Collider2D碰撞区域不校车用Trigger选项即失去碰撞产生时调用此事件。
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("弓箭射中了 OnTriggerEnter:" + collision.transform.name);
        // Touching the Player does nothing. A dead enemy (animator state -1) or the PlayerHome
        // object lets the arrow fly on; any other tag destroys it.
        if (collision.transform.tag != "Player")
        {
            bool shouldDestory = true;
            if (collision.transform.tag == "Enimy")
            {
                Animator eanimator = collision.gameObject.GetComponent<Animator>();
                int state = eanimator.GetInteger("state");
                if (state == -1)
                {
                    //敌人已死亡的时候
                    shouldDestory = false;
                }
            }else if (collision.transform.tag =="PlayerHome")
            {
                shouldDestory = false;
            }
            if (shouldDestory)
            {
                Destroy(gameObject);
                GameObject playergo = GameObject.FindGameObjectWithTag("Player");
                PlayerControl player = playergo.GetComponent<PlayerControl>();
                player.notifyArrowDismiss();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }

    //获取弓箭的攻击力量
    public float GetAttackPowder()
    {
        return this.powder;
    }

    //增强威力
    public void EnhancePowder()
    {
        // Adds 15% of the current power, so repeated calls compound: 1 becomes 1.15, then 1.3225.
        this.powder = this.powder + 0.15f * this.powder;
    }
}
