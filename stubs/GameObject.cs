// Stand-in for UnityEngine.GameObject: a named, tagged object in the scene holding a Transform and
// other components, active or not.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        GameObject() { }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        /// <summary>Destroyed at the end of this frame, itself or with a parent.</summary>
        internal bool ending => dying || transform.parent != null && transform.parent.gameObject.ending;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = System.Activator.CreateInstance<T>();
            Attach(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Looks in this object first, then in its children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>
        /// Deactivating sends OnDisable and stops coroutines in the objects that go out of the
        /// hierarchy; activating wakes those that were never awake.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !value)
                Engine.Deactivate(this);
            else if (!was && activeInHierarchy)
                Engine.Activate(this);
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject { name = name, tag = tag, layer = layer, active = parent != null && active };
            map[this] = copy;
            foreach (Component component in components)
            {
                Component part = component.CopyFor(copy);
                map[component] = part;
                copy.components.Add(part);
            }
            copy.transform.Place(parent, transform.position);
            Engine.objects.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(map, copy.transform);
            return copy;
        }
    }
}
