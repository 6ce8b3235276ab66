using UnityEngine;

public class ReadyControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Destroys the whole panel object, not just this component, so every later reference to the
    /// panel sees a destroyed object.
    /// </summary>
    public void hide() {
        Destroy(this.gameObject);

    }
}
