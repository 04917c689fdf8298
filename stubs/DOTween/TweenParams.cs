// Stand-in for DOTween's DG.Tweening.TweenParams (the package is replaced): settings applied to a tween with SetAs; src sets only speed-based.
namespace DG.Tweening
{
    public class TweenParams
    {
        internal bool isSpeedBased;

        public TweenParams SetSpeedBased(bool isSpeedBased = true)
        {
            this.isSpeedBased = isSpeedBased;
            return this;
        }
    }
}
