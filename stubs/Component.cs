// Stand-in for UnityEngine.Component: a part of a game object.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => go.tag == tag;

        internal virtual Component CopyFor(GameObject owner)
        {
            var copy = (Component)ShallowCopy();
            copy.go = owner;
            copy.dying = false;
            return copy;
        }
    }
}
