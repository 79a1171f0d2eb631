/*
 * Once bossvivo is false, schedules CambiarEscena four seconds later. That method allows player
 * damage on both hitboxes, loads escena2 and disables this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class transicionEscena : MonoBehaviour
{
    public bool bossvivo;
    public danioColision danioCP1;
    public danioColision danioCP2;
    void Awake()
    {
        bossvivo = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (bossvivo == false)
        {
           
            Invoke("CambiarEscena",4);
        }
    }

    void CambiarEscena()
    {
        danioCP1.bossVivo = false;
        danioCP2.bossVivo = false;
        SceneManager.LoadScene("escena2");
        enabled = false;

    }
}
