/*
 * Keeps this GameObject alive across scene loads with DontDestroyOnLoad.
 */
using UnityEngine;

public class PasarEscena : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
