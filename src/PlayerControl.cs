/*
 * Drives the player character. FixedUpdate moves it by the horizontal and vertical values written
 * by the joystick, inside bounds taken from objects tagged LeftTop and RightBottom, and never
 * toward an enemy it is touching. While alive and standing still, it auto-targets an enemy and
 * enters animator state 2; ReleaseArrow then spawns the arrow in the facing direction. The state
 * values set here are -1 for death, 0 for idle, 1 for walking, 2 for shooting and 3 for jumping.
 * Ice and fire arrow counts live in UI Text labels and refill every 3 seconds, while the bomb
 * cooldown counts down once a second. Unlock flags come from a new LocalData.PlayerData on every
 * check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Ranges from 0 to totalLife. OnAttack clamps it at 0, and the life bar is scaled to
    /// hp/totalLife.
    /// </summary>
    private float hp = 100;
    private float totalLife=100;
    public float playerMoveSpeed = 2.5f;

    private AudioSource audioSource;
    public AudioClip shootClip;
    public AudioClip dieClip;
    public AudioClip hurtClip;
    public GameObject home;
    public GameObject lifeBar;
    public GameObject arrowPrefab;
    /// <summary>
    /// Maximum distance, in world units, for choosing a target on the player's row.
    /// </summary>
    private float attackRange = 7;
    private float jumpPowder = 450;
    /// <summary>
    /// World-space movement limits set in Start; they stay 0 if LeftTop is missing.
    /// </summary>
    private float top, left, bottom, right;
    private bool isGround;
    private Rigidbody2D rBody;
    /// <summary>
    /// Set to -1, 0 or 1 by the movement controls.
    /// </summary>
    public int horizontal;
    public int vertical;
    public bool isDown;
    private Vector2 m_Pointer;
    private Animator playerAnimator;
    private SpriteRenderer playerRender;
    private bool isBouncing;
    private float lastShootTime;
    private GameObject arrow;
    private bool isShooting;
    private bool isShootAnimate;
    private int preState;
    private float playerOnGroundY;
    private bool dropping;
    /// <summary>
    /// Side of an enemy the player is touching: 1 for right, -1 for left, 0 for none. Movement
    /// toward that side is blocked.
    /// </summary>
    public int collideWithEnimy;
    /// <summary>
    /// Time a drop-through started, or 0 when none is active.
    /// </summary>
    private float jumpDownTime;
    /// <summary>
    /// Cap that RefreshThreeSecond refills each special-arrow count up to.
    /// </summary>
    private int specialArrowNum = 10;
    private GameObject fireCount;
    private GameObject iceCount;
    /// <summary>
    /// Indexed by arrowType: 0 for the normal sprite, 1 for ice, 2 for fire.
    /// </summary>
    private Sprite[] arrowImg = new Sprite[3];
    private int arrowType;
    public GameObject bombPrefab;
    /// <summary>
    /// Seconds left before another bomb can be thrown. ThrowBomb sets it, and RefreshOneSecond
    /// counts it down.
    /// </summary>
    private float bombActiveTimeLeft;
    private GameObject bombTime;
    private GameObject bombBtn;
    private bool showHurt;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        rBody = GetComponent<Rigidbody2D>();
        Input.multiTouchEnabled = true;
        playerAnimator = GetComponent<Animator>();
        playerRender = GetComponent<SpriteRenderer>();
        home = GameObject.Find("Home");
        var leftTop = GameObject.FindGameObjectWithTag("LeftTop");
        var rightBottom = GameObject.FindGameObjectWithTag("RightBottom");
        // Only LeftTop is checked; when it exists, the right and bottom limits are read from
        // RightBottom.
        if (leftTop != null)
        {
            left = leftTop.transform.position.x;
            right = rightBottom.transform.position.x;
            bottom = rightBottom.transform.position.y;
            top = leftTop.transform.position.y;
        }
        else
        {
            Debug.LogError("游戏场景中缺少Tag名称为LeftTop的节点，用于定位左上角");
        }
        playerOnGroundY = transform.position.y;

        arrowImg[0] = Resources.Load<Sprite>("普通箭");
        arrowImg[1] = Resources.Load<Sprite>("冰箭");
        arrowImg[2] = Resources.Load<Sprite>("火箭");

        bombTime = GameObject.Find("BombTime");
        bombBtn = GameObject.Find("BombBtn");

        fireCount = GameObject.Find("FireCount");
        iceCount = GameObject.Find("IceCount");
        // Both timers fire immediately and then repeat every 1 s and every 3 s.
        InvokeRepeating("RefreshOneSecond", 0.0f, 1f);
        InvokeRepeating("RefreshThreeSecond", 0.0f, 3.0f);
    }

    public void notifyArrowDismiss()
    {
        arrow = null;
    }

    private void UpdateLife()
    {
        // Example: hp 40 of 100 scales the bar's x to 0.4.
        lifeBar.transform.localScale = new Vector3(hp/totalLife, 1, 1);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (horizontal!=0 && hp>0)
        {  
            // Stops 0.4 short of each edge. Example: with right = 10, moving right works only
            // while x < 9.6 and no enemy is touching on the right.
            if ((horizontal==1 && collideWithEnimy!=1 && this.transform.position.x < right-0.4f) 
                || (horizontal == -1 && collideWithEnimy != -1 && this.transform.position.x > left+0.4f))
            {
                transform.Translate(Vector3.right * horizontal * playerMoveSpeed * Time.deltaTime);
            }
        }

        if (vertical != 0 && hp>0)
        {
            // Vertical margins are 1.6 below the top and 0.6 above the bottom.
            if ((vertical == 1 && this.transform.position.y < top - 1.6f)
                || (vertical == -1 && this.transform.position.y > bottom+0.6f))
            {
                transform.Translate(Vector3.up * vertical * playerMoveSpeed * Time.deltaTime);
            }
        }

        // Tints the sprite semi-transparent red for 0.2 s after a hit; the flag is cleared so the
        // tint starts only once per hit.
        if (showHurt)
        {
            playerAnimator.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0.17f, 0.17f, 0.5f);
            Invoke("ResetPlayerColor", 0.2f);
            showHurt = false;
        }

        // For 0.3 s after a drop-through starts, the collider stays a trigger so the player passes
        // the platform. After that the collider becomes solid again and the timer resets to 0.
        if (jumpDownTime > 0)
        {
            if (Time.time - jumpDownTime < 0.3f)
            {
                transform.Translate(Vector3.down * vertical * playerMoveSpeed * Time.deltaTime);
            }
            else
            {
                this.jumpDownTime = 0;
                GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }

        // Sets the death state only if it is not already set.
        if (hp == 0)
        {
            if (playerAnimator.GetInteger("state") != -1)
            {
                playerAnimator.SetInteger("state", -1);
            }
        }
        else
        {
            // Auto-targeting runs only while the player is not walking.
            if (horizontal == 0)
            {
                DetectEnimy();
            }
        }
    }

    /// <summary>
    /// Skips enemies whose animator state is -1. An enemy within 4 units of home whose name does
    /// not start with "飞行蝙蝠" wins at once and ends the search. Otherwise the nearest enemy within
    /// attackRange and within 0.7 vertically is chosen. Example: same-row enemies at 5 and 3 units
    /// give the one at 3, and an enemy 3 units away but 1.0 higher is ignored. The player turns to
    /// face the target (flipX true means the target is to the right) and shoots; with no target, a
    /// shooting state returns to idle.
    /// </summary>
    private void DetectEnimy()
    {
        var enimyObjs = GameObject.FindGameObjectsWithTag("Enimy");
        float minRange = attackRange;
        GameObject attackTar = null;
        GameObject attackTargetOnRock = null;

        foreach (var obj in enimyObjs)
        {
            if (obj.GetComponent<Animator>().GetInteger("state") != -1)
            {
                if (Vector3.Distance(home.transform.position, obj.transform.position) < 4.0f && !obj.name.StartsWith("飞行蝙蝠"))
                {
                    attackTargetOnRock = obj;
                    break;
                }

                if (Mathf.Abs(obj.transform.position.y - transform.position.y) <= 0.7f)
                {
                    var dis = Vector3.Distance(transform.position, obj.transform.position);
                    if ( dis< minRange)
                    {
                        minRange = dis;
                        attackTar = obj;
                    }
                }
            }
        }

        if (attackTargetOnRock != null)
        {
            GetComponent<SpriteRenderer>().flipX = attackTargetOnRock.transform.position.x > transform.position.x;
            Shoot();
        }
        else if (attackTar != null)
        {
            GetComponent<SpriteRenderer>().flipX = attackTar.transform.position.x > transform.position.x;
            Shoot();
        }
        else
        {
            if (playerAnimator.GetInteger("state") == 2)
            {
                playerAnimator.SetInteger("state", 0);
            }
        }
    }

    public void RestoreToIdel()
    {
        playerAnimator.SetInteger("state", 0);
    }

    private void ResetPlayerColor()
    {
        playerAnimator.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Makes the body Dynamic, so gravity pulls the player down after flying.
    /// </summary>
    public void EndFlyingMode() 
    {
        vertical = 0;
        rBody = GetComponent<Rigidbody2D>();
        rBody.bodyType = RigidbodyType2D.Dynamic; // 用于模拟自由落体状态
    }

    /// <summary>
    /// flipX is true when walking right. ReleaseArrow reads the same flag, so walking direction
    /// also sets the next shot's direction.
    /// </summary>
    public void SetWalk(int changeHorizontal)
    {
        horizontal = changeHorizontal;
        if (changeHorizontal == 0)
        {
            playerAnimator.SetInteger("state", 0);
        }
        else
        {
            playerAnimator.SetInteger("state", 1);
            playerRender.flipX = horizontal > 0;
        }
    }

    /// <summary>
    /// Only sets flags and animator state 2; the arrow itself comes from ReleaseArrow.
    /// </summary>
    public void Shoot()
    {
        isShooting = true;
        isShootAnimate = true;
        playerAnimator.SetInteger("state", 2);
    }

    /// <summary>
    /// Each special arrow costs one from its UI count, and the label text must parse as an integer.
    /// If the count is already 0, this arrow keeps the special sprite without its active flag, and
    /// arrowType falls back to 0 for later shots.
    /// </summary>
    public void ReleaseArrow()
    {
        audioSource.clip = shootClip;
        audioSource.Play();
        arrow = Instantiate(arrowPrefab, this.transform.position, Quaternion.identity);
        ArrowControl control = arrow.GetComponent<ArrowControl>();
        // Facing right (flipX true) sends the arrow in direction 1, otherwise -1.
        control.horizontal = playerRender.flipX?1:-1;
        Debug.Log("arrowType============" + arrowType);
        arrow.GetComponent<SpriteRenderer>().sprite = arrowImg[arrowType];
        if(arrowType == 1)
        {
            Text txt = iceCount.GetComponent<Text>();
            int curNum = int.Parse(txt.text);
            if(curNum > 0)
            {
                curNum--;
                txt.text = curNum.ToString();
                control.isIceActive = true;
            }
            else
            {
                arrowType = 0;
            }
        }
        else if(arrowType == 2)
        {
            Text txt = fireCount.GetComponent<Text>();
            int curNum = int.Parse(txt.text);
            if (curNum > 0)
            {
                curNum--;
                txt.text = curNum.ToString();
                control.isFireActive = true;
            }
            else
            {
                arrowType = 0;
            }
        }
       
        lastShootTime = Time.time;
    }

    public void StopShoot()
    {
        isShooting = false;
    }

    /// <summary>
    /// Works only when grounded and alive. y1 is the ground's y plus the sprite height. Example:
    /// ground 0, sprite height 1.2, and isDown set: at y = 2 the player drops through the platform,
    /// while at y = 1 it jumps with force 450.
    /// </summary>
    public void Jump()
    {
        if (isGround && hp > 0)
        {
            var y1 = GameObject.Find("Ground").transform.position.y + GetComponent<SpriteRenderer>().bounds.size.y;
            if (isDown && transform.position.y > y1)
            {
                GetComponent<BoxCollider2D>().isTrigger = true;
                jumpDownTime = Time.time;
            }
            else
            {
                rBody.AddForce(Vector2.up * jumpPowder);
            }

          
            playerAnimator.SetInteger("state", 3);
            isGround = false;
        }
        
    }

    /// <summary>
    /// Damage is powder × 10. Example: a hit with powder 1, as from an "EnimyAttack" trigger,
    /// removes 10 hp. hp is clamped at 0, which picks the death clip.
    /// </summary>
    public void OnAttack(float attackPowder)
    {
        hp -= attackPowder * 10;
        if (hp <= 0)
        {
            hp = 0;
            audioSource.clip = dieClip;
        }
        else
        {
            audioSource.clip = hurtClip;
        }
        audioSource.Play();
        UpdateLife();
        showHurt = true;
        // AfterAttack, called by the hurt animation, goes back to this state.
        preState = playerAnimator.GetInteger("state");
        if (hp == 0)
        {
            playerAnimator.SetInteger("state", -1);
        }
    }

    /// <summary>
    /// Restores the state saved at the last hit, but only while alive.
    /// </summary>
    public void AfterAttack()
    {
        if (hp > 0)
        {
            if (preState == 2 && isShooting)
            {
                playerAnimator.SetInteger("state", preState);
            }
            else
            {
                playerAnimator.SetInteger("state", preState);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("====OnCollisionEnter2D===" + collision.collider.name);
        if (collision.collider.tag == "Ground")
        {
            isGround = true;
        }else if (collision.collider.tag == "Enimy")
        {
            // An enemy at exactly the player's x leaves the blocked side unchanged.
            if (collision.transform.position.x > transform.position.x)
            {
              
                collideWithEnimy = 1;
            }else if(collision.transform.position.x < transform.position.x)
            {
              
                collideWithEnimy = -1;
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            isGround = false;
        }else if (collision.collider.tag == "Enimy")
        {
            // Leaving any enemy clears the blocked side to 0.
            collideWithEnimy = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
       if(collision.transform.tag == "EnimyAttack")
        {
            OnAttack(1f);
        }
    }

    public void AfterDie()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameCtrl>().OnPlayerDie();
    }

    /// <summary>
    /// Restores full health and redraws the bar.
    /// </summary>
    public void Reborn()
    {
        hp = 100;
        UpdateLife();
    }

    /// <summary>
    /// Switches to ice arrows only if the stored data has the ice unlock flag set to 1.
    /// </summary>
    public void EnableIceArrow()
    {
        var data = new LocalData.PlayerData();
        if(data.isIceArrowEnabled == 1)
        {
            if (arrowType != 1)
            {
                Debug.Log("启用了冰箭， type=" + arrowType);
                this.arrowType = 1;
            }
        }
    }

    public void EnableFireArrow()
    {
        var data = new LocalData.PlayerData();
        if (data.isFireArrowEnabled == 1)
        {
            if (arrowType != 2)
            {
                this.arrowType = 2;
            }
        }
    }

    public void UpgradeAttack()
    {
        var data = new LocalData.PlayerData();
        data.EnhancePowder();
       
        // GameObject.Find only finds active objects, so "升级属性" must be active when this runs.
        GameObject.Find("升级属性").SetActive(false);
    }

    public void EnhanceFirePowder()
    {
        var data = new LocalData.PlayerData();
        data.EnhanceFirePowder();
    }
    public void EnhanceBombPowder()
    {
        var data = new LocalData.PlayerData();
        data.EnhanceBombPowder();

        GameObject.Find("升级属性").SetActive(false);
    }
    /// <summary>
    /// Needs the bomb unlock flag and a finished cooldown. Each throw starts a 30-second cooldown.
    /// </summary>
    public void ThrowBomb()
    {
        var data = new LocalData.PlayerData();
        if (data.isBombEnabled == 1)
        {
            if (bombActiveTimeLeft == 0)
            {
                Instantiate(bombPrefab, this.transform.position, Quaternion.identity);
                bombActiveTimeLeft = 30;
            }
        }
    }

    /// <summary>
    /// While the cooldown runs, this shows the remaining seconds and greys the bomb button. At 0 it
    /// clears the text and restores white. Example: a throw sets 30, and the button is usable again
    /// after about 30 ticks.
    /// </summary>
    private void RefreshOneSecond()
    {
        var data = new LocalData.PlayerData();
        if (data.isBombEnabled == 1)
        {
            if (bombActiveTimeLeft > 0)
            {
                bombActiveTimeLeft--;
                bombTime.GetComponent<Text>().text = bombActiveTimeLeft.ToString();
                bombBtn.GetComponent<Image>().color = new Color(0.33f, 0.33f, 0.33f);
            }
            else
            {
                bombTime.GetComponent<Text>().text = "";
                bombBtn.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            }
        }
        else
        {
            bombTime.GetComponent<Text>().text = "";
        }
    }

    /// <summary>
    /// Adds one of each unlocked special arrow that is not currently selected, up to
    /// specialArrowNum. Example: a count of 9 becomes 10, and 10 stays at 10.
    /// </summary>
    private void RefreshThreeSecond()
    {
        var data = new LocalData.PlayerData();
        if (data.isIceArrowEnabled == 1)
        {
            if (arrowType != 1)
            { 
                Text txt = iceCount.GetComponent<Text>();
                var curNum = int.Parse(txt.text);
                if (curNum < specialArrowNum)
                {
                    curNum++;
                }
                txt.text = curNum.ToString();
            }
        }
        if (data.isFireArrowEnabled == 1)
        {
            if (arrowType != 2)
            {
                Text txt = fireCount.GetComponent<Text>();
                var curNum = int.Parse(txt.text);
                if (curNum < specialArrowNum)
                {
                    curNum++;
                }
                txt.text = curNum.ToString();
            }
        }
    }
}
