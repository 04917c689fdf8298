// Stand-in for Unity's UnityEngine.AI namespace (the engine is not rebuilt): src only imports `using UnityEngine.AI;` and uses nothing from it.
namespace UnityEngine.AI
{
    // 空命名空间不会进入程序集元数据：放一个内部类型让命名空间存在
    internal static class NamespaceMarker
    {
    }
}
