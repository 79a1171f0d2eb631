/*
 * A crate pickup. On touch by either player, it writes its flagged bonuses into that player's
 * stored fields on ControlGeneral, replacing any earlier value. It then shows that player's choice
 * canvas, sets the grab flag ControlGeneral checks, plays a sound and destroys the three crate
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class cajas : MonoBehaviour
{
    public Canvas cv;
    public Canvas cv2;
    public ControlGeneral cg;
    public AudioSource aud;
    public AudioClip sonidoCajas;

    public int vida;
    public int danio;
    public int critico;
    public int velocidad;


    public bool vidab;
    public bool daniob;
    public bool criticob;
    public bool velocidadb;

    public GameObject cajaM;
    public GameObject cajaB;
    public GameObject cajaN;

    // Start is called before the first frame update
    void Start()
    {
        // The canvases and ControlGeneral are found by tag because the crates are created at
        // runtime by spawns.
        cv = GameObject.FindGameObjectWithTag("cv").GetComponent<Canvas>();
        cv2 = GameObject.FindGameObjectWithTag("cv2").GetComponent<Canvas>();

        cg = GameObject.FindGameObjectWithTag("controlGeneral").GetComponent<ControlGeneral>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider otro)
    {
        if (otro.CompareTag("player1"))
        {
            if (vidab == true)
            {
                // Only fields whose bool is set are written, so a crate can give any mix of life,
                // damage, critical and speed.
                cg.vida = vida;
            }
            if (daniob == true)
            {
                cg.danio = danio;
            }
            if (criticob == true)
            {
                cg.critico = critico;
            }
            if (velocidadb == true)
            {
                cg.velocidad = velocidad;
            }
            cv.enabled = true;
            cg.agarroCajap1 = true;
            aud.PlayOneShot(sonidoCajas);
            Destroy(cajaB);
            Destroy(cajaN);
            Destroy(cajaM);
        }
        if (otro.CompareTag("player2"))
        {
            if (vidab == true)
            {
                cg.vidap2 = vida;
            }
            if (daniob == true)
            {
                cg.daniop2 = danio;
            }
            if (criticob == true)
            {
                cg.criticop2 = critico;
            }
            if (velocidadb == true)
            {
                cg.velocidadp2 = velocidad;
            }
            // ControlGeneral accepts the F and G keys only once agarroCajap2 is true.
            cv2.enabled = true;
            cg.agarroCajap2 = true;
            aud.PlayOneShot(sonidoCajas);
            Destroy(cajaB);
            Destroy(cajaN);
            Destroy(cajaM);
        }
    }
}
