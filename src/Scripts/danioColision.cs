/*
 * The attack hitbox on a player's colider. Each frame it copies the owner's current danio. On a
 * trigger, it damages the other player only when bossVivo is false, and damages a boss component
 * on any object tagged serpiente.
 */
using UnityEngine;

public class danioColision : MonoBehaviour
{
    public Dinosaurio dinoPropio;
    public Dinosaurio dinoEnemigo;
    public int danio;

    public bool bossVivo;
    // Start is called before the first frame update
    void Awake()
    {
        // Player-versus-player damage stays off until the boss or transicionEscena sets bossVivo
        // to false.
        bossVivo = true;
        dinoEnemigo = null;
    }

    // Update is called once per frame
    void Update()
    {
        danio = dinoPropio.danio;
    }

    private void OnTriggerEnter(Collider otro)
    {
        
        if (dinoPropio.player1 == true && otro.CompareTag("player2") && bossVivo == false)
        {
            dinoEnemigo = otro.gameObject.GetComponent<Dinosaurio>();
            dinoEnemigo.vida -= danio;
            
        }
        if (dinoPropio.player2 == true && otro.CompareTag("player1") && bossVivo == false)
        {
            dinoEnemigo = otro.gameObject.GetComponent<Dinosaurio>();
            dinoEnemigo.vida -= danio;
        }

        if (otro.gameObject.CompareTag("serpiente"))
        {
            boss bossEnemigo = otro.gameObject.GetComponent<boss>();
            bossEnemigo.vida -= danio;
        }
    }
}
