// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Turning an active behaviour off sends it OnDisable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (!value && this is MonoBehaviour behaviour && go.activeInHierarchy)
                    Engine.Send(behaviour, "OnDisable");
            }
        }
    }
}
