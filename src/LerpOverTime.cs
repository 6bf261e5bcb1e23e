/*
 * Interpolates a float from From to To over Length seconds, advanced by calling Update each frame
 * after Start. Reverse runs elapsed time backward, so the value can return toward From. Init only
 * configures, and Start resets and activates.
 */
using UnityEngine;

public class LerpOverTime
{
    private float _elapsedTime;
    private float _length;
    private float _t;
    private float _from;
    private float _to;
    private float _val;
    private bool _active;
    private bool _finished;
    private int _direction = 1;

    public LerpOverTime(float length, float min = 0, float max = 0)
    {
        Init(length, min, max);
    }

    public LerpOverTime()
    {
        // With no Init, From is zero, so Value starts at zero.
        Reset();
    }

    public float Length => _length;
    public float T => _t;
    public float From => _from;
    public float To => _to;
    public float Value => _val;
    public bool Active => _active;
    public bool Finished => _finished;
    public int Direction => _direction;

    public void Reset()
    {
        _elapsedTime = 0;
        _t = 0;
        _active = false;
        _finished = false;
        _direction = 1;
        _val = _from;
    }

    public void Init(float length, float from = 0, float to = 0)
    {
        _length = length;
        _from = from;
        _to = to;
        Reset();
    }

    public void Start()
    {
        Reset();
        _active = true;
    }

    public void Start(float length, float from = 0, float to = 0)
    {
        Init(length, from, to);
        Start();
    }

    public void Update()
    {
        if (!_active) return;

        _elapsedTime += _direction * Time.deltaTime;
        // Keeps elapsed time within 0 to Length, so reversing never overshoots either end.
        _elapsedTime = Mathf.Clamp(_elapsedTime, 0, Length);

        _t = Mathf.Clamp(_elapsedTime / _length, 0, 1);

        _val = Mathf.Lerp(_from, _to, _t);

        // Finished is set once t reaches 1 and is cleared only by Reset. Returning to 0 while
        // reversed never sets it, and Active stays true either way.
        if (_t == 1)
        {
            _finished = true;
        }
    }

    public void Reverse()
    {
        _direction = -_direction;
    }
}
