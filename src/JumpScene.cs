using UnityEngine;

public class JumpScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the A key is held, not just on the press.
        if (Input.GetKey("a"))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
        }
    }
}
