// Stand-in for Unity's navigation: the agent walks its object straight to the destination, with no mesh.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    public Vector3 destination;
    public float speed;
    public float stoppingDistance;

    void Update()
    {
        float distancia = Vector3.Distance(destination, transform.position);
        if (distancia > stoppingDistance)
        {
            // Unlike Unity's agent, this one never turns the object.
            transform.position = transform.position + (destination - transform.position) * (System.Math.Min(speed * Time.deltaTime, distancia - stoppingDistance) / distancia);
        }
    }
}
