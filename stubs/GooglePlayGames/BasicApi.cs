// Stand-in for GooglePlayGames (Play Games services): BasicApi declarations only, so the plugin's fragments compile.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
        Success,
        SuccessWithStale
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    // Only makes the namespace exist for the fragments' using directive.
    internal static class NamespacePlaceholder
    {
    }
}
