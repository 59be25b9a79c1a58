// Stand-in for UnityEngine.Camera; main is the camera tagged MainCamera on an active object.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera)
                        return camera;
                }
                return null;
            }
        }
    }
}
