/*
 * Abstract base for pooled effects: the manager calls Initialize when reusing one, then polls
 * IsFinished to return it.
 */
using UnityEngine;

/// <summary>
/// Encapsulates any in-game visual effects.
/// </summary>
public abstract class Effect : MonoBehaviour
{
    #region Abstract/Protected Properties
    public abstract bool IsFinished { get; }
    #endregion

    #region Abstract/Protected Methods
    public abstract void Initialize(Vector3 position, EffectSettings settings);
    #endregion Abstract/Protected Properties
}
