/*
 * Controls one player character, chosen by the player1 or player2 flag. FixedUpdate refreshes the
 * life display, moves the character from input, checks for death and raises stats back to their
 * minimums. Update handles the attack: it rolls a damage value between danioMinimo and critico and
 * turns on the colider hitbox for one second; danioColision reads danio from there. On death, it
 * tells the boss that this player is gone, shows the game-over object and the other player's menu
 * object, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class Dinosaurio : MonoBehaviour
{
    public float velocidad;
    public float velocidadCorrer;
    public float velocidadNormal;
    public Rigidbody rb;

    public bool player1;
    public bool player2;

    public float velocidadMovimiento;
    public bool puedeMover;

    public GameObject colider;
   
    public int danio;
    public int danioMinimo;
    public int critico;
    public int vida;
    public bool puedeAtacar;

    public Canvas cv;
    public Canvas cv2;

    public ControlGeneral cg;
    public Animation anim;

    public string animacionCaminar;

    public Slider slid;

    public Text numeroVida;

    public AudioSource audCaminarp1;
    public AudioSource audAtacarp1;
    public AudioSource audMuertep1;
    public AudioClip Sonidocaminar;
    public AudioClip sonidoDragonGolpe;
    public AudioClip sonidoDragonMuerte;

    public AudioSource audCaminarp2;
    public AudioSource audAtacarp2;
    public AudioSource audMuertep2;
    public AudioClip SonidocaminarFantasma;
    public AudioClip sonidoGolpeFantasma;
    public AudioClip sonidoMuerteFantasma;

    public float cont;
    public float cont2;

    public boss bsScript;

    public GameObject gameover1;
    public GameObject gameover2;

    public GameObject volverMenup1;
    public GameObject volverMenup2;


    // Start is called before the first frame update
    void Start()
    {
        // The hitbox stays off until an attack turns it on.
        colider.SetActive(false);
        puedeMover = true;
        cv.enabled = false;
        cv2.enabled = false;
        puedeAtacar = true;
        // Starting damage, used before the first roll in Critico.
        danio = 10;

    }

    void FixedUpdate()
    {

        numeroVida.text = vida.ToString();
        HUD();
        moverse();
        Morir();
        StatsBasicos();
    }

    void Update()
    {
        ataqueNormal();
    }

    void Critico()
    {
        // The int overload excludes the upper bound, so with danioMinimo 10 and critico 15 the
        // damage is 10 to 14.
        danio = Random.RandomRange(danioMinimo, critico);

    }
    void moverse()
    {
        if (player1 == true)
        {
            // Player 1 uses the Horizontal and Vertical axes and runs with I. Player 2 uses
            // Horizontal2 and Vertical2 and runs with B.
            float giro = Input.GetAxis("Horizontal");
            float avance = Input.GetAxis("Vertical");

            if (Input.GetKey(KeyCode.I))
            {
                // velocidad is overwritten every frame, so a lasting speed change must go through
                // velocidadNormal or velocidadCorrer.
                velocidad = velocidadCorrer;
            }
            else
            {
                velocidad = velocidadNormal;
            }
            if (avance != 0)
            {
                transform.Translate(Vector3.forward * avance * velocidad * Time.deltaTime);

                anim.Play(animacionCaminar);
                audCaminarp1.clip = Sonidocaminar;

                // cont counts seconds spent moving. A footstep plays every 0.5 s for player 1 and
                // every 1 s for player 2.
                cont += 1 * Time.deltaTime;
               

                if (cont > 0.5)
                {
                    audCaminarp1.PlayOneShot(Sonidocaminar);
                    cont = 0;
                }
    
            }
            // The turn is giro times velocidadMovimiento degrees each physics step, with no
            // Time.deltaTime factor.
            transform.Rotate(new Vector3(0, giro * velocidadMovimiento, 0));
        }
        if (player2 == true)
        {
            float giro = Input.GetAxis("Horizontal2");
            float avance = Input.GetAxis("Vertical2");

            if (Input.GetKey(KeyCode.B))
            {
                velocidad = velocidadCorrer;
            }
            else
            {
                velocidad = velocidadNormal;
            }
            if (avance != 0)
            {
                // The factor -1 reverses the axis for player 2, so a positive Vertical2 value
                // moves along the character's local back direction.
                transform.Translate(Vector3.forward * avance * velocidad * -1 * Time.deltaTime);
                anim.Play(animacionCaminar);

                cont2 += 1 * Time.deltaTime;

                if(cont2 > 1)
                {
                    audCaminarp2.PlayOneShot(SonidocaminarFantasma);
                    cont2 = 0;
                }
                
            }
            transform.Rotate(new Vector3(0, giro * velocidadMovimiento, 0));
        }
    }
    void ataqueNormal()
    {
        // P attacks for player 1 and C for player 2. puedeAtacar blocks another attack until
        // DesactivarCollider runs one second later.
        if (player1 == true && Input.GetKeyDown(KeyCode.P) && puedeAtacar == true)
        {
            Critico();
            colider.SetActive(true);
            Invoke("DesactivarCollider", 1);
            puedeAtacar = false;
            audAtacarp1.PlayOneShot(sonidoDragonGolpe);
        }
        if (player2 == true && Input.GetKeyDown(KeyCode.C) && puedeAtacar == true)
        {
            puedeAtacar = false;
            Critico();
            colider.SetActive(true);
            Invoke("DesactivarCollider", 1);
            audAtacarp2.PlayOneShot(sonidoGolpeFantasma);
        }
    }
    /// <summary>
    /// Invoke finds this method by its name as a string, so renaming the method breaks the attack
    /// cooldown.
    /// </summary>
    void DesactivarCollider()
    {
        colider.SetActive(false);
        puedeAtacar = true;
    }
    /// <summary>
    /// vida is held at 0. Setting the boss's vivop flag makes the boss target only the surviving
    /// player. The other player's return-to-menu object is shown.
    /// </summary>
    void Morir()
    {
        if(vida <= 0 && player1 == true)
        {
            vida = 0;
            audMuertep1.PlayOneShot(sonidoDragonMuerte);
            bsScript.vivop1 = false;
            gameover1.SetActive(true);
            volverMenup2.SetActive(true);
            Destroy(gameObject);
        }
        if(vida <= 0 && player2 == true)
        {
            vida = 0;
            audMuertep2.PlayOneShot(sonidoMuerteFantasma);
            bsScript.vivop2 = false;
            gameover2.SetActive(true);
            volverMenup1.SetActive(true);
            Destroy(gameObject);
            
        }
    }

    /// <summary>
    /// Minimums are danioMinimo 10, velocidad 8 and critico 15, so the Critico range is never empty
    /// at these values.
    /// </summary>
    void StatsBasicos()
    {
        if(danioMinimo < 10)
        {
            danioMinimo = 10;
        }
        if(velocidad < 8)
        {
            velocidad = 8;
        }
        if(critico < 15)
        {
            critico = 15;
        }
    }

    void HUD()
    {
        slid.value = vida;
        numeroVida.text = vida.ToString();
    }
}
