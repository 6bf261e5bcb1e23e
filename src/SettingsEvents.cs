/*
 * Defines settings events: skin change with the chosen skin, a shared skin-bought instance, a
 * forced skin change, and a tutorial flag.
 */
using CyleBex.Events;

public class SkinChangedEvent : MSEvent
{
    public UnlockableSkin Skin;

    public SkinChangedEvent(UnlockableSkin skin)
    {
        Skin = skin;
    }
}

public class SkinBoughtEvent : MSEvent
{
    /// <summary>
    /// One reused instance, since the event carries no data.
    /// </summary>
    public static readonly SkinBoughtEvent Cached = new SkinBoughtEvent();
}

public class ForceSkinChangedEvent : MSEvent
{
}

public class TutorialEvent: MSEvent
{
    public bool Shown;
}
