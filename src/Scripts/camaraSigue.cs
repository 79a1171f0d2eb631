using UnityEngine;

public class camaraSigue : MonoBehaviour
{
    public Transform player1;
    public Transform player2;
    public bool player1b;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies x and z only, so the camera keeps its own height.
        if (player1b)
        {
            transform.position = new Vector3(player1.position.x, transform.position.y, player1.position.z);
        }
        else
        {
            transform.position = new Vector3(player2.position.x, transform.position.y, player2.position.z);
        }
    }
}
