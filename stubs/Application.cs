// Stand-in for UnityEngine.Application: where saved data lives, and opening a web address.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The working directory unless the host sets it.</summary>
        public static string persistentDataPath = System.IO.Directory.GetCurrentDirectory();

        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }
}
