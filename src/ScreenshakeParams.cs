using System;

/// <summary>
/// Encapsulates information to compose a screenshake effect in Lanvovia.
/// </summary>
[Serializable]
public struct ScreenshakeParams
{
	public float Duration;
	public float Amount;
	public float DecreaseFactor;

	/// <summary>
	/// Values are stored as given, with no range checks.
	/// </summary>
	public ScreenshakeParams(float duration, float amount, float decreaseFactor)
	{
		this.Duration = duration;
		this.Amount = amount;
		this.DecreaseFactor = decreaseFactor;
	}
}
