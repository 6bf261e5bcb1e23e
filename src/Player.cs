/*
 * Drives the player car: steering input builds a turn rate, speed accelerates toward a per-frame
 * cap, and each running Update sets velocity along the car's facing. Game events arrive through
 * EventDispatcher listeners registered in Awake. Init, run on GameInitEvent, must come before
 * ResetValues, EndGameReset or Update, since it creates the screech source and collision timer
 * they use. Obstacle contacts reflect the stored velocity off a raycast normal, dampen quick
 * repeat hits, turn the car to the new heading and fire feedback. Target zones alternate Pickup
 * and Delivery states and score a point on each delivery.
 */
using CyleBex;
using CyleBex.Utility;
using CyleBex.Events;
using Rewired;
using System;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

[RequireComponent(typeof(Rigidbody2D), typeof(AudioSource))]

public class Player : MonoBehaviour
{
    #region Properties
    [Header("General")]
    public SpriteRenderer CarSprite;
    public SpriteRenderer CarTintableSprite;
    public Transform SkinExtrasParent;
    public Image[] TintableUIElements;

    [Header ("Movement")]
    public float Speed;
    public float SpeedModifier = 1f;
    public float Acceleration;
    public float RotationSpeed;
	[Tooltip ("The maximum rotation speed of the player, after RotSpeedInfluence is applied")]
    public float MaxRotationSpeed;
	[Tooltip("How much the rotation speed is infuenced by player's current speed")]
	public float RotSpeedInfluence = 1f;
    public float RotationAcceleration;
    public float RotationDampening;
    public float SlowSpeedModifier;
    public float CurRotSpeed { get { return curRotSpeed; } }

	[Header("Collision")]
    public float VibrationIntensity = .5f;
    public float VibrationDuration = .25f;
	[Tooltip("Layermask used when raycasting for obstacle hits")]
    public LayerMask ObstacleLayers;
	[Tooltip("Maximum distance for obstacle hit raycast")]
    public float CollisionRaycastDistance;
	[Tooltip ("How far from perpindicular can the player be for repeat collision dampening to be applied")]
	[Range (0, 35)]
    public float RepeatCollisionAngleMax = 10;
	[Tooltip("How much of the player's velocity is preserved after a repeat collision")]
	[Range (.8f, .999f)]
    public float RepeatCollisionDampeningMax = .9f;
	[Tooltip("Maximum length of time between collisions for dampening to be applied")]
	[Range (0f, .5f)]
    public float RepeatCollisionTimeMax = .3f;
	[Tooltip("[CURRENTLY DISABLED, TO BE REMOVED] Maximum angle between surface normal and player's reflected velocity for reflection smudging to happen")]
	[Range (0f, 90f)]
    public float ReflectionSmudgeAngle;
	[Tooltip("[CURRENTLY DISABLED, TO BE REMOVED] Degrees to smudge reflection if under threshold")]
	[Range (0f, 10f)]
    public float ReflectionSmudgeAngleMax;
    public Vector2 LastVelo { get { return lastVelo; } }
    /// <summary>
    /// Forward speed along transform.right. UpdateAccel raises and clamps it, while collisions and
    /// destructibles multiply it.
    /// </summary>
    private float curSpeed;
    /// <summary>
    /// Per-frame cap multiplier collected from slow zones and SlowSpeedModifier, then consumed and
    /// reset to 1 by UpdateAccel.
    /// </summary>
    private float frameSpeedModifier;
    private float curRotSpeed;
    /// <summary>
    /// Velocity read at the start of each running Update. Obstacle hits reflect this value instead
    /// of the body's current velocity.
    /// </summary>
    private Vector2 lastVelo;
    /// <summary>
    /// Set by the first obstacle response in a frame and cleared at the end of Update, so several
    /// contacts in one frame cause one reflection.
    /// </summary>
    private bool flippedThisFrame;

    [Header ("AARS")]
    public float AxisAlignedRotationSpeedModifier;
    public float AARSMin;
    public float CollisionRotationOffset;
    #region Audio
    [Header("Audio")]
    public PooledAudioResource PickupSound;
    public PooledAudioResource DeliverySound;
    public PooledAudioResourceMultiple CollisionSounds;
    public PooledAudioResource ScreechClip;
    public PooledAudioResource HornClip;
    private PooledAudioSource screechSource;
    private PooledAudioSource hornSource;
	#endregion
	private DriverState state;
    public Vector2 Velocity { get { return body.velocity; } }
    public DriverState State {  get { return state; } }
    private Rigidbody2D body;
    private Vector3 pausedVelocity;
    private Vector3 startPos;

    [Header("Misc")]
    public UIWheelController UIWheelController;
    private Color color;
    public Color Color
    {
        get { return color; }
        set { SetColor(value); }
    }

    /// <summary>
    /// Reset after every obstacle hit and advanced in Update while unfinished. While it is
    /// unfinished, GetRepeatCollisionDampening applies.
    /// </summary>
    private Timer repeatCollisionTimer;
    #endregion

    /// <summary>
    /// Example: Speed 10, SpeedModifier 1, MasterSpeed 1.5 gives 15.
    /// </summary>
    private float MaxSpeed
    {
        get
        {
            return Speed * SpeedModifier * GameManager.Instance.MasterSpeed;
        }
    }

    #region Event Handling
    /// <summary>
    /// Listeners are added here, before Init, so the GameInitEvent that calls Init can be received.
    /// </summary>
    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        if (body == null)
        {
            Debug.LogError("Could not find attached rigidbody!");
        }
        Color = CarTintableSprite.color;
        AddEventListeners();
    }
    private void Event_OnGameInit(GameInitEvent e)
    {
        Init();
    }
    private void Event_OnGameReset(GameResetEvent e)
    {
        ResetValues();
    }
    private void Event_OnGameStopped(GameStoppedEvent e)
    {
        EndGameReset();
    }

    private void Event_OnGamePaused(PauseEvent e)
    {
        // The velocity is stored, then zeroed. Update also keeps it at zero on every paused frame.
        pausedVelocity = body.velocity;
        body.velocity = Vector3.zero;
    }
    private void Event_OnGameUnpaused(UnpauseEvent e)
    {
        // If the game stopped while paused, the saved velocity is dropped and the car stays still.
        if (!GameManager.Instance.GameRunning)
        {
            return;
        }
        body.velocity = pausedVelocity;
    }
    private void Event_OnSkinChanged(SkinChangedEvent e)
    {
        UnlockableSkin skin = e.Skin;
        SetSpriteRendererSprite(CarSprite, skin.UntintedCarSprite);
        SetSpriteRendererSprite(CarTintableSprite, skin.TintedCarSprite);
        SetColor(skin.CarTint);
        // Hiding everything first leaves the old skin's extras disabled when the new skin does not
        // list them.
        HideAllSkinExtras();
        AddSkinExtras(skin.CarExtras);
    }
    private void HideAllSkinExtras()
    {
        for (int i = 0; i < SkinExtrasParent.childCount; i++)
        {
            SkinExtrasParent.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Each extra is matched to an existing child by name. A match is re-enabled and the search
    /// stops; otherwise the prefab is instantiated under SkinExtrasParent.
    /// </summary>
    private void AddSkinExtras(GameObject[] extras)
    {
        for (int i = 0; i < extras.Length; i++)
        {
            var found = false;
            for (int j = 0; j < SkinExtrasParent.childCount; j++)
            {
                if (SkinExtrasParent.GetChild(j).name.Equals(extras[i].name))
                {
                    SkinExtrasParent.GetChild(j).gameObject.SetActive(true);
                    found = true;
                    break;
                }
            }
            if (found)
            {
                continue;
            }
            var newObj = Instantiate<GameObject>(extras[i], SkinExtrasParent);
            // Instantiate adds a "(Clone)" suffix, so renaming to the prefab name lets later skin
            // changes find and reuse this child.
            newObj.name = extras[i].name;
        }
    }
    private void SetSpriteRendererSprite(SpriteRenderer renderer, Sprite sprite)
    {
        // Assigns only on change, so reapplying the same skin leaves the renderer untouched.
        if (renderer.sprite != sprite)
        {
            renderer.sprite = sprite;
        }
    }
    #endregion

    #region Variable Logic Methods
    public void Init()
    {
        // ResetPosition returns the car to this spot.
        startPos = transform.position;
        
        // UpdateInput sets this source's volume each frame, and the callback passed to Play clears
        // the field. ResetValues and EndGameReset dereference it, so it must exist before they run
        // below.
        screechSource = AudioManager.Instance.Play(ScreechClip, 0, 1, true, 0, () => 
        {
            screechSource = null;
        });
        repeatCollisionTimer = Timer.Start(RepeatCollisionTimeMax);
        // Both resets run so score, state, speed, modifiers and velocity all start fresh.
        ResetValues();
        EndGameReset();
    }
    public void ResetPosition()
    {
        transform.position = startPos;
    }
    private void AddEventListeners()
    {
        EventDispatcher.AddListener<GameResetEvent>(Event_OnGameReset);
        EventDispatcher.AddListener<GameInitEvent>(Event_OnGameInit);
        EventDispatcher.AddListener<GameStoppedEvent>(Event_OnGameStopped);
        EventDispatcher.AddListener<PauseEvent>(Event_OnGamePaused);
        EventDispatcher.AddListener<UnpauseEvent>(Event_OnGameUnpaused);
        EventDispatcher.AddListener<SkinChangedEvent>(Event_OnSkinChanged);

        AddInputListeners();
    }
    private void AddInputListeners()
    {
        RewiredHelper.AddPlayerListener(Rewired_OnHornPressed, "Horn", InputActionEventType.ButtonJustPressed, Rewired.UpdateLoopType.Update);
        RewiredHelper.AddPlayerListener(Rewired_OnHornReleased, "Horn", InputActionEventType.ButtonJustReleased, Rewired.UpdateLoopType.Update);
    }
    private void SetColor(Color c)
    {
        CarTintableSprite.color = c;
        for (int i = 0; i < TintableUIElements.Length; i++)
        {
            TintableUIElements[i].color = c;
        }
    }

    public void ResetValues()
    {
        // Clears only score, state and screech volume; EndGameReset handles motion.
        Global.Int.Score = 0;
        state = DriverState.Pickup;
        screechSource.Source.volume = 0;
    }

    public void EndGameReset()
    {
        curSpeed = 0;
        frameSpeedModifier = 1;
        SpeedModifier = 1;
        // Copying the zeroed velocity into pausedVelocity and lastVelo keeps a later unpause or
        // collision reflection from reusing old motion.
        body.velocity = Vector3.zero;
        pausedVelocity = body.velocity;
        lastVelo = body.velocity;
        screechSource.Source.volume = 0;
    }

    /// <summary>
    /// Non-additive calls keep the smallest value. From 1, a zone at 0.5 gives 0.5, and a second
    /// zone at 0.7 leaves 0.5. Additive calls multiply, so 0.5 then 0.8 gives 0.4.
    /// </summary>
    public void ApplyFrameSpeedModifier(float modifier, bool additive = false)
    {
        if (additive)
        {
            frameSpeedModifier *= modifier;
        }
        else if (modifier < frameSpeedModifier)
        {
            frameSpeedModifier = modifier;
        }
    }
    public bool CheckAnyInputDown()
    {
        // Returns false until Rewired is ready, otherwise true if the horizontal axis is off
        // center or Horn is held.
        return RewiredHelper.IsReady && (RewiredHelper.Player.GetAxis("Horizontal") != 0 || RewiredHelper.Player.GetButton("Horn"));
    }
    #endregion

    #region Input & Movement Methods
    // Checking for input only while game is running
    private void Update()
    {
        // While the game is stopped or paused, velocity is held at zero and no rotation, input,
        // speed or timer update happens.
        if (!GameManager.Instance.GameRunning || Singleton<PauseManager>.Instance.IsPaused)
        {
            if (body.velocity != Vector2.zero)
            {
                body.velocity = Vector2.zero;
            }
            return;
        }

        lastVelo = body.velocity;
        // Rotation uses the previous frame's curRotSpeed, before UpdateInput changes it.
        UpdateRotation();

        // UpdateInput can lower frameSpeedModifier before UpdateAccel consumes it, and UpdateVelo
        // then applies the resulting speed along the new facing.
        UpdateInput();
        UpdateAccel();
        UpdateVelo();

        if (!repeatCollisionTimer.IsFinished)
        {
            repeatCollisionTimer.Update();
        }

        if (flippedThisFrame)
        {
            flippedThisFrame = false;
        }
    }
    private void UpdateInput()
    {
        if (Singleton<PauseManager>.Instance.IsPaused)
        {
            return;
        }
        float horAxis = RewiredHelper.Player.GetAxis("Horizontal");
        float aars = GetAxisAlignedRotationSpeedModifier();
        // Positive axis input lowers curRotSpeed, which turns clockwise.
        curRotSpeed -= RotationAcceleration * (horAxis) * Time.deltaTime;
        if (horAxis == 0)
        {
            curRotSpeed = Mathf.Lerp(curRotSpeed, 0, RotationDampening * Time.deltaTime);
        }
        else if (curRotSpeed != 0 && Mathf.Sign(horAxis) == Mathf.Sign(curRotSpeed))
        {
            // After the step above, if the turn still runs against the input, it is zeroed so a
            // reversal starts from rest. For example, with the axis at +1 and curRotSpeed still
            // positive, it becomes 0.
            curRotSpeed = 0;
        }
        float maxRotSpeed = RotationSpeed * aars;
		// With RotationSpeed 200, aars 1 and curSpeed 5, influence 1 gives 1000, influence 0.5
		// gives 600 and influence 0 gives 200. A MaxRotationSpeed of 300 then caps it at 300.
		maxRotSpeed = Mathf.LerpUnclamped (maxRotSpeed, maxRotSpeed * curSpeed, RotSpeedInfluence);
		if (maxRotSpeed > MaxRotationSpeed * aars)
		{
			maxRotSpeed = MaxRotationSpeed * aars;
		}
		    curRotSpeed = Mathf.Clamp(curRotSpeed, -maxRotSpeed, maxRotSpeed);
        // Screech volume follows how close the turn rate is to its cap, from 0 to 1. A cap of
        // zero, such as at zero speed with full influence, gives silence.
        screechSource.Source.volume = maxRotSpeed == 0 ? 0 : Mathf.Abs(curRotSpeed) / maxRotSpeed;
        // Additive, so SlowSpeedModifier is multiplied into the frame modifier on every running
        // frame, on top of any slow zone.
        ApplyFrameSpeedModifier(SlowSpeedModifier, true);
    }
    private void Rewired_OnHornPressed(InputActionEventData data)
    {
        // Each press starts a new horn source, and its callback clears hornSource.
        hornSource = AudioManager.Instance.Play(HornClip, 1, 1, true, 0, () =>
        {
            hornSource = null;
        });
    }
    private void Rewired_OnHornReleased(InputActionEventData data)
    {
        // hornSource is null once the Play callback has run, so only a still-held source is
        // stopped.
        if (hornSource != null)
        {
            hornSource.Stop();
        }
    }
    #endregion

    #region Transform Updating Methods
    private void UpdateRotation()
    {
        // Turns about z; positive curRotSpeed turns counter-clockwise.
        transform.rotation *= Quaternion.Euler(0, 0, curRotSpeed * Time.deltaTime);
    }
    private void UpdateAccel()
    {
        curSpeed += Acceleration * Time.deltaTime;
        // The clamp cuts speed at once rather than decelerating. With MaxSpeed 15, frame modifier
        // 0.5 and OuttaGasSpeedMod 1, a speed of 12 drops to 7.5.
        curSpeed = Mathf.Clamp(curSpeed, 0, MaxSpeed * frameSpeedModifier * GameManager.Instance.OuttaGasSpeedMod);
        frameSpeedModifier = 1;
    }
    private void UpdateVelo()
    {
        // Velocity always follows the facing, so after a hit the car keeps the reflected direction
        // only because RotateOnCollision turned it to match.
        body.velocity = transform.right * curSpeed;
    }
    /// <summary>
    /// Uses the larger absolute component of the facing. With AARSMin 0.9, facing (1,0) maps to 1
    /// and returns AxisAlignedRotationSpeedModifier. Facing (0.95,0.31) maps to 0.5, halfway
    /// between 1 and the modifier. At 45 degrees the components are 0.707, below the minimum, so it
    /// returns 1.
    /// </summary>
    private float GetAxisAlignedRotationSpeedModifier()
    {
        Vector2 normal = transform.right;
        normal.x = Mathf.Abs(normal.x);
        normal.y = Mathf.Abs(normal.y);
        float axisAligned = normal.x;
        if (normal.y > normal.x)
        {
            axisAligned = normal.y;
        }
        if (axisAligned < AARSMin)
        {
            return 1;
        }
        axisAligned = (axisAligned - AARSMin) / (1 - AARSMin);
        float modifier = Mathf.Lerp(1, AxisAlignedRotationSpeedModifier, axisAligned);
        return modifier;
    }
    #endregion

    #region Collision Methods
    public void OnCollisionEnter2D(Collision2D collision)
    {
        OnCollision(collision);
    }

    /// <summary>
    /// Stay also routes here, so sustained contact keeps producing responses, limited to one per
    /// frame by flippedThisFrame.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        OnCollision(collision);
    }

    private void OnCollision(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            OnObstacleHit(collision);
        }
        else if (collision.gameObject.CompareTag("Target Zone"))
        {
            OnTargetZoneHit();
        }
    }

    private void OnTargetZoneHit()
    {
        // Each zone touch flips the state, so a pickup must come before each scoring delivery.
        switch (state)
        {
            case DriverState.Delivery:
                OnPlateDelivered();
                break;
            case DriverState.Pickup:
                OnPlatePickup(); 
                break;
        }
    }
    private void OnObstacleHit (Collision2D collision)
    {
        if (flippedThisFrame)  //If multiple colliders hit the player at once, we don't want to send them flying off into space from flipping one vector multiple times
        {
            return;
        }

        var contact = GetContactPoint(collision);
        var surface = GetSurfaceNormal(contact);

        // Reflection sets the new direction, then speed is scaled by repeat dampening, which is at
        // most 1.
        body.velocity = GetCollisionVelocity(surface);
        curSpeed *= GetRepeatCollisionDampening(body.velocity, surface);

        RotateOnCollision(surface);
        PlayRandomCollisionSound();
        VibrateOnHit();

        EventDispatcher.Dispatch(ScreenshakeEvent.GetCached());

        // The sign of the contact offset projected on the facing picks the tilt side; exactly zero
        // gives no tilt.
        var localCollision = (Vector2)contact.point - (Vector2)transform.position;
        var angle = Vector2.Dot(localCollision, transform.right);
        UIVisualEffects.TiltAngle tiltAngle;
        if (angle < 0)
        {
            tiltAngle = UIVisualEffects.TiltAngle.Left;
            GameManager.Instance.UIVisualFX.Tilt(tiltAngle);
        }
        else if (angle > 0)
        {
            tiltAngle = UIVisualEffects.TiltAngle.Right;
            GameManager.Instance.UIVisualFX.Tilt(tiltAngle);
        }

        GameManager.Instance.SetHitFrame(GameManager.Instance.CollisionHitFrameTime);

        // Marked after all feedback, and the timer is reset so a hit within the window is
        // dampened.
        flippedThisFrame = true;
        repeatCollisionTimer.Reset();
    }

    private Vector2 GetCollisionVelocity(Vector2 surfaceNormal)
    {
        // Reflect computes v - 2(v·n)n. For example, lastVelo (5,0) against normal (-1,0) gives
        // (-5,0).
        Vector2 reflectedVelo = Vector2.Reflect(lastVelo, surfaceNormal);
        return reflectedVelo;
    }
    private float GetRepeatCollisionDampening(Vector2 velo, Vector2 surfaceNormal)
    {
        // No dampening once the window since the last hit has run out.
        if (repeatCollisionTimer.IsFinished)
        {
            return 1;
        }
        var angle = Vector2.Angle(surfaceNormal, velo);
        // Lerp clamps t, so angles at or above RepeatCollisionAngleMax give 1. With a maximum of
        // 0.9 and an angle limit of 10, an angle of 5 gives 0.95 and an angle of 0 gives 0.9.
        var dampening = Mathf.Lerp(RepeatCollisionDampeningMax, 1, angle / RepeatCollisionAngleMax);
        return dampening;
    }
    private void VibrateOnHit ()
    {
        if (!Global.Bool.HapticsEnabled) { return; }
        RewiredHelper.Player.SetVibration(0, VibrationIntensity, VibrationDuration);
        MMVibrationManager.Haptic(HapticTypes.LightImpact);
    }

    private ContactPoint2D GetContactPoint(Collision2D collision)
    {
        // A one-slot array makes GetContacts fill only the first contact.
        ContactPoint2D[] contacts = new ContactPoint2D[1];
        collision.GetContacts(contacts);
        return contacts[0];
    }

    private Vector2 GetSurfaceNormal(ContactPoint2D contactPoint)
    {
        var raycastDir = contactPoint.point - (Vector2)transform.position;

        // On a miss the returned hit holds a zero normal, and Reflect then returns lastVelo
        // unchanged.
        return Physics2D.Raycast(transform.position, raycastDir, CollisionRaycastDistance, ObstacleLayers.value).normal;
    }

    private void _moveOnCollision(ContactPoint2D contactPoint)
    {
        // Takes the lower-left and lower-right corners of the collider bounds, then moves the car
        // back along the deeper of their penetration vectors.
        var minBoundsPoint = (Vector2)contactPoint.otherCollider.bounds.min;
        var maxBoundsPoint = new Vector2(minBoundsPoint.x + contactPoint.otherCollider.bounds.extents.x * 2, minBoundsPoint.y);
        var minCorner = _getCollisionDepthVector(contactPoint, minBoundsPoint);
        var maxCorner = _getCollisionDepthVector(contactPoint, maxBoundsPoint);
        var depthVector = minCorner;
        if (maxCorner.sqrMagnitude > minCorner.sqrMagnitude)
        {
            depthVector = maxCorner;
        }
        transform.position += -(Vector3)depthVector;
    }
    private Vector2 _getCollisionDepthVector(ContactPoint2D contactPoint, Vector2 point)
    {
        var minToPoint = point - contactPoint.point;
        // A corner on the normal's side is not penetrating. Otherwise the offset is projected on
        // -normal to give the depth vector.
        if (Vector2.Dot(minToPoint, contactPoint.normal) >= 0)
        {
            return Vector2.zero;
        }
        return Vector3.Project(minToPoint, -contactPoint.normal);
    }
    #endregion

    private void OnPlatePickup()
    {
        state = DriverState.Delivery;
        AudioManager.Instance.PlayOneShot(PickupSound, 1, 1, 0);
        EventDispatcher.Dispatch(EventCache.PlatePickup);
    }
    private void OnPlateDelivered()
    {
        Global.Int.Score++;
        state = DriverState.Pickup;
        AudioManager.Instance.PlayOneShot(DeliverySound, 1, 1, 0);
        EventDispatcher.Dispatch(EventCache.PlateDelviered);
    }
    private void PlayRandomCollisionSound()
    {
        AudioManager.Instance.PlayOneShot(CollisionSounds, 1, 1, 0);
    }

    private void RotateOnCollision(Vector2 normal)
    {
        var velo = body.velocity;
        // Atan2 gives the new heading in degrees. Velocity (-5,0) gives 180, so at z 0 the car
        // turns 180 degrees around a pivot CollisionRotationOffset ahead of its center.
        var angle = Mathf.Atan2(velo.y, velo.x);
        angle *= Mathf.Rad2Deg;
        transform.RotateAround(transform.position + (transform.right * CollisionRotationOffset), Vector3.forward, angle - transform.rotation.eulerAngles.z);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.GetComponent<SlowZone>() != null)
        {
            // A slow zone lowers this frame's cap, keeping the smallest zone value.
            ApplyFrameSpeedModifier(collision.GetComponent<SlowZone>().SpeedModifier);
        }
        else if (collision.CompareTag("Destructable"))
        {
            // Each stay step multiplies speed by the factor that World.HitDestructible returns.
            var mult = World.Instance.HitDestructible(collision.transform, transform.position);
            curSpeed *= mult;
        }
    }
}
