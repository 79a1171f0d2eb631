// Stand-in for Unity's scene loading: the engine's frame builds the scene at its end.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        // Any name is stored unchecked here, unlike Unity, which logs an error for scenes not in
        // the build.
        Motor.escenaNueva = sceneName;
    }
}
