/*
 * Moves a short-lived projectile right at 5 units per second and destroys it after 1.8 seconds,
 * about 9 units; its triggers damage Enimy-tagged targets by powder and destroy EnimyAttack-tagged
 * ones.
 */
using UnityEngine;

public class RebornFireControl : MonoBehaviour
{
    float powder = 100;
    float moveSpeed = 5;
    float time = 0;
    void Start()
    {
        
    }
    void Update()
    {
        this.transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
        time += Time.deltaTime;
        if (time > 1.8f) {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("怪物被金光照射:" + collision.transform.name);

        if (collision.transform.tag == "Enimy")
        {
            // Relies on every Enimy-tagged object carrying a BaseEnimy component.
            collision.gameObject.GetComponent<BaseEnimy>().OnAttack(powder);
        }
        else if (collision.transform.tag == "EnimyAttack")
        {
            Destroy(collision.gameObject);
        }
    }
}
