// Stand-in for the Unity engine: the frame, the scenes, the clock, the dice, the keyboard and the exit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Motor
{
    public static List<GameObject> objetos = new List<GameObject>();
    public static Dictionary<string, Action> escenas = new Dictionary<string, Action>();
    public static string escena;
    public static string escenaNueva;
    public static int fotograma;
    public static bool salir;
    public static List<GameObject> destruir = new List<GameObject>();
    public static List<(MonoBehaviour script, string metodo, int fotograma)> invocaciones = new List<(MonoBehaviour script, string metodo, int fotograma)>();
    public static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();

    /// <summary>
    /// FixedUpdate and Update run once each per frame; Unity may run FixedUpdate several times, or
    /// not at all, in one frame.
    /// </summary>
    public static void Fotograma()
    {
        Pasada("FixedUpdate");
        Pasada("Update");
        Tocar();
        foreach (var invocacion in invocaciones.FindAll(i => i.fotograma <= fotograma))
        {
            invocaciones.Remove(invocacion);
            Mensaje(invocacion.script, invocacion.metodo);
        }
        foreach (GameObject objeto in destruir)
        {
            Quitar(objeto);
        }
        destruir.Clear();
        if (escenaNueva != null)
        {
            foreach (GameObject objeto in objetos.Where(o => !o.conservado).ToList())
            {
                Quitar(objeto);
            }
            escena = escenaNueva;
            escenaNueva = null;
            escenas[escena]();
        }
        invocaciones.RemoveAll(i => i.script.gameObject.destruido);
        Input.antes = new HashSet<KeyCode>(Input.teclas);
        fotograma++;
    }

    public static void Mensaje(object destino, string metodo, params object[] argumentos)
    {
        destino.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(destino, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
    }

    static void Pasada(string metodo)
    {
        foreach (GameObject objeto in objetos.ToList())
        {
            foreach (Behaviour script in objeto.componentes.OfType<Behaviour>().ToList())
            {
                if (objeto.activoEnJerarquia && script.enabled)
                {
                    if (!script.iniciado)
                    {
                        script.iniciado = true;
                        Mensaje(script, "Start");
                    }
                    Mensaje(script, metodo);
                }
            }
        }
    }

    /// <summary>
    /// Colliders on active objects that overlap as spheres send OnTriggerEnter to every script on
    /// both objects, needing no Rigidbody or isTrigger, unlike Unity.
    /// </summary>
    static void Tocar()
    {
        List<Collider> activos = objetos.Where(o => o.activoEnJerarquia).SelectMany(o => o.componentes.OfType<Collider>()).ToList();
        HashSet<(Collider, Collider)> nuevos = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < activos.Count; i++)
        {
            for (int j = i + 1; j < activos.Count; j++)
            {
                Collider a = activos[i];
                Collider b = activos[j];
                if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && nuevos.Add((a, b)) && !contactos.Contains((a, b)))
                {
                    Avisar(a, b);
                    Avisar(b, a);
                }
            }
        }
        contactos = nuevos;
    }

    static void Avisar(Collider a, Collider b)
    {
        foreach (MonoBehaviour script in a.gameObject.componentes.OfType<MonoBehaviour>().ToList())
        {
            Mensaje(script, "OnTriggerEnter", b);
        }
    }

    static void Quitar(GameObject objeto)
    {
        objeto.destruido = true;
        objetos.Remove(objeto);
        objeto.transform.parent?.hijos.Remove(objeto.transform);
        foreach (Transform hijo in objeto.transform.hijos.ToList())
        {
            Quitar(hijo.gameObject);
        }
    }
}

public static class Time
{
    /// <summary>
    /// This is a fixed 0.02 s, whereas Unity's deltaTime is the real duration of the last frame.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Random
{
    static System.Random azar = new System.Random();

    public static int RandomRange(int min, int max)
    {
        return azar.Next(Math.Min(min, max), Math.Max(min, max));
    }
}

public static class Application
{
    public static void Quit()
    {
        Motor.salir = true;
    }
}

public static class Input
{
    public static HashSet<KeyCode> teclas = new HashSet<KeyCode>();
    public static HashSet<KeyCode> antes = new HashSet<KeyCode>();
    public static Dictionary<string, float> ejes = new Dictionary<string, float>();

    public static float GetAxis(string axisName)
    {
        return ejes.GetValueOrDefault(axisName);
    }

    public static bool GetKey(KeyCode key)
    {
        return teclas.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return teclas.Contains(key) && !antes.Contains(key);
    }
}

public enum KeyCode
{
    B, C, F, G, I, J, K, P
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;
    public static readonly Vector3 forward = new Vector3(0, 0, 1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public override string ToString()
    {
        return "(" + x.ToString("0.0") + " " + y.ToString("0.0") + " " + z.ToString("0.0") + ")";
    }
}

/// <summary>
/// Only a yaw angle in degrees is kept in y, unlike Unity's quaternion, whose y is one of four
/// components.
/// </summary>
public struct Quaternion
{
    public float y;

    public Quaternion(float y)
    {
        this.y = y;
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        float a = rotation.y * MathF.PI / 180;
        return new Vector3(point.x * MathF.Cos(a) + point.z * MathF.Sin(a), point.y, point.z * MathF.Cos(a) - point.x * MathF.Sin(a));
    }
}
