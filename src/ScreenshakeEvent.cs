/*
 * Reuses one shared ScreenshakeEvent, overwriting its Params on each GetCached call. The
 * no-argument call resets the event to the default parameters.
 */
using CyleBex.Events;
using UnityEngine;

public class ScreenshakeEvent : MSEvent
{
    private static readonly ScreenshakeParams DEFAULT_PARAMS = new ScreenshakeParams(0.1f, 0.3f, 1f);
    private static readonly ScreenshakeEvent Cached = new ScreenshakeEvent();
    public ScreenshakeParams Params { get; private set; }

    public static ScreenshakeEvent GetCached()
    {
        return GetCached(DEFAULT_PARAMS);
    }
    
    public static ScreenshakeEvent GetCached(ScreenshakeParams parameters)
    {
        // Because the instance is shared, any holder sees the parameters of the latest call.
        Cached.Params = parameters;
        return Cached;
    }
}
