/*
 * Animates a plate marker that flies from the target indicator to the player on pickup and flies
 * off on delivery. After GameInitEvent, pickup and delivery events drive a four-state machine
 * through SetState. PickupAnim snaps to the target indicator's arrow and plays the arrow sprite
 * frames while lerping toward PlayerAnchor, then turns into Carrying, which keeps following the
 * anchor. DeliverAnim lerps to DeliveredTargetPos and then returns to Idle, which hides and resets
 * everything. Update advances the current state's lerp and frames, then restores the original
 * world z.
 */
using UnityEngine;
using CyleBex.Events;

public class PlateIndicator : MonoBehaviour 
{
    [Header("Child Components")]
    public GameObject IndicatorObject;
    public SpriteRenderer ArrowSpriteRenderer;
    public SpriteRenderer IconRenderer;

    [Header("External Components")]
    public Player Player;
    public Transform PlayerAnchor;
    public TargetIndicator TargetIndicator;
    public GameManager GameManager;

    [Header("Animation Properties")]
    [Tooltip("Where the indicator goes when the plate is delivered (in local space)")]
    public Vector2 DeliveredTargetPos;
    public float LerpSpeed;
    public Sprite[] Animation;
    public float AnimationSpeed;
    
    private Animator indicatorAnimator;
    private PlateIndicatorState currentState;
    
    private Vector2 lerpStartPos;
    private Vector2 lerpTargetPos;
    private float lerpValue;

    private bool animFinished;
    private int currentFrame;
    private float frameLength;
    private float timeToNextFame;

    private float initialZ;

    private void Awake()
    {
        AddEventListeners();
    }

    void AddEventListeners()
    {
        EventDispatcher.AddListener<GameInitEvent>(e =>
        {
            Init();
        });

        EventDispatcher.AddListener<GameResetEvent>(e =>
        {
            ResetValues();
        });
    }

    void Init()
    {
        // Captured once here; SetZ writes it back every frame because the Vector2 lerps set
        // localPosition with a z of 0.
        initialZ = transform.position.z;
        indicatorAnimator = IndicatorObject.GetComponent<Animator>();

        EventDispatcher.AddListener<PlatePickupEvent>(e =>
        {
            SetState(PlateIndicatorState.PickupAnim);
        });

        EventDispatcher.AddListener<PlateDeliveredEvent>(e =>
        {
            SetState(PlateIndicatorState.DeliverAnim);
        });

        ResetValues();
    }

    void ResetValues()
    {
        IndicatorObject.SetActive(false);
        lerpValue = 0;
        currentState = PlateIndicatorState.Idle;
        ResetAnim();
    }

    void Update()
    {
        switch (currentState)
        {
            case PlateIndicatorState.Idle:
            
            break;

            case PlateIndicatorState.PickupAnim:
            // The target is recomputed every frame so the marker chases the moving player while
            // lerpStartPos stays fixed.
            lerpTargetPos = GetCarryingTargetPos();
            UpdateLerp();
            UpdateAnim();
            if (animFinished)
            {
                SetState(PlateIndicatorState.Carrying);
            }
            break;

            case PlateIndicatorState.Carrying:
            lerpTargetPos = GetCarryingTargetPos();
            UpdateLerp();
            break;

            case PlateIndicatorState.DeliverAnim:
            UpdateLerp();
            // UpdateLerp clamps lerpValue to exactly 1 only on the frame after it passes 1, so
            // this check succeeds one frame late.
            if (lerpValue == 1f)
            {
                SetState(PlateIndicatorState.Idle);
            }
            break;
        }

        SetZ();
    }

    void SetZ()
    {
        Vector3 pos = transform.position;
        pos.z = initialZ;
        transform.position = pos;
    }

    void ResetAnim()
    {
        animFinished = false;
        currentFrame = 0;
        // frameLength is still 0 until StartAnim first runs, so resets from ResetValues start with
        // an empty timer.
        timeToNextFame = frameLength;
        SetAnimationFrame(currentFrame);
    }

    void StartAnim()
    {
        // Must come before ResetAnim, which copies frameLength into the timer. Example: 6 sprites
        // at AnimationSpeed 12 gives 0.5 seconds per frame.
        frameLength = Animation.Length / AnimationSpeed;
        ResetAnim();
    }

    void UpdateAnim()
    {
        timeToNextFame -= Time.deltaTime;
        if (timeToNextFame <= 0f)
        {
            ++currentFrame;
            // Stops before indexing past the array, so the last sprite stays shown.
            if (currentFrame == Animation.Length)
            {
                animFinished = true;
                return;
            }

            SetAnimationFrame(currentFrame);
            timeToNextFame = frameLength;
        }
    }

    void SetAnimationFrame(int frame)
    {
        ArrowSpriteRenderer.sprite = Animation[frame];
    }

    void StartLerp(Vector2 from, Vector2 to)
    {
        lerpStartPos = from;
        lerpTargetPos = to;
        lerpValue = 0;
    }

    void UpdateLerp()
    {
        if (lerpValue >= 1f)
        {
            lerpValue = 1f;
            
        }
        else
        {
            // Example: LerpSpeed 2 finishes in about half a second, whatever the distance.
            lerpValue += Time.deltaTime * LerpSpeed;
        }

        transform.localPosition = Vector2.Lerp(lerpStartPos, lerpTargetPos, lerpValue);
    }

    void OnStateChanged(PlateIndicatorState lastState)
    {
        switch (currentState)
        {
            case PlateIndicatorState.Idle:
                ResetValues();
                break;

            case PlateIndicatorState.PickupAnim:
                // Re-entering pickup from Carrying or DeliverAnim passes through Idle first, so
                // ResetValues hides the marker and clears the lerp and animation.
                if (lastState != PlateIndicatorState.Idle)
                {
                    SetState(PlateIndicatorState.Idle);
                    SetState(PlateIndicatorState.PickupAnim);
                }
                // Starts from where the target indicator's arrow currently is, converted into this
                // object's parent space.
                transform.localPosition = TransformWorldPos(TargetIndicator.Indicator.position);
                IndicatorObject.SetActive(true);
                indicatorAnimator.SetTrigger("Scale Down");
                StartAnim();
                StartLerp(transform.localPosition, GetCarryingTargetPos());
                break;

            case PlateIndicatorState.Carrying:
                break;

            case PlateIndicatorState.DeliverAnim:
                indicatorAnimator.SetTrigger("Scale Up");
                StartLerp(transform.localPosition, DeliveredTargetPos);
                break;
        }
    }

    void SetState(PlateIndicatorState s)
    {
        // Repeat events for the current state are ignored with a warning, so a second pickup
        // during PickupAnim does not restart it.
        if (s == currentState)
        {
            Debug.LogWarningFormat("Attempt to set indicator to state {0}, but it is already in that state!", s);
            return;
        }

        PlateIndicatorState lastState = currentState;
        currentState = s;
        OnStateChanged(lastState);
    }

    private enum PlateIndicatorState
    {
        Idle,
        PickupAnim,
        Carrying,
        DeliverAnim,
    }

    Vector2 GetCarryingTargetPos()
    {
        return TransformWorldPos(PlayerAnchor.position);
    }

    Vector2 TransformWorldPos(Vector2 pos)
    {
        // Converts into the parent's space, which transform.localPosition uses, so results can be
        // assigned to it directly; the Vector2 parameter drops the world z first.
        return transform.parent.InverseTransformPoint(pos);
    }
}
