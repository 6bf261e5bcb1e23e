/*
 * Steers an on-screen marker toward the current target zone. This object rotates about the
 * parent's origin, and the child Indicator is pushed out along its rotated local x axis. Point
 * state is used when the target is missing or outside the viewport margins: the rig snaps each
 * frame to aim from the player at the target, at MaxDist. Hover state eases the rig over the
 * target, sets the Indicator to -HoverHeight at HoverAngle, and wobbles it. Update checks for a
 * state switch, refreshes targets, applies them eased or instantly, then pins the icon at
 * IconFixedAngle.
 */
using UnityEngine;

public class TargetIndicator : MonoBehaviour 
{
    private enum TargetIndicatorState
    { 
        Point,
        Hover
    }

    [Header("Child Components")]
    public Transform Indicator;
    public SpriteRenderer Arrow;
    public SpriteRenderer Icon;
    public ParticleSystem Chevrons;

    [Header("Assets")]
    public Sprite PickupArrow;
    public Sprite DeliverArrow;
    public Sprite PickupIcon;
    public Sprite DeliverIcon;
    public Color PickupChevronColor;
    public Color DeliverChevronColor;

    [Tooltip("Top/Bottom and Left/Right margins (in viewport space) for building to be considered on screen")]
    public Vector2 OnScreenMargin;

    [Tooltip("The angle at which the indicator icon remains fixed")]
    public float IconFixedAngle;

    [Header("General Properties")]
    public float MaxDist = 270;
    public float HoverHeight = 60;
    public float HoverAngle = 90;

    [Header("Animation Properties")]
    [Tooltip("How many units long is the span of the hover animation")]
    public float WobbleAnimationAmplitude;
    [Tooltip("The speed of the hover animation")]
    public float WobbleAnimationSpeed;

    private bool hidden;
    /// <summary>
    /// Starts true, but Init enters Point, which turns it off.
    /// </summary>
    private bool easing = true;
    private float initialZ;

    private Vector2 hoverAnimationOffset;
    private float targetRot;
    private Vector2 targetPos;
    /// <summary>
    /// Holds the Indicator child's target local position; only x is set, by _setIndicatorDist.
    /// </summary>
    private Vector2 targetIndicatorState;
    public float DistEaseSpeed;
    public float RotEaseSpeed;

    private TargetIndicatorState state;

    void Awake()
    {
        if (!Arrow)
        {
            Debug.LogError("[TargetIndicator] Arrow isn't set!");
        }
        if (!Icon)
        {
            Debug.LogError("[TargetIndicator] Icon isn't set!");
        }

        AddEventListeners();
    }

    void AddEventListeners()
    {
        CyleBex.Events.EventDispatcher.AddListener<CyleBex.Events.GameInitEvent>(e =>
        {
            Init();
        });

        CyleBex.Events.EventDispatcher.AddListener<CyleBex.Events.GameResetEvent>(e =>
        {
            ResetValues();
        });
    }

    void Init()
    {
        // Kept in local space; _setZ writes it back because the Vector2 position assignments zero
        // z.
        initialZ = transform.localPosition.z;

        SetState(TargetIndicatorState.Point);
    }

    /// <summary>
    /// Any DriverState other than Delivery or Pickup leaves the sprites and chevron colour as they
    /// were.
    /// </summary>
    public void SetIndicatorSprite(DriverState state)
    {
        switch(state)
        {
            case DriverState.Delivery:
            Icon.sprite = DeliverIcon;
            Arrow.sprite = DeliverArrow;
            SetChevronColor(DeliverChevronColor);
            break;

            case DriverState.Pickup:
            Icon.sprite = PickupIcon;
            Arrow.sprite = PickupArrow;
            SetChevronColor(PickupChevronColor);
            break;
        }
    }

    void SetChevronColor(Color c)
    {
        // ParticleSystem.main is a struct view, but setting startColor on it still changes the
        // system, so no write-back is needed.
        var main = Chevrons.main;
        main.startColor = c;
    }

    void ResetValues()
    {
        SetIndicatorSprite(DriverState.Pickup);
    }

    void SetState(TargetIndicatorState state)
    {
        switch (state)
        {
            case TargetIndicatorState.Hover:
                // Easing is on so the rig glides from its pointing pose over to the target rather
                // than jumping.
                easing = true;
                _setIndicatorDist(-HoverHeight);
                targetRot = HoverAngle;
                Chevrons.Stop();
                break;


            case TargetIndicatorState.Point:
                // The wobble offset is cleared because only Hover updates it, and easing goes off
                // so the rig snaps straight back to the origin.
                hoverAnimationOffset = Vector2.zero;
                easing = false;
                _setIndicatorDist(MaxDist);
                transform.localPosition = Vector3.zero;
                _setZ();
                Chevrons.Play();
                break;
        }

        this.state = state;
    }

    void Update()
    {
        _checkStateChange();
        _updateState();

        _updateEasing();
        _updateIcon();
    }

    
    // Checks the state of the target relative to the player to see if we
    // should change to a new type of indicator display
    private void _checkStateChange()
    {
        // IsTargetOnScreen already returns false for a null zone, so the null checks here also
        // guard the call.
        switch (state)
        {
            case TargetIndicatorState.Hover:
                // if we are on hover and the target zone is gone/the target zone is off-screen..
                if (CyleBex.SingletonMB<GameManager>.Instance.TargetZone == null || !IsTargetOnScreen())
                {
                    // enter the point state
                    SetState(TargetIndicatorState.Point);
                }
                break;

            case TargetIndicatorState.Point:
                // if we are on point and the target zone exists/the target zone is on-screen..
                if (CyleBex.SingletonMB<GameManager>.Instance.TargetZone != null && IsTargetOnScreen())
                {
                    // enter the hover state
                    SetState(TargetIndicatorState.Hover);
                }
                break;
         }
    }

    // calls the function for the current state
    private void _updateState()
    {
        switch (state)
        {
            case TargetIndicatorState.Hover:
                _goToTargetPos();
                _updateAnimationOffset();
                break;

            case TargetIndicatorState.Point:
                _pointAtTarget();
                break;
        }
    }


    // -- HOVER METHODS -- //
    private void _goToTargetPos()
    {
        // The zone is non-null here because _checkStateChange, run just before in Update, leaves
        // Hover when it disappears.
        Vector2 loc = transform.parent.InverseTransformPoint(CyleBex.SingletonMB<GameManager>.Instance.TargetZone.transform.position);
        targetPos = loc;

    }

    // -- POINT METHODS -- //
    private void _pointAtTarget()
    {
        // update the target rot; with no target zone the arrow keeps its last rotation
        if (CyleBex.SingletonMB<GameManager>.Instance.TargetZone != null) { targetRot = _getRot(); }

        // go back home
        targetPos = Vector3.zero;
    }

    private void _setIndicatorDist(float dist)
    {
        targetIndicatorState = new Vector2(dist, 0f);
    }

    private  void _updateAnimationOffset()
    {
        // Example: amplitude 5 and speed 2 swing x between -5 and 5 over about 3.14 seconds; real
        // time keeps it moving even when the time scale is 0.
        hoverAnimationOffset.x = (Mathf.Cos(Time.realtimeSinceStartup * WobbleAnimationSpeed) * WobbleAnimationAmplitude);
    }
    
    // -- GLOBAL METHODS -- //
    private void _updateEasing()
    {
        if (easing)
        {
            // A lerp factor of speed times deltaTime approaches the target exponentially: speed 5
            // at 60 fps closes about 8% of the remaining gap each frame and slows as it nears.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, targetRot), RotEaseSpeed * Time.deltaTime);
            Indicator.localPosition = Vector2.Lerp(Indicator.localPosition, targetIndicatorState + hoverAnimationOffset, DistEaseSpeed * Time.deltaTime);
            transform.localPosition = Vector2.Lerp(transform.localPosition, targetPos, DistEaseSpeed * Time.deltaTime);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, targetRot);
            Indicator.localPosition = targetIndicatorState + hoverAnimationOffset;
            transform.localPosition = targetPos;
        }

        _setZ();
    }

    void _updateIcon()
    {
        Icon.transform.rotation = Quaternion.Euler(0, 0, IconFixedAngle);
    }

    void _setZ()
    {
        Vector3 pos = transform.localPosition;
        pos.z = initialZ;
        transform.localPosition = pos;
    }




    // -- COMPUTATION METHODS -- //
    // tells if the target building is onscreen
    private bool IsTargetOnScreen()
    { 
        if (CyleBex.SingletonMB<GameManager>.Instance.TargetZone == null) { return false; }

        Vector2 minMargin = OnScreenMargin;
        Vector2 maxMargin = Vector2.one - OnScreenMargin;

        Vector2 pos = CyleBex.SingletonMB<GameManager>.Instance.GameCamera.Camera.WorldToViewportPoint
            (CyleBex.SingletonMB<GameManager>.Instance.TargetZone.transform.position);

        // Example: OnScreenMargin (0.1, 0.05) accepts viewport x from 0.1 to 0.9 and y from 0.05
        // to 0.95, edges included.
        return (pos.x >= minMargin.x) && (pos.y >= minMargin.y) && (pos.x <= maxMargin.x) && (pos.y <= maxMargin.y);
    }

    private float _getRot()
    {
        Vector3 diff = CyleBex.SingletonMB<GameManager>.Instance.TargetZone.transform.position - CyleBex.SingletonMB<GameManager>.Instance.Player.transform.position;
        float dx = diff.x;
        float dy = diff.y;

        // Degrees in the range -180 to 180, with 0 along world +x; a target straight above the
        // player gives 90.
        return Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
    }

    private T _findObject<T>() where T : UnityEngine.Object
    {
        // FindObjectOfType returns null when no active object of that type exists, which triggers
        // the error log below.
        T retVal = FindObjectOfType<T>();
        
        if (!retVal)
        {
            Debug.LogError("Could not find object of type: " + typeof(T));
        }

        return retVal;
    }
}
