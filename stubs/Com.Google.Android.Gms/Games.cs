// Stand-in for Com.Google.Android.Gms (Play services bindings): Games.Stats declarations only, so the fragments compile.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
