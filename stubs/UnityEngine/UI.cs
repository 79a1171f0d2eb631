// Stand-in for Unity's UI: an image is shown or not, a slider holds a value, a text a string.
namespace UnityEngine.UI;

public class Image : Behaviour
{
}

public class Slider : Component
{
    /// <summary>
    /// A plain field here, unlike Unity, which clamps value to the slider's range and raises
    /// onValueChanged.
    /// </summary>
    public float value;
}

public class Text : Component
{
    public string text;
}
