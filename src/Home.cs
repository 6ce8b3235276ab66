/*
 * Loses one life each time a tag "Enimy" object reaches the home trigger. That object is destroyed
 * and reported to GameCtrl as a death. OnAttack updates the life label, plays its animation, and
 * pauses the game with the lose window when lives reach zero.
 */
using UnityEngine;

public class Home : MonoBehaviour
{
    public GameObject loseGameWin;
    public GameObject fire;
    public GameObject homeLife;

    /// <summary>
    /// Five lives by default, so the fifth enemy to arrive ends the game.
    /// </summary>
    public int hp = 5;
    // Start is called before the first frame update
    void Start()
    {
        homeLife = GameObject.Find("homeLife");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Enimy")
        {
            OnAttack();
            Destroy(collision.gameObject); 

           GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameCtrl>().OnEnimyDie();
        }
    }

    public void OnAttack()
    {
        hp--;
        GameObject.Find("Main Camera").GetComponent<GameCtrl>().PlayAudioByName("怪物进洞");
      
        homeLife.GetComponent<UnityEngine.UI.Text>().text = hp.ToString();

        homeLife.GetComponent<UnityEngine.Animation>().Play();

        if (hp == 0)
        {
            // A time scale of 0 stops all scaled time, which freezes gameplay while the lose
            // window is shown.
            Time.timeScale = 0;
            loseGameWin.SetActive(true);
        }
    }
}
