/*
 * Loads the MenuPrincipal scene, then destroys the GameObject stored in objetos.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class VolverMenu : MonoBehaviour
{
    public GameObject objetos;
    public void VolverAlMenu()
    {
        SceneManager.LoadScene("MenuPrincipal");
        Destroy(objetos);
    }
}
