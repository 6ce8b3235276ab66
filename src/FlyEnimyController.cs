/*
 * Flying enemy that caches its components and the objects tagged Player and PlayerHome on start,
 * and spawns the bullet prefab at its own position, unrotated, whenever Fire is called.
 */
using UnityEngine;

public class FlyEnimyController : BaseEnimy {
    
    void Start()
    {
        enimyAnimator = GetComponent<Animator>();
        rBody = GetComponent<Rigidbody2D>();
        // Tag lookups return null when no active object carries the tag.
        player = GameObject.FindGameObjectWithTag("Player");
        playerHome = GameObject.FindGameObjectWithTag("PlayerHome");

        audioSource = GetComponent<AudioSource>();
        
    }
    public GameObject bullet;
    public void Fire()
    {
        Instantiate(bullet, transform.position, Quaternion.identity);
        
    }

    protected int STATE_PREPARE_ATTACK = 3;
    private float DELTA_ATTACK_TIME = 3;
}
