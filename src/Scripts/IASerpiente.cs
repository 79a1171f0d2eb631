/*
 * A snake enemy that follows one of the two players on the NavMesh. It picks the player at random
 * and switches when that target is gone. It walks while farther than 10 units, stops inside that
 * range, and there subtracts danio from the target's vida once per second. It destroys itself when
 * vida reaches 0 or less.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class IASerpiente : MonoBehaviour
{
    public NavMeshAgent nav;
    public Transform player1;
    public Transform player2;

    public Transform objetivo;

    public int aux;
    public float distancia;

    public Animation anim;
    public int danio;
    public string animacionAtaque;
    public string animacionCaminar;
    public float contador;
    private Dinosaurio din;

    public int vida;

    public AudioSource audVeneno;
    public AudioClip sonidoVeneno;

    // Start is called before the first frame update
    void Start()
    {
        player1 = GameObject.FindGameObjectWithTag("player1").GetComponent<Transform>();
        player2 = GameObject.FindGameObjectWithTag("player2").GetComponent<Transform>();
        // 0 means player1 and 1 means player2, because the int upper bound is excluded.
        aux = Random.RandomRange(0, 2);
    }

    // Update is called once per frame
    void Update()
    {
        if (vida > 0)
        {
            ElegirPlayer();
            DistanciaMovimiento();
            Ataque();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void ElegirPlayer()
    {
        // A new random pick happens only when the current target is null, for example after
        // Destroy. A missing player forces the other one as the target.
        if (objetivo == null)
        {
            aux = Random.RandomRange(0, 2);
        }
        if (player1 == null)
        {
            aux = 1;
        }
        if (player2 == null)
        {
            aux = 0;
        }

        if (aux == 0)
        {
            objetivo = player1;

        }

        if (aux == 1)
        {
            objetivo = player2;
        }


        nav.destination = objetivo.position;
    }

    void DistanciaMovimiento()
    {
        distancia = Vector3.Distance(transform.position, objetivo.position);
        // Outside 10 units the snake walks at speed 7; within 10 units it stops and Ataque takes
        // over.
        if (distancia > 10)
        {
            nav.speed = 7;
            anim.Play(animacionCaminar);
        }
        else
        {
            nav.speed = 0;
        }
    }

    void Ataque()
    {
        if (distancia <= 10)
        {
            // contador counts seconds and is reset after each hit. With danio 5, the target loses
            // 5 vida per second while in range.
            contador += 1 * Time.deltaTime;

            if (contador >= 1f)
            {
                anim.Play(animacionAtaque);
                din = objetivo.gameObject.GetComponent<Dinosaurio>();
                audVeneno.PlayOneShot(sonidoVeneno);
                din.vida -= danio;
                contador = 0;
            }
        }
    }
}
