/*
 * Stores the stat bonus a crate gives each player and lets the player who took the crate either
 * keep it or pass it to the other player. cajas writes the bonus into the player-1 or player-2
 * fields, sets agarroCajap1 or agarroCajap2, and shows that player's canvas. Update then waits for
 * a key: J keeps player 1's bonus, K gives it to player 2, F gives player 2's bonus to player 1,
 * and G keeps it. Player1 and Player2 add the stored values to the Dinosaurio stats and zero them.
 * The flag is cleared after each choice, so a crate allows one choice.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControlGeneral : MonoBehaviour
{
    public Camera camara;
    

    public Dinosaurio player1;
    public Dinosaurio player2;

    public Canvas cv;
    public Canvas cv2;

    public Image danioImagen;
    public Image vidaImagen;
    public Image criticoImagen;

    public Image danioImagenp2;
    public Image vidaImagenp2;
    public Image criticoImagenp2;

    public int danio;
    public int critico;
    public int vida;
    public int velocidad;

    public int daniop2;
    public int criticop2;
    public int vidap2;
    public int velocidadp2;

    public bool agarroCajap1;
    public bool agarroCajap2;

    void Start()
    {
        agarroCajap1 = false;
        agarroCajap2 = false;
        danioImagen.enabled = false;
        vidaImagen.enabled = false;
        criticoImagen.enabled = false;

        danioImagenp2.enabled = false;
        vidaImagenp2.enabled = false;
        criticoImagenp2.enabled = false;

        // The scene must contain objects tagged player1 and player2, each carrying a Dinosaurio;
        // otherwise the GetComponent call has no object to run on.
        player1 = GameObject.FindGameObjectWithTag("player1").GetComponent<Dinosaurio>();
        player2 = GameObject.FindGameObjectWithTag("player2").GetComponent<Dinosaurio>();

    }
    void Update()
    {
        if (player1.player1 == true && Input.GetKeyDown(KeyCode.J) && agarroCajap1 == true)
        {
            Player1();
            agarroCajap1 = false;
        }
        if (player1.player1 == true && Input.GetKeyDown(KeyCode.K) && agarroCajap1 == true)
        {
            // Every stored player-1 value is moved into player 2's fields before Player2 applies
            // them. For example, danio 5 and daniop2 0 become danio 0 and daniop2 5. cv is hidden
            // here because Player2 only hides cv2.
            Pasar(ref danio, ref daniop2);
            Pasar(ref critico, ref criticop2);
            Pasar(ref vida, ref vidap2);
            Pasar(ref velocidad, ref velocidadp2);
            Player2();
            cv.enabled = false;
            agarroCajap1 = false;
        }

        // This mirrors the K branch: player 2's stored values go to player 1, and Player1 applies
        // them.
        if(player2.player2 == true && Input.GetKeyDown(KeyCode.F) && agarroCajap2 == true)
        {
            Pasar(ref daniop2, ref danio);
            Pasar(ref criticop2, ref critico);
            Pasar(ref vidap2, ref vida);
            Pasar(ref velocidadp2, ref velocidad);
            Player1();
            cv2.enabled = false;
            agarroCajap2 = false;
        }
        if (player2.player2 == true && Input.GetKeyDown(KeyCode.G) && agarroCajap2 == true)
        {
            Player2();
            agarroCajap2 = false;
        }
    }

    /// <summary>
    /// Adds the source into the target, then zeroes the source, so a value is never counted twice.
    /// Both parameters are ref, so the fields themselves change. Example: de 3 and a 2 become de 0
    /// and a 5.
    /// </summary>
    void Pasar(ref int de, ref int a)
    {
        a += de;
        de = 0;
    }

    /// <summary>
    /// Each stored value is added even when it is zero or negative, but its icon is shown only when
    /// the value is positive. Every field is reset to 0 afterwards.
    /// </summary>
    public void Player1()
    {

        if (danio > 0)
        {
            player1.danioMinimo += danio;
            danioImagen.enabled = true;
            danio = 0;
        }
        else
        {
            player1.danioMinimo += danio;
            danio = 0;
        }

        if (critico > 0)
        {
            player1.critico += critico;
            criticoImagen.enabled = true;
            critico = 0;
        }
        else
        {
            player1.critico += critico;
            critico = 0;
        }

        if (vida > 0)
        {
            player1.vida += vida;
            vidaImagen.enabled = true;
            vida = 0;
        }
        else
        {
            player1.vida += vida;
            vida = 0;
        }
        // Speed is added to all three speed fields because Dinosaurio.moverse sets velocidad again
        // each frame from velocidadNormal or velocidadCorrer.
        if (velocidad > 0)
        {
            player1.velocidad += velocidad;
            player1.velocidadNormal += velocidad;
            player1.velocidadCorrer += velocidad;
            velocidad = 0;
        }
        else
        {
            player1.velocidad += velocidad;
            player1.velocidadNormal += velocidad;
            player1.velocidadCorrer += velocidad;
            velocidad = 0;
        }
        cv.enabled = false;

    }
    /// <summary>
    /// Same steps as Player1, using player 2's fields and icons, and hiding cv2.
    /// </summary>
    public void Player2()
    {

        if (daniop2 > 0)
        {
            player2.danioMinimo += daniop2;
            danioImagenp2.enabled = true;
           daniop2 = 0;
        }
        else
        {
            player2.danioMinimo += daniop2;
            daniop2 = 0;
        }
        if (criticop2 > 0)
        {
            player2.critico += criticop2;
            criticoImagenp2.enabled = true;
             criticop2 = 0;
        }
        else {
            player2.critico += criticop2;
            criticop2  = 0;
        }
        if (vidap2 > 0)
        {
            player2.vida += vidap2;
            vidaImagenp2.enabled = true;
            vidap2 = 0;
        }
        else
        {
            player2.vida += vidap2;
            vidap2 = 0;
        }
        if (velocidadp2 > 0)
        {
            player2.velocidad += velocidadp2;
            player2.velocidadNormal += velocidadp2;
            player2.velocidadCorrer += velocidadp2;
            velocidadp2 = 0;
        }
        else
        {
            player2.velocidad += velocidadp2;
            player2.velocidadNormal += velocidadp2;
            player2.velocidadCorrer += velocidadp2;
            velocidadp2 = 0;
        }
        cv2.enabled = false;

    }
}
