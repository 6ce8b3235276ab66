using UnityEngine;

public class ArrowOnPick : MonoBehaviour
{
    public GameObject lightObj;
    
    // Start is called before the first frame update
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
        // Only contact with the player removes the pickup, together with its separate light
        // object.
        if (collision.collider.tag == "Player")
        {
            Destroy(this.gameObject);
            Destroy(lightObj);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("====Listener OnCollisionExit2D==="+collision.collider.tag);
    }
}
