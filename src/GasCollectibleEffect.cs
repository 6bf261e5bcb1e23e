/*
 * A timed effect that moves to the given position and reports itself finished once Duration has
 * elapsed on a timer advanced each frame.
 */
using System;
using CyleBex.Utility;
using UnityEngine;

public class GasCollectibleEffect : Effect {
	public Single Duration;
	
    private Timer durationTimer;

    public override Boolean IsFinished {
        get {
            return durationTimer.IsFinished;
        }
    }

    public override void Initialize(Vector3 position, EffectSettings settings) {
        transform.position = position;

        if (settings != null) {
            // Any non-null settings must be GasCollectibleEffectSettings, or this cast throws
            // InvalidCastException.
            Initialize((GasCollectibleEffectSettings)settings);
        }

        // IsFinished reads this timer, so it is meaningful only after Initialize.
        durationTimer = Timer.Start(Duration);
    }

    private void Initialize(GasCollectibleEffectSettings settings) {
    }

    private void Update() {
        durationTimer.Update();
    }
}
