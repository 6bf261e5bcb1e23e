using CyleBex;
using CyleBex.Events;
using Rewired;
using UnityEngine;
using CyleBex.Utility;

[RequireComponent(typeof(CanvasGroup))]
public class UITurnButtons : MonoBehaviour
{
	/// <summary>
	/// How long the turn buttons are on screen after first interaction
	/// </summary>
	[Tooltip("How long the turn buttons are on screen after first interaction")]
	public float DisplayTime;

	private float displayTimer;

	/// <summary>
	/// How fast the turn buttons fade out
	/// </summary>
	[Tooltip("How fast the turn buttons fade out")]
	public float FadeSpeed;

	/// <summary>
	/// How long to wait after game started before checking input
	/// </summary>
	[Tooltip("How long to wait after game started before checking input")]
	public float InputCheckDelay;

	/// <summary>
	/// Timer for waiting before checking input, set to InputCheckDelay on game start
	/// </summary>
	[Tooltip("Timer for waiting before checking input, set to InputCheckDelay on game start")]
	private float inputCheckTimer;

	private CanvasGroup canvasGroup;

	private float targetAlpha;

	private bool playerTurned;

	private bool active;

	/// <summary>
	/// Starts hidden and inactive. Nothing shows until the first GameStartedEvent calls
	/// ResetValues.
	/// </summary>
	public void Init()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0f;
		targetAlpha = 0f;
		active = false;

		AddEventListeners();
	}

	/// <summary>
	/// Runs on every game start: fully visible, with both timers restarted.
	/// </summary>
	public void ResetValues()
	{
		playerTurned = false;
		active = true;
		canvasGroup.alpha = 1f;
		targetAlpha = canvasGroup.alpha;
		inputCheckTimer = InputCheckDelay;
		displayTimer = DisplayTime;
	}

	private void AddEventListeners()
	{
		EventDispatcher.AddListener<GameStartedEvent>(OnGameStarted);
	}

	private void Update()
	{
		if (!active)
		{
			return;
		}

		// The delay only counts down during unpaused play with the tutorial hidden, so time spent
		// in the tutorial does not use it up.
		if (!PauseManager.Instance.IsPaused && !GameManager.Instance.Tutorial.Visible && inputCheckTimer > 0f)
		{
			inputCheckTimer -= Time.deltaTime;
		}

		if (!PauseManager.Instance.IsPaused && !GameManager.Instance.Tutorial.Visible && inputCheckTimer <= 0f && !playerTurned)
		{
			// Any nonzero horizontal input counts as a turn. Once set, it stays true until the
			// next ResetValues.
			playerTurned = RewiredHelper.Player.GetAxis("Horizontal") != 0f;
		}

		if (playerTurned && displayTimer > 0f)
		{
			displayTimer -= Time.deltaTime;

			if (displayTimer <= 0f)
			{
				targetAlpha = 0f;
			}
		}

		if (canvasGroup.alpha != targetAlpha)
		{
			// Lerping by FadeSpeed * deltaTime closes a fraction of the remaining gap each frame,
			// so the fade slows as it nears the target.
			canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, targetAlpha, FadeSpeed * Time.deltaTime);
		}

		if (canvasGroup.alpha == 0f && DisplayTime <= 0f)
		{
			active = false;
		}
	}

	private void OnGameStarted(GameStartedEvent e)
	{
		ResetValues();
	}
}
