/*
 * Shakes and tilts two UI rect transforms. Initialize records each one's starting anchored
 * position and rotation, and every Update rebuilds their position from that start plus a shake
 * offset. Screenshake events set the active shake, and Tilt starts a timed rotation that
 * UpdateTilt undoes once its timer runs out.
 */
using CyleBex;
using CyleBex.Events;
using UnityEngine;

public class UIVisualEffects : MSBehaviour
{
	public RectTransform CarHUD;

	public RectTransform NonRTCanvas;

	public float RTCanvasShakeScale;

	private UIVFXData CarHUDData;

	private UIVFXData NonRTData;

	private ScreenshakeParams currentShake;

	#region UI Effects

	[Space]
	[Header("Tilt")]
	public float TiltDuration;

	public float MinTiltAngle;

	public float MaxTiltAngle;

	private float tiltDuration;

	public enum TiltAngle
	{
		Left,
		Right,
	}

	#endregion

	#region Screenshake

	[Space]
	[Header("Screenshake")]
	[Tooltip("How much the UI shakes relative to the originating shake event")]
	public float UIShakeScale = 1f;

	private struct UIVFXData
	{
		public Vector3 OriginalPos;
		public Vector3 ShakeOffset;
		public Quaternion OriginalRotation;

		public UIVFXData(RectTransform t)
		{
			OriginalPos = t.anchoredPosition;
			OriginalRotation = t.rotation;
			ShakeOffset = Vector3.zero;
		}
	}

	#endregion

	public override void Initialize()
	{
		base.Initialize();

		CarHUDData = new UIVFXData(CarHUD);
		NonRTData = new UIVFXData(NonRTCanvas);

		AddEventListeners();
	}

	private void AddEventListeners()
	{
		EventDispatcher.AddListener<ScreenshakeEvent>(Event_OnScreenshake);
	}

	private void Update()
	{
		UpdateShake();
		UpdateTilt();
	}

	private void UpdateShake()
	{
		if (currentShake.Duration > 0)
		{
			// Converting to Vector2 drops the sphere's z, so the offset stays in the UI plane.
			Vector2 offset = Random.insideUnitSphere * currentShake.Amount;
			CarHUDData.ShakeOffset = offset * RTCanvasShakeScale;
			NonRTData.ShakeOffset = offset;
			// Duration falls by DecreaseFactor per second, so a Duration of 0.5 with a
			// DecreaseFactor of 2 shakes for about 0.25 s.
			currentShake.Duration -= Time.deltaTime * currentShake.DecreaseFactor;
		}
		else
		{
			currentShake.Duration = 0f;
			CarHUDData.ShakeOffset = Vector3.zero;
			NonRTData.ShakeOffset = Vector3.zero;
		}
		// This is written every frame, so any other change to these anchored positions is
		// overwritten.
		CarHUD.anchoredPosition = CarHUDData.OriginalPos + CarHUDData.ShakeOffset;
		NonRTCanvas.anchoredPosition = NonRTData.OriginalPos + NonRTData.ShakeOffset;
	}

	private void UpdateTilt()
	{
		if (tiltDuration > 0f)
		{
			tiltDuration -= Time.deltaTime;
		}
		else
		{
			tiltDuration = 0f;
			CarHUD.rotation = CarHUDData.OriginalRotation;
			NonRTCanvas.rotation = NonRTData.OriginalRotation;
		}
	}

	private void Event_OnScreenshake(ScreenshakeEvent e)
	{
		// A new event replaces the shake in progress rather than adding to it.
		currentShake = e.Params;
		currentShake.Amount = currentShake.Amount * UIShakeScale;
	}

	#region UI Tilting

	public void Tilt(TiltAngle angle)
	{
		// While a tilt is active, the timer is only extended and the current angle is kept.
		if (tiltDuration != 0f)
		{
			tiltDuration = TiltDuration;
			return;
		}

		var ang = GetRandomTilt(angle);
		CarHUD.rotation = CarHUDData.OriginalRotation * Quaternion.Euler(0f, 0f, ang);
		NonRTCanvas.rotation = NonRTData.OriginalRotation * Quaternion.Euler(0f, 0f, ang);
		tiltDuration = TiltDuration;
	}

	private float GetRandomTilt(TiltAngle angle)
	{
		float value = Random.Range(MinTiltAngle, MaxTiltAngle);

		// Left negates the angle, so a range of 2 to 5 gives a tilt between -2 and -5 degrees.
		if (angle == TiltAngle.Left)
		{
			value = -value;
		}

		return value;
	}

	#endregion UI Tilting
}
