// Stand-in for the tween plug-in's controls on a tween. They accept a tween that was never made.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, it first goes to its end and fires OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
                return;
            if (complete)
            {
                t.apply(t.loops);
                t.Finish();
            }
            else
            {
                t.Stop();
            }
        }

        public static bool IsComplete(this Tween t) => t != null && t.complete;

        public static bool IsPlaying(this Tween t) => t != null && !t.killed;
    }
}
