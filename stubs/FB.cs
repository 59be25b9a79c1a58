// Stand-in for the Facebook SDK's Facebook.Unity.FB: Init does nothing; nobody signs in.
namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init(System.Action onInitComplete, System.Action<bool> onHideUnity, string authResponse) { }
    }
}
