/*
 * Logs every 2D trigger contact that enters or leaves this object's collider, with the other
 * object's name. It then checks the other object's tag: Player or PlayerHome on entry, JumpPoint
 * on exit.
 */
using UnityEngine;

public class EnimyAttackControl : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("进入攻击范围"+collision.transform.name);
        // The tag comparison uses string equality, so it is exact and case-sensitive.
        if (collision.transform.tag == "Player")
        {//如果碰撞到“Player”
            
        }
        else if (collision.transform.tag == "PlayerHome")
        {
            
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("离开攻击范围:" + collision.transform.name);
        if (collision.transform.tag == "JumpPoint")
        {
            
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
      
    }
}
