// Stand-in for UnityEngine.Object, the base of the engine's objects: destroyed objects compare equal
// to null, Instantiate makes a deep copy, Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal bool dying;

        static bool Gone(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Copy(original, position, rotation);

        /// <summary>
        /// Copies the game object, its children and their components with their fields; references
        /// into the copied hierarchy then point at the copies. The copy is active and awake.
        /// </summary>
        static T Copy<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)(Object)original).CopyTree(map, null);
            foreach (Object item in map.Values)
            {
                Relink(item, map);
            }
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            copy.SetActive(true);
            return (T)(Object)copy;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        static readonly Dictionary<Type, FieldInfo[]> links = new Dictionary<Type, FieldInfo[]>();

        static void Relink(Object item, Dictionary<Object, Object> map)
        {
            Type type = item.GetType();
            if (!links.TryGetValue(type, out FieldInfo[] fields))
            {
                var found = new List<FieldInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())));
                }
                links[type] = fields = found.ToArray();
            }
            foreach (FieldInfo field in fields)
            {
                object value = field.GetValue(item);
                if (value is Object target && map.TryGetValue(target, out Object mapped))
                {
                    field.SetValue(item, mapped);
                }
                else if (value is Array array)
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object element && map.TryGetValue(element, out Object mappedElement))
                            copy.SetValue(mappedElement, i);
                    }
                    field.SetValue(item, copy);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if (Gone(obj) || obj.dying)
                return;
            obj.dying = true;
            Engine.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.ending && (includeInactive || go.activeInHierarchy) && go.GetComponent<T>() is T found)
                    return found;
            }
            return null;
        }
    }
}
