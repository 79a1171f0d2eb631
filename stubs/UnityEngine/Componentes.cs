// Stand-in for the Unity engine: colliders as spheres, sound and animation as printed names, plain cameras and canvases.
namespace UnityEngine;

public class Collider : Component
{
    public float radius = 1;
}

/// <summary>
/// Here a Rigidbody adds no physics, unlike Unity.
/// </summary>
public class Rigidbody : Component
{
}

public class Camera : Behaviour
{
}

public class Canvas : Behaviour
{
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public void PlayOneShot(AudioClip clip)
    {
        System.Console.WriteLine("sonido " + clip.name);
    }
}

public class Animation : Behaviour
{
    string actual;

    public void Play(string animation)
    {
        if (animation != actual)
        {
            actual = animation;
            System.Console.WriteLine("animacion " + animation);
        }
    }
}
