/*
 * Shows wheel-trail particles only over grass: the system is stopped in Awake, plays on entering a
 * Grass trigger and pauses on leaving one.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem), typeof(Collider2D))]
public class WheelTrailRenderer : MonoBehaviour
{
    private ParticleSystem _particleSystem;
    private void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();
        _particleSystem.Stop();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Grass"))
        {
            _particleSystem.Play();
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Grass"))
        {
            // Pause freezes existing particles in place rather than clearing them.
            _particleSystem.Pause();
        }
    }
}
