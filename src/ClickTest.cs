using UnityEngine;

public class ClickTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Only logs. Unity needs a Collider on this object to send mouse events.
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log("========OnMouseDown===");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
