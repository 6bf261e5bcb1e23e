// Stand-in for Com.Google.Android.Gms (Play services bindings): Common.Api declarations only, so the fragments compile.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}
