/*
 * Sets off an arrow rain once the Player enters this object's trigger. The rain arrows are spawned
 * around the position of an object found by name, and this object then removes itself.
 */
using UnityEngine;

public class CallBatchFire : MonoBehaviour
{
    public GameObject arrowPrefab;
    private GameObject game;
    //箭雨起始的位置
    private Vector3 startPoint;
    //起始射出点
    private GameObject FirePoint;
    private Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        game = GameObject.Find("Main Camera");
        this.FirePoint = GameObject.Find("金币");
        startPoint = FirePoint.transform.position;
        
        direction = new Vector3(0,0,-36.323f);
    }

    //生成箭雨
    void GenerateArrow()
    {
        // Scans a 10 by 31 grid: j shifts each spot diagonally by 0.5 per step, and i pushes each
        // row further left by a random 1 to 2 units. The integer Random.Range(1, 10) yields 1 to
        // 9, so about 7 in 9 spots get an arrow, tilted by -36.323 degrees about world z.
        for (int i = 0; i < 10; i++)
        {
            for (int j = -20; j <= 10; j++)
            {
                float r= Random.Range(1, 2f);
                Debug.Log("r==========="+r);
                Vector3 arrowPos = startPoint - new Vector3(0.5f*j, 0.5f*j, 0) + new Vector3(-r*i, 0, 0);
                float random = Random.Range(1, 10);
                if (random <= 7)
                {
                    GameObject arrow = Instantiate(arrowPrefab, arrowPos, Quaternion.identity);
                    arrow.transform.Rotate(direction, Space.World);
                }
            }
           
        }
        GameCtrl ctrl = GameObject.Find("Main Camera").GetComponent<GameCtrl>();
        ctrl.PlayAudioByName("箭雨");
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("弓箭雨碰到了：" + collision.transform.tag);
        if (collision.transform.tag.Equals("Player"))
        {
            GenerateArrow();
        }
    }
}
