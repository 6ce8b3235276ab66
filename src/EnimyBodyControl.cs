using UnityEngine;

/// <summary>
/// Carries no behaviour; Start and Update are empty.
/// </summary>
public class EnimyBodyControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
