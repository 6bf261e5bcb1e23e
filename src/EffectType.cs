/// <summary>
/// Kinds of effect; World spawns no effect when its setting holds None.
/// </summary>
public enum EffectType
{
    None = 0,
    Tip = 1,
    GasCollectible = 2,
    Dust = 3
}
