using UnityEngine;

public class HideFinger : MonoBehaviour
{
    private float timer;
    private int cnt;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void runTimeAdd()
    {
        cnt++;
    }

    // Update is called once per frame
    void Update()
    {
        // Self-destructs on the fifth runTimeAdd call, since cnt > 4 first holds when cnt is 5.
        if (cnt > 4)
        {
            Destroy(gameObject);
        }
    }
}
