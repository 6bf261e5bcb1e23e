/*
 * Plays the engine clip repeatedly while the game runs, with pitch following the player's speed.
 * As the game's out-of-gas modifier falls, the gap between plays grows, and below the cutoff the
 * clip stops playing entirely.
 */
using System;
using CyleBex;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class EngineSFX : MonoBehaviour
{
    public GameManager GameManager;
    public Rigidbody2D PlayerBody;
    public PooledAudioResource EngineClip;

    public float Delay, MaxPitch, MinPitch, MaxSpeed, MinSpeed;

    [Tooltip("The higher the value, the quicker the slower the engine gets.")]
    public float OuttaGasDropoff;

    [Tooltip("The higher the value, the sooner the engine stops as the player runs out of gas.")]
    [Range(0, 1)]
    public float OuttaGasEngineCutoff;

    private float _elapsed;

    private void Update()
    {
        if (!GameManager.GameRunning)
        {
            return;
        }

        // A modifier below 1 gives a scale above 1. For example, 0.5 gives 2, which is then
        // multiplied by the dropoff to stretch the delay.
        float scale = 1 / GameManager.OuttaGasSpeedMod;
        if (scale > 1)
        {
            scale *= OuttaGasDropoff;
        }

        // The timer only accumulates while the clip is not due, and it restarts at zero after each
        // play.
        if (GameManager.OuttaGasSpeedMod > OuttaGasEngineCutoff && _elapsed >= Delay * scale)
        {
            _playClip();
            _elapsed = 0;
        }
        else
        {
            _elapsed += Time.deltaTime;
        }
    }

    private void _playClip()
    {
        AudioManager.Instance.PlayOneShot(
            EngineClip,
            1,
            _getPitch(),
            0
        );
    }

    private float _getPitch()
    {
        float val = Mathf.Clamp(PlayerBody.velocity.magnitude, MinSpeed, MaxSpeed);
        // Maps the clamped speed onto 0 to 1. For example, with a range of 2 to 10, a speed of 6
        // gives 0.5 and so the midpoint pitch.
        val = (val - MinSpeed) / (MaxSpeed - MinSpeed);
        return Mathf.Lerp(MinPitch, MaxPitch, val);
    }
}
