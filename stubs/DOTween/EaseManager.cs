// Stand-in for DOTween's internal DG.Tweening.Core.Easing.EaseManager (the package is replaced): the ease curves src uses, as DOTween computes them.
using System;

namespace DG.Tweening.Core.Easing
{
    internal static class EaseManager
    {
        // perc: 0..1 of the current loop; returns the eased fraction of the change
        public static float Evaluate(Ease ease, float perc)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return perc;
                case Ease.InQuad:
                    return perc * perc;
                case Ease.InOutQuad:
                    if (perc < 0.5f)
                    {
                        return 2f * perc * perc;
                    }
                    perc = perc * 2f - 1f;
                    return -0.5f * (perc * (perc - 2f) - 1f);
                case Ease.OutCubic:
                    perc -= 1f;
                    return perc * perc * perc + 1f;
                case Ease.InExpo:
                    return perc == 0f ? 0f : (float)Math.Pow(2, 10 * (perc - 1f));
                // Other eases get OutQuad here, while DOTween gives each ease its own curve.
                default: // OutQuad, Unset
                    return -perc * (perc - 2f);
            }
        }
    }
}
