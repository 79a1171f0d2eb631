// Stand-in for the Unity engine: its objects, components and scripts, as far as src/Scripts and the example use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static bool operator ==(Object a, Object b)
    {
        return ReferenceEquals(a, b) || Destruido(a) && Destruido(b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    static bool Destruido(Object objeto)
    {
        return objeto is null || objeto is GameObject g && g.destruido || objeto is Component c && c.gameObject.destruido;
    }

    /// <summary>
    /// Only a GameObject is accepted here; Unity's Destroy takes any Object, components included.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Motor.destruir.Add(obj);
    }

    public static void DontDestroyOnLoad(GameObject target)
    {
        target.conservar = true;
    }

    /// <summary>
    /// Copies get no Awake and keep every field of the original, iniciado included, so a copy of a
    /// started script never gets Start; Unity sends Awake and Start to the new instance.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        Dictionary<Object, Object> copias = new Dictionary<Object, Object>();
        GameObject copia = Copiar(original, null, copias);
        foreach (Object nuevo in copias.Values)
        {
            foreach (FieldInfo campo in nuevo.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (campo.GetValue(nuevo) is Object valor && copias.ContainsKey(valor))
                {
                    campo.SetValue(nuevo, copias[valor]);
                }
            }
        }
        copia.transform.position = position;
        copia.transform.rotation = rotation;
        return copia;
    }

    static GameObject Copiar(GameObject original, Transform padre, Dictionary<Object, Object> copias)
    {
        GameObject copia = new GameObject(original.name);
        copia.tag = original.tag;
        copia.activeSelf = original.activeSelf;
        copia.transform.parent = padre;
        copia.transform.local = original.transform.local;
        copia.transform.rotation = original.transform.rotation;
        copias[original] = copia;
        copias[original.transform] = copia.transform;
        foreach (Component componente in original.componentes.Skip(1))
        {
            Component nuevo = (Component)componente.MemberwiseClone();
            copias[componente] = nuevo;
            copia.componentes.Add(nuevo);
        }
        foreach (Transform hijo in original.transform.hijos)
        {
            Copiar(hijo.gameObject, copia.transform, copias);
        }
        return copia;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public List<Component> componentes = new List<Component>();
    public bool activeSelf = true;
    public bool conservar;
    public bool destruido;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Motor.objetos.Add(this);
    }

    public bool activoEnJerarquia
    {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activoEnJerarquia); }
    }

    public bool conservado
    {
        get { return conservar || (transform.parent != null && transform.parent.gameObject.conservado); }
    }

    public T GetComponent<T>()
    {
        return componentes.OfType<T>().FirstOrDefault();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T componente = new T();
        componente.gameObject = this;
        componentes.Add(componente);
        Motor.Mensaje(componente, "Awake");
        return componente;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    /// <summary>
    /// No OnEnable or OnDisable is sent here, while Unity sends them.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        Motor.contactos.RemoveWhere(par => !par.Item1.gameObject.activoEnJerarquia || !par.Item2.gameObject.activoEnJerarquia);
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return Motor.objetos.FirstOrDefault(objeto => objeto.tag == tag && objeto.activoEnJerarquia);
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public bool CompareTag(string tag)
    {
        return gameObject.CompareTag(tag);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
    public bool iniciado;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time)
    {
        Motor.invocaciones.Add((this, methodName, Motor.fotograma + (int)System.Math.Round(time / Time.deltaTime)));
    }
}

public class Transform : Component
{
    public Vector3 local;
    public Quaternion rotation;
    public Transform padre;
    public List<Transform> hijos = new List<Transform>();

    public Transform parent
    {
        get { return padre; }
        set
        {
            padre?.hijos.Remove(this);
            padre = value;
            padre?.hijos.Add(this);
        }
    }

    public Vector3 position
    {
        get { return padre == null ? local : padre.position + padre.rotation * local; }
        set { local = padre == null ? value : new Quaternion(-padre.rotation.y) * (value - padre.position); }
    }

    public void Translate(Vector3 translation)
    {
        position = position + rotation * translation;
    }

    /// <summary>
    /// Only the y angle is added; x and z are ignored, unlike Unity.
    /// </summary>
    public void Rotate(Vector3 eulers)
    {
        rotation.y += eulers.y;
    }

    public void LookAt(Transform target)
    {
        Vector3 hacia = target.position - position;
        rotation.y = System.MathF.Atan2(hacia.x, hacia.z) * 180 / System.MathF.PI;
    }
}
