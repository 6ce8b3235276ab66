using UnityEngine;

public class FeiBiaoShoot : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves right in world space at speed units per second; scaling by deltaTime keeps travel
        // independent of frame rate.
        transform.position += new Vector3(speed * Time.deltaTime , 0, 0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("检测到" + collision.transform.name);
        // Tag must match "Enimy" exactly; other triggers only log and the dart continues.
        if (collision.transform.tag == "Enimy") {
            collision.gameObject.GetComponent<BaseEnimy>().OnAttack(powder);
            Destroy(gameObject);
        }
    }

    private float speed = 4;
    public float powder = 1;
}
