// Stand-in for the maker's SDK build data (LSDK.LBaseData; the SDK can't be had): this is a plain channel build, not 360 or AnZhi.
namespace LSDK
{
    public static class LBaseData
    {
        public static LGameChannel gameChannel = LGameChannel.LDefault;
    }
}
