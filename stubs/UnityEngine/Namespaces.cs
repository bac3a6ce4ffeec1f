// Stand-in for the Unity engine: namespaces the game names in a using directive only, one placeholder type each.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
