/*
 * Logs the tag of any collider that starts or stops touching this object's 2D collider, with no
 * other effect.
 */
using UnityEngine;

public class CollideListener : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("====Listener OnCollisionEnter2D==="+collision.collider.tag);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("====Listener OnCollisionExit2D==="+collision.collider.tag);

    }
}
