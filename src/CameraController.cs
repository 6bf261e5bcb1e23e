using UnityEngine;

/// <summary>
/// The game camera: renders the world into the game's render texture and follows the player's car,
/// keeping the offset it starts with (its height above the world included). It does not turn with
/// the car.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraController : MonoBehaviour
{
    [Tooltip("The render texture the game is drawn into (left as set on the Camera when empty)")]
    public RenderTexture RenderTarget;
    [Tooltip("The transform to follow (the player)")]
    public Transform Target;

    private Camera _camera;
    private Vector3 offset;

    public Camera Camera
    {
        get
        {
            // Looked up on first use, so callers may read it before this component wakes.
            if (_camera == null)
                _camera = GetComponent<Camera>();
            return _camera;
        }
    }

    private void Awake()
    {
        if (RenderTarget != null)
            Camera.targetTexture = RenderTarget;
    }

    private void Start()
    {
        offset = transform.position - Target.position;
    }

    /// <summary>
    /// Runs after the frame's movement, so the car is never drawn a frame behind.
    /// </summary>
    private void LateUpdate()
    {
        transform.position = Target.position + offset;
    }
}
