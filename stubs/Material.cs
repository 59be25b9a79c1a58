// Stand-in for UnityEngine.Material: a colour and the shader properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            properties = new Dictionary<string, object>(source.properties);
        }

        public void SetColor(string propertyName, Color value) => properties[propertyName] = value;
        public void SetFloat(string propertyName, float value) => properties[propertyName] = value;
    }
}
