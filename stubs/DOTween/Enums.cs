// Stand-in for DOTween's enums Ease, LoopType, PathType, PathMode, RotateMode (the package is replaced): only the values src uses, in DOTween's order.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset, // 未设置（Inspector 里的默认值）：按 DOTween 的默认 OutQuad 计算
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        OutCubic,
        InExpo
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public enum RotateMode
    {
        Fast,          // 每个轴走最短的角度（<=180°）
        FastBeyond360  // 按给出的角度原样转，可超过 360°
    }
}
