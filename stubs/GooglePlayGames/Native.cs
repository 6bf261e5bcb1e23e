// Stand-in for GooglePlayGames (Play Games services): native wrapper declarations only, so the plugin's fragments compile.
namespace GooglePlayGames.Native.Cwrapper
{
    public static class JNIUtils
    {
    }

    public static class Dispatcher
    {
    }

    public static class Types
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
