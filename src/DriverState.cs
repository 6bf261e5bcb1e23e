/// <summary>
/// The driver's two states, Pickup and Delivery, numbered 0 and 1.
/// </summary>
public enum DriverState
{
    Pickup = 0,
    Delivery = 1
}
