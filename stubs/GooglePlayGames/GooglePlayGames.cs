// Stand-in for GooglePlayGames (Play Games services): declarations only, so the plugin's fragments compile.
namespace GooglePlayGames
{
    public class PlayGamesClientConfiguration
    {
    }

    public class TokenClient
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    // Only makes the namespace exist for the fragments' using directive.
    internal static class NamespacePlaceholder
    {
    }
}
