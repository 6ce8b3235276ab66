using UnityEngine;

public class EnlargeShow : MonoBehaviour
{
    void Start()
    {
        transform.localScale = new Vector3(0.1f, 0.1f, 1);
 
    }
 
    void FixedUpdate()
    {
        if (transform.localScale.x < 1)
        {
            // The scale tracks seconds since the level loaded, not since this object appeared, and
            // stops growing at 1.
            float scale = Mathf.Min(Time.timeSinceLevelLoad, 1);
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
