using UnityEngine;
using UnityEngine.AI;
public class enemigo : MonoBehaviour
{
    public NavMeshAgent nav;
    public Transform player1;

    public Transform player2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Always chases player2 at speed 6 and turns to face it.
        nav.destination = player2.position;
        nav.speed = 6;

        transform.LookAt(player2);
    }
}
