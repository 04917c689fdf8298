// Stand-in for DOTween's DG.Tweening.TweenExtensions (the package is replaced): the controls src calls on a tween (Kill, Pause, Play).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // complete = true：先走到终点并调用 OnComplete（无限循环的不会完成）
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
            {
                return;
            }
            t.DoKill(complete);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.isPlaying = true;
            return t;
        }
    }
}
