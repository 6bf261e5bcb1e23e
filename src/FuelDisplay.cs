/*
 * Drives the dashboard fuel gauge from the game timer's remaining-time fraction. Each unpaused
 * frame, the needle eases toward a rotation between its min and max, and the meter eases toward a
 * height between zero and FuelMeterHeight. Below LightThreshold, the gas light toggles at a fixed
 * interval for a limited number of blinks. A GameResetEvent moves the needle target and meter back
 * to empty.
 */
using UnityEngine;
using CyleBex;
using CyleBex.Events;

public class FuelDisplay : MonoBehaviour
{
    [Header("Scene References")]
    public RectTransform Fuel;
    public RectTransform Needle;
    public RectTransform GasLight;

    [Header("Variables")]
    public float FuelMeterHeight;
    public float NeedleMaxRot;
    public float NeedleMinRot;
    public float EasingSpeed;

    [Header("Indicator Light")]
    public float LightThreshold;
    public int LightBlinkCount;
    public float LightBlinkInterval;
    public PooledAudioResource LightBlinkSound;

    /// <summary>
    /// Reads and writes the light's active state, so blinking is done by toggling the GameObject.
    /// </summary>
    bool _lightActive
    {
        get { return GasLight.gameObject.activeSelf; }
        set { GasLight.gameObject.SetActive(value); }
    }

    float _needleTargetRot;
    float _lightBlinkTimer;
    int _lightBlinks;
    
    private void Awake()
    {
        EventDispatcher.AddListener((GameResetEvent e) =>
        {
            ResetValues();
        });
    }

    void ResetValues()
    {
        // A single eased step toward empty; later frames continue the needle and meter from the
        // timer.
        _updateFuelMeter(0f);
        _setNeedleTargetRot(0f);
    }

	void Update()
    {
        // update visuals after game stopped
        if (PauseManager.Instance.IsPaused && !GameManager.Instance.GameRunning)
        {
            _updateNeedleEasing();
        }
        if (PauseManager.Instance.IsPaused) { return; }

        // get fuel level
        float timeLeft = GameManager.Instance.GameTimer.TimeLeftScalar;

        // update visuals
        _setNeedleTargetRot(timeLeft);
        _updateNeedleEasing();
        _updateFuelMeter(timeLeft);
        _updateIndicatorLight(timeLeft);
    }

    void _updateNeedleEasing()
    {
        Vector3 eulers = Needle.rotation.eulerAngles;
        eulers.z = _needleTargetRot;
        // Moves a fraction EasingSpeed * deltaTime of the remaining gap each frame. At speed 5 and
        // 60 fps, that is about 8% per frame.
        Needle.rotation = Quaternion.Lerp(Needle.rotation, Quaternion.Euler(eulers), EasingSpeed * Time.deltaTime);
    }

    void _setNeedleTargetRot(float t)
    {
        // Mathf.Lerp clamps t. With min -90, max 90 and t = 0.5, the target is 0.
        _needleTargetRot = Mathf.Lerp(NeedleMinRot, NeedleMaxRot, t);
    }

    void _updateFuelMeter(float t)
    {
        Vector2 size = Fuel.sizeDelta;
        size.y = Mathf.Lerp(0f, FuelMeterHeight, t);
        Fuel.sizeDelta = Vector2.Lerp(Fuel.sizeDelta, size, EasingSpeed * Time.deltaTime);
    }

    void _updateIndicatorLight(float fuelLeft)
    {
        // Refuelling above the threshold after blinking started turns the light off and resets the
        // blink counters.
        if (fuelLeft > LightThreshold && _lightBlinks > 0) // stop blinking
        {
            _lightActive = false;
            _lightBlinkTimer = 0f;
            _lightBlinks = 0;
            return;
        }

        // Blinks stop once more than LightBlinkCount toggles have happened. With a count of 3, the
        // light toggles 4 times.
        if (_lightBlinks > LightBlinkCount || fuelLeft > LightThreshold) { return; }
        
        if(_lightBlinkTimer <= 0f) // blink
        {
            _lightActive = !_lightActive;
            _lightBlinkTimer = LightBlinkInterval;
            
            // The sound plays only on the first toggle, and only while a game is running.
            if (_lightBlinks == 0 && LightBlinkSound != null && GameManager.Instance.GameRunning)
                AudioManager.Instance.PlayOneShot(LightBlinkSound);

            _lightBlinks++;
        }
        _lightBlinkTimer -= Time.deltaTime;
    }

    void _setNeedleRot(float z)
    {
        Vector3 eulers = Needle.rotation.eulerAngles;
        eulers.z = z;
        Needle.rotation = Quaternion.Euler(eulers);
    }
}
