/*
 * A boss that follows the nearer living player on the NavMesh. It attacks once every 1.5 s while
 * within nav.stoppingDistance. Dinosaurio.Morir sets vivop1 and vivop2 when a player dies, so the
 * boss then targets the survivor. When vida drops to 0 or below, it marks the boss dead in
 * transicionEscena and in both danioColision hitboxes, then deactivates itself. Hitboxes damage it
 * through objects tagged serpiente.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class boss : MonoBehaviour
{
    public NavMeshAgent nav;
    public Transform player1;
    public Transform player2;

    public bool vivop1;
    public bool vivop2;
    public Transform objetivo;

    public int aux;
    public float distancia;
    public float distanciap1;
    public float distanciap2;

    public Animation anim;
    public int danio;
    public string animacionAtaque;
    public float contador;
    private Dinosaurio din;

    public int vida;

    public danioColision dcp1;
    public danioColision dcp2;

    public AudioSource audPegar;
    public AudioClip sonidoPegar;

    
    public transicionEscena tS;
    // Start is called before the first frame update
    void Start()
    {
        vivop1 = true;
        vivop2 = true;
        objetivo = null;
        player1 = GameObject.FindGameObjectWithTag("player1").GetComponent<Transform>();
        
        player2 = GameObject.FindGameObjectWithTag("player2").GetComponent<Transform>();
        aux = Random.RandomRange(0, 2);
        // The distances are measured before the first ElegirPlayer call so it has values to
        // compare.
        distanciap1 = Vector3.Distance(transform.position, player1.position);
        distanciap2 = Vector3.Distance(transform.position, player2.position);
        ElegirPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        // The distances are refreshed only while both players are alive, since only then does
        // ElegirPlayer compare them.
        if (vivop1 == true && vivop2 == true)
        {
            distanciap1 = Vector3.Distance(transform.position, player1.position);
            distanciap2 = Vector3.Distance(transform.position, player2.position);
        }

        if (vida > 0)
        {
            // Each frame schedules a new target choice three seconds later, so the target follows
            // the distances with a three-second delay.
            Invoke("ElegirPlayer",3);
            DistanciaMovimiento();
            Ataque();
        }
        else
        {
            tS.bossvivo = false;
            dcp1.bossVivo = false;
            dcp2.bossVivo = false;
            gameObject.SetActive(false);
        }
    }

    void ElegirPlayer()
    {
        if (vivop1 == true && vivop2 == true)
        {
            // When the two distances are equal, neither branch runs and the previous target is
            // kept.
            if (distanciap1 > distanciap2)
            {
                objetivo = player2;

            }

            if (distanciap1 < distanciap2)
            {
                objetivo = player1;
            }
        }
        else if (vivop1 == true)
        {
            objetivo = player1;
        }
        else if (vivop2 == true)
        {
            objetivo = player2;
        }


        nav.destination = objetivo.position;
    }

    void DistanciaMovimiento()
    {
        distancia = Vector3.Distance(transform.position, objetivo.position);
        if (distancia > 10)
        {
            nav.speed = 7;

        }
        else
        {
            nav.speed = 0;
        }
    }

    void Ataque()
    {
        // The attack range is nav.stoppingDistance, which is separate from the 10-unit distance at
        // which movement stops.
        if (distancia <= nav.stoppingDistance)
        {
            contador += 1 * Time.deltaTime;

            if (contador >= 1.5f)
            {
                anim.Play(animacionAtaque);
                din = objetivo.gameObject.GetComponent<Dinosaurio>();
                audPegar.PlayOneShot(sonidoPegar);
                din.vida -= danio;
                contador = 0;
            }
        }
    }
}
