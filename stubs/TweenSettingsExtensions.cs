// Stand-in for the tween plug-in's settings, each returning the tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Runs the tween on unscaled time; there is no time scale here, so it changes nothing.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => t;

        /// <summary>Tweens here are linear, the only ease the code asks for.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        /// <summary>Repeats the tween, each loop adding the change again.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }
}
