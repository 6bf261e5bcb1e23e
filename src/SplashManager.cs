/*
 * Plays the splash screen and then switches to the next scene. Start sets up the audio manager,
 * optionally preloads clips, and starts the splash sound paused. It also freezes the animator and
 * begins loading the next scene without activating it. Update waits SyncDelay, then starts sound
 * and animation together and plays the gear-shift sound once at GearShiftTime. It activates the
 * loaded scene once SplashLength has passed and loading has reached 0.9.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour 
{
    public AudioManagerSettings AudioSettings;
    public PooledAudioResource Splash;
    public PooledAudioResource GearShift;

    public float SyncDelay;
    public float SplashLength;
    public float GearShiftTime;

    public Constants.Scene NextScene;

    public Animator SplashAnimator;
    public AudioPreloadList PreloadList;

    private PooledAudioSource _splashSource;
    private float _elapsedTime;
    private AsyncOperation _sceneLoad;
    private bool _gearShiftPlayed;

    private State _currentState;

    void Start()
    {
        AudioManager.Instance.Initialize(AudioSettings);
        if (PreloadList != null)
        {
            AudioManager.Instance.Preload(PreloadList);
        }

        _splashSource = AudioManager.Instance.Play(Splash, 1f, 1f, false, 0f, null);
        _splashSource.Pause();
        
        SplashAnimator.enabled = false;
        _sceneLoad = SceneManager.LoadSceneAsync(Constants.GetSceneName(NextScene));
        // While activation is held back, Unity's load progress stops at 0.9, which is why Update
        // waits for that value rather than 1.
        _sceneLoad.allowSceneActivation = false;
        _currentState = State.Delay;
    }

    void Update()
    {
        _elapsedTime += Time.deltaTime;
        switch (_currentState)
        {
            case State.Delay:
                if (_elapsedTime >= SyncDelay)
                {
                    _currentState = State.Animating;
                    _splashSource.Play(0f);
                    SplashAnimator.enabled = true;
                    // Resetting the clock makes GearShiftTime and SplashLength count from the
                    // start of the animation, not from Start.
                    _elapsedTime = 0f;
                }
                break;

            case State.Animating:
                if (_elapsedTime >= GearShiftTime && !_gearShiftPlayed)
                {
                    AudioManager.Instance.PlayOneShot(GearShift, 1f, 1f, 0f);
                    _gearShiftPlayed = true;
                }

                if (_elapsedTime >= SplashLength && _sceneLoad.progress >= 0.9f)
                {
                    _sceneLoad.allowSceneActivation = true;
                    // Finished has no case, so afterwards Update only keeps advancing
                    // _elapsedTime.
                    _currentState = State.Finished;
                }
                break;
        }
    }

    enum State
    {
        Delay,
        Animating,
        Finished
    }
}
