using UnityEngine;

/// <summary>
/// The flying mount held by NewMoveContrl. It faces the way the archer faces.
/// </summary>
public class FlyDemon : MonoBehaviour
{
    public void SetFace()
    {
        // flipX true means facing right, as on the archer.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GetComponent<SpriteRenderer>().flipX = player.GetComponent<SpriteRenderer>().flipX;
    }
}
