// Stand-in for UnityEngine.MonoBehaviour: a script whose messages (Awake, Start, Update, OnDisable,
// OnDestroy, OnTriggerEnter, OnTriggerExit) the frame loop sends by name, with Invoke and
// coroutines by method name.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        /// <summary>Calls the method, private ones too, after time seconds, even on an inactive object.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName);

        /// <summary>Runs the coroutine to its first yield now; `yield return null` goes on next frame.</summary>
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName);

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyFor(owner);
            copy.awake = copy.started = false;
            return copy;
        }
    }
}
