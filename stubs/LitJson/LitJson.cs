// Stand-in for the LitJson library's namespace (the library is not shipped): src only imports `using LitJson;` and calls nothing.
namespace LitJson
{
    // 引用方只写 using：程序集之间空命名空间不会留下痕迹，所以放一个内部类型让命名空间存在
    internal static class NamespaceMarker
    {
    }
}
