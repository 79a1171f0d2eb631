/*
 * After 0.2 s, places one randomly chosen crate combination at cajas1 and another at cajas2. The
 * int upper bound is excluded, so every array index is valid.
 */
using UnityEngine;

public class spawns : MonoBehaviour
{
    public GameObject[] combinacionesCajas;
    public Transform cajas1;
    public Transform cajas2;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("instanciar",0.2f);
    }

    void instanciar()
    {
        Instantiate(combinacionesCajas[Random.RandomRange(0, combinacionesCajas.Length)], cajas1.position, cajas1.rotation);
       
        Instantiate(combinacionesCajas[Random.RandomRange(0, combinacionesCajas.Length)], cajas2.position, cajas2.rotation);
    }
}
