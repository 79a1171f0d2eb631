/*
 * Menu button actions: three load a scene by name, and salir quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class botonesMenu : MonoBehaviour
{
    public void Plai()
    {
        SceneManager.LoadScene("escena");
    }

    public void Instrucciones()
    {
        SceneManager.LoadScene("Instrucciones");
    }
    public void atras()
    {
        SceneManager.LoadScene("MenuPrincipal");
    }
    public void salir()
    {
        Application.Quit();
    }
}
