/*
 * Waits on the title screen for input to start the game. Each enable restarts a cooldown and notes
 * whether input is already held. A press counts only after that input is released, the cooldown
 * has run out and the game isn't paused. It then starts the game and hides this object.
 */
using UnityEngine;
using CyleBex;

public class Title : MonoBehaviour {
    [Tooltip("How long to wait before taking input")]
    public float Cooldown = 0.25f;

    private bool _inputDownOnEnable;
    private float _cooldown;
    private bool _enabledOnce;

    protected virtual void init() { _enabledOnce = true; }

    protected virtual void OnEnable() {
        if (!_enabledOnce) { init(); }
        _inputDownOnEnable = _isInputDown();
        _cooldown = Cooldown;
    }

    private bool _isInputDown()
    {
        return GameManager.Instance.Player.CheckAnyInputDown();
    }

    protected virtual void Update()
    {
        // Input held since enable has to be released first, so a press carried over from before
        // cannot start the game.
        if (_inputDownOnEnable) { _inputDownOnEnable = _isInputDown();}
        if (_cooldown > 0f) { _cooldown -= Time.deltaTime;}
        else if (!_inputDownOnEnable && _isInputDown() && !PauseManager.Instance.IsPaused)
        { startGame(); }
    }

    protected virtual void startGame()
    {
        GameManager.Instance.StartGame();
        gameObject.SetActive(false);
    }
}
