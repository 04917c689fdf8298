// Stand-in for DOTween's DG.Tweening.Core.TweenerCore<T1,T2,TPlugOptions> (the package is replaced): a Tweener that keeps its plugin data (DOPath returns one).
namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal T2 changeValue;
        internal TPlugOptions plugOptions;

        internal TweenerCore()
        {
        }
    }
}
