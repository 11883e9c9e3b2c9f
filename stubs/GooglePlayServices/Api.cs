// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms): the types that the Stats
// and Result interfaces name. Nothing in the game calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public interface PendingResult<R> where R : Result { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResultObject : Common.Api.Result { }
}
