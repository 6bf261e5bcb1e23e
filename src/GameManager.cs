/*
 * Runs a round of the delivery game. It picks pickup and delivery targets from the World and
 * counts down a gas timer whose length comes from the difficulty settings. The round ends when the
 * timer runs out, the fumes countdown ends, or restart is held. Update advances the timers only
 * while a round runs, but it adjusts music pitch and screen dimming every frame. Plate pickup and
 * delivery events switch the target, and a delivery also refills the timer and passes the score to
 * the difficulty settings. Near the delivery zone with little gas left, a "runnin' on fumes" phase
 * slows play through FumesLerp and replaces the gas timer with a fixed countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using System;
using System.Collections;
using Rewired;
using CyleBex;
using CyleBex.Utility;
using CyleBex.Events;
using System.Collections.Generic;
using System.Linq;

public class GameManager : SingletonMB<GameManager>
{
    #region gameobjects
    [Header("GameObjects")]
    [Tooltip("The game camera (points at the player, renders to GameRT)")]
    public CameraController GameCamera;
    [Tooltip("The camera looking at the render texture")]
    public Camera RTCamera;
    [Tooltip("The graphic rendering the game")]
    public Graphic GameRenderer;
    /// <summary>
    /// A copy of the renderer's material made in Init, so the dim colour changes are written to
    /// this copy and not to the material it came from.
    /// </summary>
    private Material runtimeGameRendererMaterial;

    [Tooltip("The player in the scene")]
    public Player Player;
    [Tooltip("The World object in the scene")]
    public World World;
    [Tooltip("The title UI element")]
    public Title Title;
    [Tooltip("The Outta Gas title UI element")]
    public Title OuttaGasTitle;
    [Tooltip("The fuel display UI element")]
    public FuelDisplay FuelDisplay;
    [Tooltip("The pickup/delivery target indicator UI element")]
    public TargetIndicator TargetIndicator;
    [Tooltip("The plate indicator UI element")]
    public PlateIndicator PlateIndicator;
    [Tooltip("The Tutorial UI element")]
    public UITutorial Tutorial;
    [Tooltip("The turning buttons UI element")]
    public UITurnButtons TurnButtons;
    [Tooltip("The UIVisualFX object in the scene")]
    public UIVisualEffects UIVisualFX;
    [Tooltip("The Easy Feedback form in the scene")]
    public EasyFeedback.FeedbackForm EFForm;
    #endregion

    #region audio
    [Header("Audio")]
    [Tooltip("AudioManager settings asset")]
    public AudioManagerSettings AudioSettings;
    [Tooltip("The Gear Shift sound effect")]
    public PooledAudioResource GearShift;
    [Tooltip("The main game music loop")]
    public PooledAudioResource MainLoop;
    [Tooltip("The intro riser music")]
    public PooledAudioResource IntroRiser;
    [Tooltip("The maximum speed of the game music (when the player is low on gas)")]
    public float MusicSpeedMax = 1.2f;
    [Tooltip("The time remaining when the music starts getting faster")]
    public float MusicSpeedTimeMax = 10;
    [Tooltip("The time remaining when the music stops getting faster")]
    public float MusicSpeedTimeMin;
    private PooledAudioSource musicSource;
    #endregion
    
    [Header("Timer")]
    [Tooltip("Car begins slowing down as RoundTime gets closer to 0 after this time")]
    public float OuttaGasStartTime;
    /// <summary>
    /// Holds the value returned by the last OuttaGasSpeedMod read.
    /// </summary>
    private float lastOuttaGasSpeedMod;

    public Timer GameTimer;

    [Header("Runnin' on Fumes")]
    [Tooltip("The time when 'runnin on fumes' is activated")]
    public float FumesActiveTime;
    [Tooltip("How long 'runnin on fumes' lasts")]
    public float FumesLength;
    [Tooltip("The (relative) speed at which thigns move during 'runnin on fumes'")]
    [Range(.01f, 1f)]
    public float FumesSpeedModifier;
    [Tooltip("Length of the interpolation to 'runnin on fumes' from the normal state")]
    public float FumesLerpInTime;
    [Tooltip("How intense the vignette is during runnin on fumes")]
    public float FumesVignette = .372f;
    [Tooltip("How fast the vignette comes in relative to FumesModLerped")]
    public float VignetteSpeedMod = 1.5f;
    [Tooltip("How close the player needs to be to delivery to activate RoF")]
    public float FumesMinDist;

    public bool RunninOnFumes { get; private set; }
    public LerpOverTime FumesLerp { get; private set; }
    /// <summary>
    /// Scales speed down linearly as gas runs low. With OuttaGasStartTime at 5 and 2 seconds left
    /// it returns 0.4. It returns 1 when gas is infinite, when time left is at or above the start
    /// time, or while on fumes.
    /// </summary>
    public float OuttaGasSpeedMod
    {
        get
        {
            if(!InfiniteGas && GameTimer.TimeLeft < OuttaGasStartTime && !RunninOnFumes)
            {
                lastOuttaGasSpeedMod = GameTimer.TimeLeft / OuttaGasStartTime;
            }
            else
            {
                lastOuttaGasSpeedMod = 1;
            }
            return lastOuttaGasSpeedMod;
        }
    }
    /// <summary>
    /// While on fumes, the difficulty speed is multiplied by FumesLerp's current value. Otherwise
    /// the difficulty speed is returned unchanged.
    /// </summary>
    public float MasterSpeed
    {
        get
        {
            if (RunninOnFumes)
            {
                return DDA.MaxSpeed * FumesLerp.Value;
            }
            return DDA.MaxSpeed;
        }
    }

    [Header("DDA")]
    public DynamicDifficultySettings DDA;
    [Tooltip("Whether or not the player has infinite gas for the first delivery")]
    public bool InfiniteFirstGas;
    /// <summary>
    /// Gas is infinite while InfiniteFirstGas is set and the score is still 0, or whenever the
    /// debugger's InfiniteGas flag is on.
    /// </summary>
    public bool InfiniteGas
    {
        get
        {
            return (InfiniteFirstGas && Global.Int.Score == 0) || ConstantsDebugger.Instance.InfiniteGas;
        }
    }
    public float RoundTime
    {
        get
        {
            return DDA.RoundTime;
        }
    }

    public bool GameRunning { get; private set; }
    public Building TargetBuilding { get; private set; }
    public Transform TargetZone
    {
        get
        {
            return TargetBuilding.TargetZone;
        }
    }
    public RenderTexture GameTexture
    {
        get
        {
            return GameCamera.Camera.targetTexture;
        }
    }

    [Header("Visual Effects")]
    public PostProcessingProfile PPP;
    private float defaultPPPVignetteIntensity;
    [Tooltip("Whether or not manual restart is enabled")]
    public bool RestartEnabled = true;
    [Tooltip("How long the restart button must be pressed for manual reset")]
    public float RestartDelay = 1;
    [Tooltip("Whether or not to reset the player's position on reset")]
    public bool ResetPlayerPosOnRestart;
    [Tooltip("How long the collision hit frame is (set to 0 to disable)")]
    public float CollisionHitFrameTime;
    [Tooltip("Length of delivery hit frame (set to 0 to disable)")]
    public float DeliverHitFrameTime;

    #region overlay dim
    [Header("Overlay Dim")]
    [Tooltip("The lightness value of the RT material when dimmed by an overlay")]
    [Range(0, 1)]
    public float DimLightness;
    [Tooltip("The normal lightness value of the RT material")]
    [Range(0, 1)]
    public float NormalLightness;
    [Tooltip("Length (in seconds) of the overlay dim")]
    public float DimTransitionLength;
    /// <summary>
    /// Counts down from DimTransitionLength to 0 while a dim or undim animation plays.
    /// UpdateScreenDim only animates while it is above 0.
    /// </summary>
    private float dimAnimTimer;
    private Color targetDimColor;
    private Color rtStartColor;
    #endregion

    #region tips
    [Header("Tips")]
    [Tooltip("Settings asset for tips")]
    public TipsSettings TipSettings;

    [Tooltip("Settings asset for tip effects")]
    public TipEffectSettings TipEffectSettings;

    [HideInInspector]
    public bool NewHighScore;
    #endregion

    bool fumesLerpStarted;
    float fumesTimeLeft;

    float restartHoldTime;

    Coroutine hitRoutine = null;

    bool mainMixerMuted;
    bool sfxMixerMuted;
    bool musicMixerMuted;

    /// <summary>
    /// The frame rate cap is set before the singleton setup, and listeners are registered here so
    /// they are in place before Start runs Init.
    /// </summary>
    protected override void Awake()
    {
        Application.targetFrameRate = 60;
        base.Awake();

        AddEventListeners();
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// The timers only advance during a round. Audio pitch and screen dim are updated in every
    /// frame, including on the title screen.
    /// </summary>
    private void Update()
    {
        if(GameRunning)
        {
            UpdateGameRunning();
        }
        UpdateAudio();
        UpdateScreenDim();
    }

    void AddEventListeners()
    {
        EventDispatcher.AddListener<PlateDeliveredEvent>(OnPlateDelivered);
        EventDispatcher.AddListener<PlatePickupEvent>(OnPlatePickup);
        EventDispatcher.AddListener<PlatformServicesAuthenticatedEvent>(Event_PlatformServicesAuthenticated);
    }

    #region initialization
    /// <summary>
    /// The order of steps matters. The material copy must exist before any dim call tints it. The
    /// vignette baseline is read from the profile before fumes alter it. The World is initialized
    /// before SetNewTarget asks it for a target, and InitTimer creates FumesLerp and GameTimer,
    /// which UpdateAudio reads once music is playing.
    /// </summary>
    public void Init()
    {
        InitRewired();
        InitAudio();

        runtimeGameRendererMaterial = new Material(GameRenderer.material);
        GameRenderer.material = runtimeGameRendererMaterial;

        EventDispatcher.Dispatch(EventCache.GameInit);

        defaultPPPVignetteIntensity = PPP.vignette.settings.intensity;

        GameRunning = false;

        SingletonMB<World>.Instance.Initialize();
        // The first target uses the pickup distance, since play starts with a plate to collect.
        SetNewTarget(DDA.PickupDistance);

        InitTimer();

        if(!Title.gameObject.activeInHierarchy)
        {
            Title.gameObject.SetActive(true);
        }

        HideIfActive(OuttaGasTitle.gameObject);

        Tutorial.Init(this);
        TurnButtons.Init();

        Singleton<PlatformServices>.Instance.SignIn();
    }

    void HideIfActive(GameObject gameObject)
    {
        if(gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    #region audio
    void InitRewired()
    {
        RewiredHelper.AddSystemListener(Rewired_OnMuteAllPressed, "MuteAll", InputActionEventType.ButtonJustPressed);
        RewiredHelper.AddSystemListener(Rewired_OnSetMuteSFXPressed, "MuteSFX", InputActionEventType.ButtonJustPressed);
        RewiredHelper.AddSystemListener(Rewired_OnMuteMusicPressed, "MuteMusic", InputActionEventType.ButtonJustPressed);
    }

    /// <summary>
    /// Each mute handler flips its own flag inside the call, so the event carries the new state.
    /// The first press sends true, and the second sends false.
    /// </summary>
    void Rewired_OnMuteAllPressed(InputActionEventData data)
    {
        EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.Main, mainMixerMuted = !mainMixerMuted));
    }

    void Rewired_OnSetMuteSFXPressed(InputActionEventData data)
    {
        EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.SFX, sfxMixerMuted = !sfxMixerMuted));
    }

    void Rewired_OnMuteMusicPressed(InputActionEventData data)
    {
        EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.Music, musicMixerMuted = !musicMixerMuted));
    }
    #endregion

    /// <summary>
    /// The AudioManager is initialized only if it is not already. The intro riser plays once, and
    /// its completion starts the looping main track, which replaces musicSource. If that source
    /// ever completes, musicSource becomes null and UpdateAudio stops touching pitch.
    /// </summary>
    void InitAudio()
    {
        if (!AudioManager.Instance.IsInitialized)
        {
            AudioManager.Instance.Initialize(AudioSettings);
        }

        musicSource = AudioManager.Instance.Play(IntroRiser, onComplete:
            () =>
            {
                musicSource = AudioManager.Instance.Play(MainLoop, loop: true, onComplete:
                    () =>
                    {
                        musicSource = null;
                    });
            });
    }

    void InitTimer()
    {
        // FumesLerp is created before ResetTimer. UpdateGameRunning and UpdateAudio both read its
        // value every frame.
        FumesLerp = new LerpOverTime(FumesLerpInTime, 1, FumesSpeedModifier);
        ResetTimer();
    }
    #endregion

    #region game control
    /// <summary>
    /// DDA is reset before ResetTimer and SetNewTarget. This way the new timer takes the first
    /// level's round time and the new target the first level's pickup distance.
    /// </summary>
    public void ResetGame()
    {
        EventDispatcher.Dispatch(EventCache.GameReset);

        DDA.Reset();
        ResetTimer();
        NewHighScore = false;

        SetNewTarget(DDA.PickupDistance);

        Singleton<PauseManager>.Instance.ForceUnpause();
    }

    public void ResetTimer()
    {
        Debug.LogFormat("[GameManager](ResetTimer) Round time reset to {0} seconds.", RoundTime);
        // RoundTime reads DDA, so the timer length follows whatever level is current at the moment
        // of the call.
        GameTimer = Timer.Start(RoundTime);
    }

    /// <summary>
    /// Reverse sends the lerp back toward normal speed. The gas timer is not refilled here, because
    /// OnPlateDelivered calls ResetTimer straight after this.
    /// </summary>
    void OnFumesOver()
    {
        FumesLerp.Reverse();
        RunninOnFumes = false;
        fumesLerpStarted = false;
    }

    /// <summary>
    /// FumesLerp, the vignette and restart input keep updating while paused. Only the gas and fumes
    /// countdowns stop.
    /// </summary>
    private void UpdateGameRunning()
    {
        FumesLerp.Update();
        UpdateVignette();
        if(RestartEnabled)
        {
            CheckRestartInput();
        }

        if (Singleton<PauseManager>.Instance.IsPaused)
        {
            return;
        }

        if (RunninOnFumes)
        {
            UpdateFumesTimer();
        }
        else
        {
            UpdateTimer();
            CheckRunninOnFumes();
        }
    }

    /// <summary>
    /// The timer step is scaled by FumesLerp.Value, and with infinite gas it is also multiplied by
    /// GameTimer.TimeLeftScalar. The round stops once the timer reports it is finished.
    /// </summary>
    void UpdateTimer()
    {
        if(InfiniteGas)
        {
            GameTimer.Update(FumesLerp.Value * GameTimer.TimeLeftScalar);
        }
        else
        {
            GameTimer.Update(FumesLerp.Value);
        }

        if (GameTimer.IsFinished)
        {
            StopGame();
        }
    }

    /// <summary>
    /// On fumes the gas timer is frozen, and the round ends after FumesLength seconds of
    /// Time.deltaTime.
    /// </summary>
    void UpdateFumesTimer()
    {
        fumesTimeLeft -= Time.deltaTime;
        if(fumesTimeLeft <= 0)
        {
            StopGame();
        }
    }

    /// <summary>
    /// Fumes start only when all three checks hold at once: the player is in the Delivery state,
    /// time left is at most FumesActiveTime, and the player is within FumesMinDist of the target
    /// zone. Squared lengths avoid a square root; for example, FumesMinDist 5 allows a squared
    /// distance up to 25.
    /// </summary>
    void CheckRunninOnFumes()
    {
        if(InfiniteGas)
        {
            return;
        }

        float distToTargetSqr = (Player.transform.position - TargetZone.transform.position).sqrMagnitude;
        if (Player.State == DriverState.Delivery && GameTimer.TimeLeft <= FumesActiveTime && distToTargetSqr <= Mathf.Pow(FumesMinDist, 2))
        {
            InitFumes();
        }
    }

    /// <summary>
    /// The vignette baseline is read again here, so the effect fades back to the profile's
    /// intensity as it was when fumes began.
    /// </summary>
    void InitFumes()
    {
        RunninOnFumes = true;
        fumesTimeLeft = FumesLength;
        defaultPPPVignetteIntensity = PPP.vignette.settings.intensity;
        FumesLerp.Start();
        fumesLerpStarted = true;
    }

    void UpdateVignette()
    {
        // At FumesLerp.T of 0 this gives the baseline intensity, and at T of 1 it gives
        // FumesVignette.
        float intensity = Mathf.Lerp(FumesVignette, defaultPPPVignetteIntensity, (1 - FumesLerp.T));
        SetVignetteIntensity(intensity);
    }

    /// <summary>
    /// VignetteModel.Settings is a struct, so the edited copy has to be assigned back to the
    /// profile to take effect.
    /// </summary>
    void SetVignetteIntensity(float intensity)
    {
        VignetteModel.Settings settings = PPP.vignette.settings;
        settings.intensity = intensity;
        PPP.vignette.settings = settings;
    }

    void UpdateAudio()
    {
        if(musicSource == null)
        {
            return;
        }

        if(GameTimer.TimeLeft < MusicSpeedTimeMax && GameTimer.TimeLeft > 0)
        {
            // Pitch rises linearly as time left falls from MusicSpeedTimeMax toward
            // MusicSpeedTimeMin. With max 10, min 0 and 4 seconds left, the interpolant is 0.6,
            // and with MusicSpeedMax 1.2 the pitch is 1.12. Mathf.Lerp clamps the interpolant, so
            // the pitch holds at MusicSpeedMax below the minimum time.
            float pitchInterpolant = 1 - (GameTimer.TimeLeft - MusicSpeedTimeMin)/(MusicSpeedTimeMax - MusicSpeedTimeMin);
            musicSource.Source.pitch = Mathf.Lerp(1, MusicSpeedMax, pitchInterpolant);
        }
        else
        {
            musicSource.Source.pitch = 1;
        }

        // The whole mix follows the fumes lerp, so the sound slows along with the game.
        AudioManager.Instance.Mixer.SetFloat("MasterPitch", FumesLerp.Value);
    }

    /// <summary>
    /// Any nonzero Restart axis counts as pressed. Holding it adds up frame time, and the first
    /// held frame after the total reaches RestartDelay stops the round. Releasing it clears the
    /// total.
    /// </summary>
    void CheckRestartInput()
    {
        bool restartPressed = RewiredHelper.Player.GetAxis("Restart") != 0;
        if(restartPressed && restartHoldTime < RestartDelay)
        {
            restartHoldTime += Time.deltaTime;
        }
        else if(restartPressed)
        {
            StopGame();
        }
        else
        {
            restartHoldTime = 0;
        }
    }
    #endregion

    #region Event Handeling
    void OnPlatePickup(PlatePickupEvent e)
    {
        SetNewTarget(DDA.DeliveryDistance);
    }

    /// <summary>
    /// The order of steps matters. The tip is worked out first, from the time left before
    /// ResetTimer refills it. Fumes end next, and DDA takes the score before ResetTimer and
    /// SetNewTarget, so both use the level reached by this delivery.
    /// </summary>
    void OnPlateDelivered(PlateDeliveredEvent e)
    {
        GiveTip();
        if (RunninOnFumes)
        {
            OnFumesOver();
        }
        DDA.SetPlatesDelivered(Global.Int.Score);
        ResetTimer();
        SetNewTarget(DDA.PickupDistance);
        SetHitFrame(DeliverHitFrameTime);

        // The new high score is saved straight away, and NewHighScore marks it for StopGame.
        if(Global.Int.Score > Global.Int.HighScore)
        {
            NewHighScore = true;
            Global.Int.HighScore = Global.Int.Score;
            Global.SaveGlobals();
        }
    }

    /// <summary>
    /// After sign-in, the local high score is reported. The service's score then replaces it only
    /// if the service's score is higher.
    /// </summary>
    void Event_PlatformServicesAuthenticated(PlatformServicesAuthenticatedEvent e)
    {
        Singleton<PlatformServices>.Instance.ReportScore(Global.Int.HighScore);
        Singleton<PlatformServices>.Instance.GetHighScore((score) =>
        {
            if(score > Global.Int.HighScore)
            {
                Global.Int.HighScore = score;
            }
        });
    }
    #endregion

    #region tips
    /// <summary>
    /// The reward is looked up from GameTimer.TimeLeftScalar. The shared TipEffectSettings asset
    /// carries the amount into the spawned effect, which appears at the current target zone: the
    /// delivery that was just made, since OnPlateDelivered retargets only later.
    /// </summary>
    void GiveTip()
    {
        int tipReward = TipSettings.GetTipReward(GameTimer.TimeLeftScalar);
        Global.Int.Tips += tipReward;

        if (tipReward > 0)
        {
            TipEffectSettings.Value = tipReward;
            EffectManager.Instance.SpawnEffect(EffectType.Tip, TargetZone.transform.position, TipEffectSettings);
        }
    }
    #endregion

    #region targeting
    /// <summary>
    /// The current target is passed to World along with the distance and player position. If no
    /// building comes back, the error is logged and the previous target stays in place.
    /// </summary>
    void SetNewTarget(float searchDistance)
    {
        Building target = World.GetRandomTarget(searchDistance, Player.transform.position, TargetBuilding);
        if (target == default(Building))
        {
            Debug.LogError("[ClassicGameManager](SetNewTarget) World.GetRandomTarget returned an empty target! All is wrong with the World");
            return;
        }
        SetTarget(target);
    }

    /// <summary>
    /// The glow and indicator are both updated from the new target. The indicator sprite is chosen
    /// from the player's state at the time of the call.
    /// </summary>
    void SetTarget(Building target)
    {
        TargetBuilding = target;
        World.SetActiveTarget(target);
        TargetGlowController.Instance.SetTarget(TargetZone);
        TargetIndicator.SetIndicatorSprite(Player.State);
    }
    #endregion

    /// <summary>
    /// Starting is refused while a round runs or the game is paused. ResetGame runs before
    /// GameRunning is set, so the fresh timer and target are ready for the next UpdateGameRunning.
    /// </summary>
    public void StartGame()
    {
        if (GameRunning)
        {
            Debug.LogWarning("StartGame was called, but the game is already running!");
            return;
        }
        if (Singleton<PauseManager>.Instance.IsPaused)
        {
            Debug.LogWarning("StartGame was called, but the game is paused!");
            return;
        }

        if(Global.Bool.ShowTutorial)
        {
            UnityEngine.Analytics.AnalyticsEvent.FirstInteraction();
        }

        ResetGame();
        GameRunning = true;
        AudioManager.Instance.PlayOneShot(GearShift);
        EventDispatcher.Dispatch(EventCache.GameStarted);
        UnityEngine.Analytics.AnalyticsEvent.GameStart();
    }

    void EndGameReset()
    {
        AudioManager.Instance.Mixer.SetFloat("MasterPitch", 1);
        VignetteModel.Settings settings = PPP.vignette.settings;
        settings.intensity = 0;
        PPP.vignette.settings = settings;

        ResetTimer();
        fumesLerpStarted = false;
    }

    /// <summary>
    /// Score reporting and saving happen before GameStopped is dispatched. NewHighScore stays set
    /// only if the final score still equals the stored high score.
    /// </summary>
    public void StopGame()
    {
        if (!GameRunning)
        {
            Debug.LogWarning("StopGame was called, but the game is not running!");
            return;
        }

        UnityEngine.Analytics.AnalyticsEvent.GameOver(null, new System.Collections.Generic.Dictionary<string, object>() { { "score", Global.Int.Score } });
        Singleton<PlatformServices>.Instance.ReportScore(Global.Int.Score);
        GameRunning = false;

        if(NewHighScore)
        {
            NewHighScore = Global.Int.Score == Global.Int.HighScore;
        }
        if(NewHighScore)
        {
            UnityEngine.Analytics.AnalyticsEvent.Custom("new_high_score", new Dictionary<string, object>() { { "score", Global.Int.Score } });
        }
        Global.Int.Save();

        EventDispatcher.Dispatch(EventCache.GameStopped);

        // This check has to run before EndGameReset, because EndGameReset refills the timer. A
        // timer at exactly 0, or a round ended on fumes, shows the out-of-gas title; a manual
        // restart shows the normal title.
        if (GameTimer.TimeLeft == 0 || RunninOnFumes)
        {
            OuttaGasTitle.gameObject.SetActive(true);
        }
        else
        {
            Title.gameObject.SetActive(true);
        }
        EndGameReset();

        // This overrides the zero intensity set in EndGameReset with the stored baseline.
        SetVignetteIntensity(defaultPPPVignetteIntensity);
        FumesLerp.Reset();
        RunninOnFumes = false;
        fumesLerpStarted = false;
    }

    #region screen dim
    public void DimScreen()
    {
        SetRTLightness(DimLightness);
    }

    public void UndimScreen()
    {
        SetRTLightness(NormalLightness);
    }

    /// <summary>
    /// The interpolant runs from 0 to 1 as the timer counts down; a 0.5 s length with 0.2 s left
    /// gives t = 0.6. Clamping the timer to 0 makes the last frame land exactly on the target
    /// colour.
    /// </summary>
    void UpdateScreenDim()
    {
        if(dimAnimTimer > 0)
        {
            dimAnimTimer -= Time.deltaTime;
            if(dimAnimTimer < 0)
            {
                dimAnimTimer = 0;
            }

            float t = 1 - (dimAnimTimer / DimTransitionLength);

            runtimeGameRendererMaterial.color = Color.Lerp(rtStartColor, targetDimColor, t);
        }
    }

    /// <summary>
    /// The animation starts from the material's current colour, so a new dim or undim can take over
    /// partway through the previous one. Only the third HSV component, the value, is replaced; hue
    /// and saturation are kept.
    /// </summary>
    void SetRTLightness(float val)
    {
        rtStartColor = runtimeGameRendererMaterial.color;
        float h, s, l;
        Color.RGBToHSV(rtStartColor, out h, out s, out l);
        l = val;
        targetDimColor = Color.HSVToRGB(h, s, l);
        dimAnimTimer = DimTransitionLength;
    }
    #endregion

    #region hit frame
    /// <summary>
    /// The call is ignored while a hit frame is already running or when the length is 0.
    /// </summary>
    public void SetHitFrame(float length)
    {
        if(hitRoutine != null || length == 0)
        {
            return;
        }
        hitRoutine = StartCoroutine(HitFrameRoutine(length));
    }

    /// <summary>
    /// Game time is frozen with timeScale 0, and the wait is measured with realtimeSinceStartup,
    /// which timeScale does not affect. timeScale is then set back to 1, not to whatever it was
    /// before.
    /// </summary>
    IEnumerator HitFrameRoutine(float length)
    {
        float startTime = Time.realtimeSinceStartup;
        Time.timeScale = 0;
        while (Time.realtimeSinceStartup < (startTime + length))
        {
            yield return null;
        }
        Time.timeScale = 1;
        hitRoutine = null;
    }
    #endregion
}
