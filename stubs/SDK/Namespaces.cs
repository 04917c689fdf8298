// Stand-in for the maker's SDK namespaces that src only imports (LSDK.Sound, LSDK.Json, LSDK.LSDictionary; the SDK can't be had).
// A namespace reaches another assembly only through a type in it, so each holds one empty internal class.

namespace LSDK.Sound
{
    internal static class NamespaceMarker
    {
    }
}

namespace LSDK.Json
{
    internal static class NamespaceMarker
    {
    }
}

namespace LSDK.LSDictionary
{
    internal static class NamespaceMarker
    {
    }
}
