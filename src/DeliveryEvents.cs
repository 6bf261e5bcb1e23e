/*
 * Declares payload-free event types for game start, game stop, plate pickup and plate delivery.
 */
using CyleBex.Events;

public class GameStartedEvent : MSEvent
{
}

public class GameStoppedEvent : MSEvent
{
}

public class PlatePickupEvent : MSEvent
{
}

public class PlateDeliveredEvent : MSEvent
{
}
