/*
 * Runs a placed trap whose behaviour is chosen by its own GameObject name. Trigger enter and exit
 * keep a list of the enemies inside the trap, and Attack damages them, so Attack only reaches
 * enemies that entered and have not yet left. Some names strike once on trigger enter, while
 * others act every physics step an enemy stays inside; either way, the trap acts only when the
 * cooldown measured from lastAttackTime has passed. A strike sets the animator bool "attack", and
 * BackToNormal clears it after a fixed delay.
 */
using UnityEngine;

public class HammerControl : MonoBehaviour
{
    public GameObject placeRect;
    private Animator animator;
    /// <summary>
    /// Zero means the trap has not attacked yet, and every cooldown check treats that as ready. All
    /// branches share this one timestamp.
    /// </summary>
    private float lastAttackTime;
    /// <summary>
    /// Enemies currently inside the trigger, in the order they entered. The enter handler adds
    /// them, the exit handler removes them, and Attack reads them.
    /// </summary>
    private System.Collections.Generic.List<GameObject> enimies;
    public GameObject bulletPrefab;
    public int coins;
    /// <summary>
    /// Damage passed to BaseEnimy.OnAttack, and copied onto the bullet prefab before each shot.
    /// </summary>
    public float powder = 2f;
    private GameCtrl game;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        enimies = new System.Collections.Generic.List<GameObject>();
        // Found through the object named "Main Camera", so that object must exist with a GameCtrl
        // before any trigger callback plays a sound.
        game = GameObject.Find("Main Camera").GetComponent<GameCtrl>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("检测到" + collision.transform.name);
        if (collision.transform.tag == "Enimy")
        {
            Debug.Log("transform.name=" + transform.name + "---" + collision.transform.name);
            // A trap named "地刺(Clone)" ignores an enemy named "幽灵怪(Clone)" completely; that enemy
            // is neither recorded nor struck.
            if (!(transform.name.Equals("地刺(Clone)") && collision.transform.name.Equals("幽灵怪(Clone)")))
            {
                Debug.Log("添加怪物=");
                enimies.Add(collision.gameObject);

                // The enemy is recorded even when the cooldown blocks a strike. Example: after a
                // strike at 10.0 s, an enemy entering at 14.0 s is added but causes no strike,
                // while one entering at 15.1 s does.
                if (lastAttackTime == 0 || Time.time - lastAttackTime > 5)
                {
                    Debug.Log("时间够了=" + transform.name);
                    if (transform.name.Equals("地刺(Clone)") || transform.name.Equals("摆锤(Clone)"))
                    {
                        Debug.Log("===地刺攻击！！！！");
                        animator.SetBool("attack", true);
                        // Clears the "attack" bool after 1 s, so the animator can leave the attack
                        // state.
                        Invoke("BackToNormal", 1.0f);
                        if (transform.name.StartsWith("地刺"))
                        {
                            game.PlayAudioByName("地刺");
                        }
                        else if (transform.name.StartsWith("摆锤"))
                        {
                            game.PlayAudioByName("摆锤攻击");
                        }

                        // Only a strike restarts the cooldown; the stay-based traps keep their own.
                        lastAttackTime = Time.time;
                    }
                    else
                    {
                        Debug.Log("不触发攻击");
                    }
                }
            }
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("离开了" + collision.transform.name);
        if (collision.transform.tag == "Enimy")
        {
            enimies.Remove(collision.gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.tag == "Enimy")
        {
            if (transform.name.Equals("飞镖(Clone)"))
            {
                // Checked every physics step while an enemy stays inside, so a bullet fires at
                // most once every 4 s while enemies remain.
                if (lastAttackTime == 0 || Time.time - lastAttackTime > 4)
                {
                    // Writes the damage onto the prefab's component before cloning it, so the new
                    // bullet carries this trap's powder.
                    bulletPrefab.GetComponent<FeiBiaoShoot>().powder = this.powder;
                    game.PlayAudioByName("魔力飞镖");
                    Instantiate(bulletPrefab, this.transform.position, Quaternion.identity);
                    lastAttackTime = Time.time;
                }
            }
            else if (transform.name.Equals("喷火器") || transform.name.Equals("喷火器(Clone)"))
            {
                if (lastAttackTime == 0 || Time.time - lastAttackTime > 3)
                {
                    game.PlayAudioByName("喷火器");
                    animator.SetBool("attack", true);
                    Invoke("BackToNormal", 1.3f);
                    lastAttackTime = Time.time;
                }

            }
        }

    }

    /// <summary>
    /// Flamethrower names damage every tracked enemy. Any other trap damages at most the first two,
    /// in entry order. Every tracked object must carry a BaseEnimy component.
    /// </summary>
    private void Attack()
    {
        if (transform.name.Equals("喷火器") || transform.name.Equals("喷火器(Clone)"))
        {
            enimies.ForEach(obj =>
            {
                obj.GetComponent<BaseEnimy>().OnAttack(this.powder);
            });
        }
        else
        {
            if (enimies.Count > 0)
            {
                enimies[0].GetComponent<BaseEnimy>().OnAttack(this.powder);
                if (enimies.Count > 1)
                {
                    enimies[1].GetComponent<BaseEnimy>().OnAttack(this.powder);
                }
            }
        }
    }

    private void BackToNormal()
    {
        animator.SetBool("attack", false);
    }
}
