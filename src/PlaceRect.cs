using UnityEngine;

public class PlaceRect : MonoBehaviour
{
    // Start is called before the first frame update
    public int type;
    /// <summary>
    /// A new slot starts unoccupied.
    /// </summary>
    public bool isOccupied = false;
    public GameObject trap;
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
