using System;
using CyleBex.Utility;
using UnityEngine;
using UnityEngine.UI;

public class TipEffect : Effect {
    public Text Text;
    public Single Duration;

    private PooledAudioResource soundEffect;
    private Timer durationTimer;

    public override Boolean IsFinished {
        get {
            return durationTimer.IsFinished;
        }
    }

    // Use OnEnable instead of Start because Start doesn't happen until after the sound effect has been initialized
    private void OnEnable() {
        // Play sound effect only on enable, otherwise an effect leaving the camera will play multiple sound effects.
        if (soundEffect != null) {
            AudioManager.Instance.PlayOneShot(soundEffect);
        }
    }

    public override void Initialize(Vector3 position, EffectSettings settings) {
        transform.position = position;
        // The timer starts before the cast. Settings must be a non-null TipEffectSettings, or the
        // cast or settings.Value throws.
        durationTimer = Timer.Start(Duration);
        Initialize((TipEffectSettings)settings);
    }

    private void Initialize(TipEffectSettings settings) {
        // Shows the value with a leading plus, e.g. Value 5 displays "+ 5".
        Text.text = "+ " + settings.Value;
        soundEffect = settings.SoundEffect;
    }

    private void Update() {
        durationTimer.Update();
    }
}
