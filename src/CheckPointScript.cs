using UnityEngine;

public class CheckPointScript : MonoBehaviour
{
    public bool isInCheck = false;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider a)
    {
        // Other colliders are ignored; only objects tagged "Ball" change the flag.
        if (a.tag == "Ball" )
        {
            isInCheck = true;
        }
    }

    void OnTriggerExit(Collider a)
    {
        if (a.tag == "Ball" )
        {
            isInCheck = false;
        }
    }

    /// <summary>
    /// Re-sets the flag every physics step, so one ball leaving does not clear it while another
    /// ball is still inside.
    /// </summary>
    void OnTriggerStay(Collider a)
    {
        if (a.tag == "Ball" )
        {
            isInCheck = true;
        }
    }
}
