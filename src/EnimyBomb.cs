/*
 * Drops a bomb straight down at 3 units per second until it rests on the object named Ground, then
 * turns on the animator's attack flag. When attack() runs, it deals 1 damage to Player if Player
 * is within 0.7 units. It then destroys the bomb and plays the named explosion sound through the
 * camera's GameCtrl.
 */
using UnityEngine;
/// <summary>
/// 挂载到BombOut上
/// </summary>
public class EnimyBomb : MonoBehaviour
{
    private float groudPosY;
    private float speed = 3f;
    private Animator animator;
    private GameObject player;
    private float Range = 0.7f;

    // Start is called before the first frame update
    void Start()
    {
        var groundCollider = GameObject.Find("Ground");
        var groundTopY = groundCollider.GetComponent<BoxCollider2D>().size.y / 2 + groundCollider.transform.position.y;
        // Landing height is the ground's top plus half the sprite's height. For example, a ground
        // centre at y -3 with collider height 2 and sprite height 0.5 gives -3 + 1 + 0.25 = -1.75.
        groudPosY = GetComponent<SpriteRenderer>().bounds.size.y / 2 + groundTopY;
        animator = GetComponent<Animator>();
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Once the bomb is at or below landing height, the flag is set only once, because SetBool
        // is skipped while it is already true.
        if (transform.position.y > groudPosY)
        {
            transform.Translate(Vector3.down * speed * Time.deltaTime);
        }
        else if (!animator.GetBool("attack"))
            animator.SetBool("attack", true);
    }

    public void attack()
    {
        // Vector3.Distance also counts any z difference.
        if (Vector3.Distance(this.transform.position, player.transform.position) < Range)
        {
            player.GetComponent<PlayerControl>().OnAttack(1);
        }
        Destroy(this.gameObject);
        GameObject.Find("Main Camera").GetComponent<GameCtrl>().PlayAudioByName("炸弹爆炸");
    }
}
