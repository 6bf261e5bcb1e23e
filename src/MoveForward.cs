/*
 * Drives a Rigidbody2D along its local right axis each frame: a target speed ramps up by
 * Acceleration to a cap, a slow zone can scale it for a single frame, and a decaying boost
 * multiplier is applied on top.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class MoveForward : MonoBehaviour
{
    public float Speed;
    public float Acceleration;
    public float SpeedModifier = 1f;

    [System.NonSerialized]
    public float InputSpeedModifier;

    private float _curSpeed;
    private float _targetSpeed;
    private float _boost;
    private float _boostDecay;
    private float _boostDuration = 1f;
    private float _zoneSpeedModifier;

    private Rigidbody2D _body;

    private void Awake()
    {
        _body = GetComponent<Rigidbody2D>();
    }

    public void ResetValues()
    {
        _curSpeed = 0f;
        _targetSpeed = 0f;
        _boost = 0f;
        _boostDuration = 1f;
        _boostDecay = 0f;
        _zoneSpeedModifier = 0f;

        ResetVelocity();
    }

    public void ResetVelocity()
    {
        _body.velocity = Vector3.zero;
    }

    private void Update()
    {
        _updateBoost();
        _updateAccel();
        _updateVelo();
    }

    private void _updateBoost()
    {
        // A boost of 0, the initial and reset value, becomes 1 on the first update, because
        // Clamp(0, 1, 0) returns 1.
        if (_boost == 1f)
            return;

        _boost -= _boostDecay * Time.deltaTime;

        // The maximum is the value itself, so this clamp only enforces the floor of 1.
        _boost = Mathf.Clamp(_boost, 1f, _boost);
    }

    private void _updateAccel()
    {
        _targetSpeed += Acceleration * Time.deltaTime;
        _targetSpeed = Mathf.Clamp(_targetSpeed, 0f, Speed * SpeedModifier * InputSpeedModifier);

        if (_zoneSpeedModifier > 0f)
        {
            // The zone factor lasts one frame and is cleared, so TriggerStay has to set it again
            // each step while the body stays inside.
            _curSpeed = _zoneSpeedModifier * _targetSpeed;
            _zoneSpeedModifier = 0f;
        }
        else
        {
            _curSpeed = _targetSpeed;
        }

    }

    private void _updateVelo()
    {
        _body.velocity = transform.right * _curSpeed * _boost;
    }

    public void TriggerStay(Collider2D collider)
    {
        // With overlapping zones the largest SpeedModifier wins.
        if (collider.GetComponent<SlowZone>() != null && _zoneSpeedModifier < collider.GetComponent<SlowZone>().SpeedModifier)
        {
            _zoneSpeedModifier = collider.GetComponent<SlowZone>().SpeedModifier;
        }
    }

    public void Boost(float ammt)
    {
        // Boost(0.5) with a duration of 1 gives a 1.5 multiplier that decays 0.5 per second and
        // reaches 1 after one second; SetBoostDuration must come first to change that rate.
        _boost = 1f + ammt;
        _boostDecay = ammt / _boostDuration;
    }

    public void SetBoostDuration(float duration)
    {
        _boostDuration = duration;
    }
}
