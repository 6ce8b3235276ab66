/*
 * Runs one enemy's life through the integer parameter "state" on its Animator: 0 walks, 1 attacks
 * and -1 is dead, and other scripts read that value too. Update moves the enemy while it walks,
 * swaps between walking and attacking from ShouldAttack, and ticks the ice slow-down, the fire
 * burn and the hit flash. Arrows entering its trigger apply damage through OnAttack and may start
 * a slow or a burn. Animation events call Attack to hurt the player and DeadAfter to remove the
 * body, notify GameCtrl and drop coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseEnimy : MonoBehaviour
{
    public float hp = 10;
    protected float jumpPowder = 300.0f;
    //站立状态
    public float STAND_SPEED= 0.5f;
    //走路状态
    protected float moveSpeed = 0.5f;
    //朝向
    protected int horizontal = -1;
    //攻击力
    public float attackPowder = 1;
    //可被攻击的距离
    public float attackDistance = 1.2f;
    //攻击的状态
    protected int STATE_ATTACK = 1;
    protected int STATE_UNDER_ATTACK = 2;
    public GameObject hpReduce;
    protected AudioSource audioSource;
    public AudioClip showClip;
    public AudioClip attackClip;
    public AudioClip dieClip;

    public GameObject coinPrefab;
    //怪物死亡后掉落的金币
    public int coins = 2;

    protected Animator enimyAnimator;
    protected Rigidbody2D rBody;

    protected int preState = 0;
    protected float time = 0;

    protected GameObject player;
    protected GameObject playerHome;
    //攻击目标
    protected GameObject attackTarget;

    //游荡的状态
    protected int STATE_WALK = 0;
    //减速
    private bool slowDown = false;
    //燃烧
    private bool onFire = false;
    //冰冻开始时间
    private float slowDownStartTime;
    //开始燃烧
    private float fireStartTime;
    //燃烧时间
    private float burnTime;
    /// <summary>
    /// Damage per burn tick, copied from the fire arrow's firePowder when the burn starts.
    /// </summary>
    private float burnHurt;
    /// <summary>
    /// Set by OnAttack and consumed on the next Update, which tints the sprite and schedules
    /// ResetEnimyColor 0.2 seconds later.
    /// </summary>
    private bool showHurt = false;

    // Start is called before the first frame update
    void Start()
    {
        enimyAnimator = GetComponent<Animator>();
        rBody = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerHome = GameObject.FindGameObjectWithTag("PlayerHome");
        audioSource = GetComponent<AudioSource>();
        moveSpeed = STAND_SPEED;

        if (showClip != null)
        {
            audioSource.clip = showClip;
            audioSource.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (enimyAnimator.GetInteger("state") == STATE_WALK)
        {
            //飞行蝙蝠需要无视y轴位置固定坐标
            if (transform.name.StartsWith("飞行蝙蝠"))
            {
                // Enemies whose name starts with this prefix chase the player only along x.
                // Because && binds before ||, they hover in place when there is no active player,
                // or when the player is within 0.5 on y and within 1 unit overall.
                if (player == null || !player.activeInHierarchy || Mathf.Abs(transform.position.y-player.transform.position.y)<0.5f && Vector3.Distance(player.transform.position,transform.position)<1)
                {
                    horizontal = 0;
                    this.GetComponent<SpriteRenderer>().flipX = false;
                }
                else
                {
                    if (player.transform.position.x > transform.position.x)
                    {
                        horizontal = 1;
                        this.GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        horizontal = -1;
                        this.GetComponent<SpriteRenderer>().flipX = false;
                    }
                }
            }


            transform.Translate(Vector3.right * horizontal * moveSpeed  * Time.deltaTime);
        }
        // Only a walking enemy starts an attack, so a dead (-1) enemy is never revived. An
        // attacking enemy drops back to walking as soon as the target leaves range.
        if (ShouldAttack())
        {
            if (enimyAnimator.GetInteger("state") == STATE_WALK)
            {
                enimyAnimator.SetInteger("state", STATE_ATTACK);
            }
            
        }
        else if (enimyAnimator.GetInteger("state") == STATE_ATTACK)
        {
            enimyAnimator.SetInteger("state", STATE_WALK);
        }
        float now = Time.time;
        if (slowDown)
        {
            // The slow lasts 3 seconds from the latest ice hit, since each hit resets
            // slowDownStartTime. The tint is reapplied every frame until then.
            if (now - slowDownStartTime > 3)
            {
                slowDown = false;
                moveSpeed = STAND_SPEED;
                ResetEnimyColor();
            }
            else
            {
                enimyAnimator.gameObject.GetComponent<SpriteRenderer>().color  = new Color32(84,134,245,255);
            }
        }


        if (onFire)
        {
            // Burning lasts 10 seconds from the latest fire hit and deals burnHurt whenever more
            // than 2 seconds have passed since the last tick. burnTime is not reset on ignition,
            // so the first tick can land on the very next frame. With firePowder 1 and hp 3, three
            // ticks bring hp to 0.
            if (now - fireStartTime > 10)
            {
                ResetEnimyColor();
                onFire = false;
            }
            else
            {
                enimyAnimator.gameObject.GetComponent<SpriteRenderer>().color = new Color32(241, 80, 18, 255);
                if (Time.time - burnTime > 2)
                {
                    hp -= burnHurt;
                    burnTime = now;
                    if (hp <= 0)
                    {
                        // A burn that empties hp kills as a hit does.
                        hp = 0;
                        enimyAnimator.SetInteger("state", -1);
                    }

                    // Shows the damage as a floating number: a hpReduce instance is parented to
                    // the object named Canvas and placed slightly up and to the right of the
                    // enemy.
                    Vector3 pos = transform.position + new Vector3(0.2f, 0.5f, 0f);
                    GameObject canvas = GameObject.Find("Canvas");
                    GameObject hpo = Instantiate(hpReduce, canvas.transform);
                    hpo.transform.position = pos;
                    hpo.GetComponent<Text>().text = (-burnHurt).ToString();
                }
            }
        }


        //伤害展示
        if (showHurt)
        {
            enimyAnimator.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0.17f, 0.17f, 0.5f);
            Invoke("ResetEnimyColor", 0.2f);
            showHurt = false;
        }
    }

    private void ResetEnimyColor()
    {
        // Restores plain white, which clears the ice, fire and hit tints alike. An active slow or
        // burn reapplies its own tint on the next frame.
        enimyAnimator.gameObject.GetComponent<SpriteRenderer>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
    }
    public bool ShouldAttack()
    {
        if (gameObject.name.StartsWith("飞行蝙蝠"))
        {
            if (player != null && player.activeInHierarchy && Mathf.Abs(player.transform.position.x - transform.position.x)<0.1f)
            {
                attackTarget = player;
                return true;
            }
        }
        //默认靠近人才会发动攻击
        else if (player != null && player.activeInHierarchy && this.transform.position.x - player.transform.position.x < attackDistance && player.transform.position.x < transform.position.x && Mathf.Abs(transform.position.y - player.transform.position.y) <= 0.7f)
        {
            // Ground enemies get here only when the player is to their left, closer than
            // attackDistance on x and within 0.7 on y. An enemy at x 5 with attackDistance 1.2
            // attacks a player at x 4 (gap 1) but not one at x 3.7 (gap 1.3).
            attackTarget = player;
            return true;
        }
        return false;
    }
    //被攻击的函数
    public void OnAttack(float powder)
    {
        showHurt = true;
        hp -= powder;
        Debug.Log("敌人hp==="+hp);
        if (hp <= 0)
        {
            hp = 0;
            //变成死亡动画播放
            enimyAnimator.SetInteger("state", -1);
        }
    }

    //call in ani_enimy_die
    private void DeadAfter()
    {
        // Destroy is deferred to the end of the frame, so the GameCtrl notice and the coin drop
        // below still run and can use this transform.
        Destroy(this.gameObject);
        //通知游戏控制器改变界面分数
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        GameCtrl controller = mainCamera.GetComponent<GameCtrl>();
        controller.OnEnimyDie();
        
        //金币生成
        CoinMove move = coinPrefab.GetComponent<CoinMove>();

        move.coinsAdd = coins;
        Instantiate(coinPrefab, transform.position, Quaternion.identity);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("怪物被射中了:" + collision.transform.name);
        if (collision.transform.tag == "Arrow")
        {
            // Ice and fire exclude each other per arrow, and ice is checked first. Either way the
            // arrow's full power is also applied as direct damage. Ice cuts the default speed to
            // 0.3 × 0.5 = 0.15.
            ArrowControl arrow = collision.gameObject.GetComponent<ArrowControl>();
            float attackpowder = arrow.GetAttackPowder();
            //遇到冰箭
            if (arrow.isIceActive)
            {
                slowDownStartTime = Time.time;
                slowDown = true;
                moveSpeed = 0.3f * STAND_SPEED;
            }else if (arrow.isFireActive)
            {
                fireStartTime = Time.time;
                onFire = true;
                burnHurt = arrow.firePowder;
            }
            OnAttack(attackpowder);
        }
    }

    //怪物离开触发器
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("怪物离开触发:" + collision.transform.name);
        if (collision.transform.tag == "JumpPoint")
        {
            rBody.AddForce(Vector2.up * jumpPowder);
            rBody.AddForce(Vector2.left * 20);
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
    }

    //call in ani_attack
    public void Attack()
    {
        //在面前戳了一个窟窿
        Debug.Log("攻击了！！！");
        // Range is checked again when the attack animation lands, so a player who stepped away in
        // between takes no damage.
        if (ShouldAttack())
        {
            //人物掉血
            audioSource.clip = attackClip;
            audioSource.Play();
            if (attackTarget == player)
            {
                if (player.activeInHierarchy)
                {
                    PlayerControl playerCtrl = player.GetComponent<PlayerControl>();
                    playerCtrl.OnAttack(attackPowder);
                }
                else
                {
                    enimyAnimator.SetInteger("state", STATE_WALK);
                }
            }
        }
    }
}
