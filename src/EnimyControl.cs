/*
 * Enemy built on BaseEnimy. Start caches its animator, rigidbody and audio source and the objects
 * tagged Player and PlayerHome, then sets the attack distance to 4. Fire plays the attack clip and
 * spawns a bullet aimed at attackTarget.
 */
using UnityEngine;

/// <summary>
/// 挂载到Enimy2D/Enimy1上
/// </summary>
public class EnimyControl : BaseEnimy
{
    public GameObject bullet;
    //////////////状态机的状态参数
    protected int STATE_PREPARE_ATTACK = 3; //准备攻击阶段

    private float DELTA_ATTACK_TIME = 3f;

    private void Start()
    {
        enimyAnimator = GetComponent<Animator>();
        rBody = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerHome = GameObject.FindGameObjectWithTag("PlayerHome");
        audioSource = GetComponent<AudioSource>();
        attackDistance = 4f;
    }

    public void Fire()
    {
        audioSource.clip = attackClip;
        audioSource.Play();
        // The target is written onto the bullet prefab itself before Instantiate, so each new copy
        // carries it into its own Start.
        bullet.GetComponent<EnimyBullet>().targetObj = attackTarget;
        //设置子弹的位置在敌人前方一点点
        Vector3 pos = this.transform.position;
        // The bullet spawns 0.5 units below the enemy's centre.
        pos += new Vector3(0, -0.5f, 0);
        //实例化一个物体，类似于复制，创建一个子弹
        Instantiate(bullet, pos, Quaternion.identity);
    }
}
