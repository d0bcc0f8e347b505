// Stand-in for UnityEngine.SceneManagement.LoadSceneMode (Unity engine): replace the loaded scenes or add to them.
namespace UnityEngine.SceneManagement
{
    /// <summary>How a scene load treats the scenes already loaded.</summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }
}
