// Stand-in for DOTween's DG.Tweening.Plugins.Options.PathOptions (the package is replaced): the path options src sets (closed path).
namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        internal bool isClosedPath;
    }
}
