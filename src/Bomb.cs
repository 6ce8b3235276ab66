/*
 * Throws a bomb from the player's side and runs a timed sequence set up with Invoke. At 1 second
 * it freezes as a static trigger, at 3 seconds it plays the blast animation and a sound, and at
 * 3.5 seconds it removes itself and deals 10 damage to each living enemy in range.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    //炸弹的攻击力量
    private float powder = 10;
    //攻击范围
    private float attackRange = 2;
    private GameObject player;
    protected Rigidbody2D rBody;

    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        rBody.AddForce(Vector2.up * 600);
        player = GameObject.Find("Player");
        // flipX on the player means it faces right, so the bomb starts 0.5 units to that side and
        // is pushed that way with 280, on top of the 600 upward force.
        Vector2 pDirect = player.GetComponent<SpriteRenderer>().flipX ? Vector2.right : Vector2.left;
        float offset = 0.5f;

        if (player.GetComponent<SpriteRenderer>().flipX)
        {
            transform.position += new Vector3(offset, 0, 0);
        }
        else
        {
            transform.position -= new Vector3(offset, 0, 0);
        }
        rBody.AddForce(pDirect * 280);
        Invoke("SetState", 1.0f);
        Invoke("Blast", 3.0f);
        Invoke("Dismiss", 3.5f);
    }

    //1s后炸弹固定
    void SetState()
    {
        rBody.bodyType = RigidbodyType2D.Static;
        BoxCollider2D bxCollider = GetComponent<BoxCollider2D>();
        bxCollider.isTrigger = true;
    }

    //爆炸
    void Blast() {
        Animator animator = GetComponent<Animator>();
        animator.SetInteger("state", 1);
        GameObject mainCamera = GameObject.Find("Main Camera");
        GameCtrl ctrl = mainCamera.GetComponent<GameCtrl>();
        ctrl.PlayAudioByName("炸弹爆炸");
    }
    //消亡
    void Dismiss()
    {
        Destroy(gameObject);
        GameObject[] enimys = GameObject.FindGameObjectsWithTag("Enimy");
        for (int i = 0; i < enimys.Length; i++)
        {
            GameObject go = enimys[i];
            Animator eanimator = go.GetComponent<Animator>();

            int state = eanimator.GetInteger("state");
            // The enemy must not be dead, must be within 1 on y and must be closer than 2 overall;
            // one 1.5 units away but 1.2 lower is spared.
            if (state!=-1 && Mathf.Abs(go.transform.position.y - transform.position.y) <= 1.0f && Vector3.Distance(transform.position, go.transform.position) < attackRange)
            {
                go.GetComponent<BaseEnimy>().OnAttack(this.powder);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
