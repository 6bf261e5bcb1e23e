using System;
using CyleBex;
using CyleBex.Events;
using CyleBex.UI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using CyleBex.Utility;
using Debug = UnityEngine.Debug;

public class UITutorial : MonoBehaviour
{
	/// <summary>
	/// The tutorial sequence to use
	/// </summary>
	[Tooltip("The tutorial sequence to use")]
	public Tutorial Tutorial;

	[Header("UI Elements")]

	public Image Background;

	public Transform Billboard;

	public VideoPlayer VideoPlayerPrefab;

	public Text Text;

	public Button Button;

	public Text ButtonText;

	[Header("Button Messages")]
	public string NextStepMessage;

	public string StartGameMessage;

	[Header("Overlay Dim")]

	/// <summary>
	/// The lightness value of the RT material when dimmed by tutorial
	/// </summary>
	[Tooltip("The lightness value of the RT material when dimmed by tutorial")]
	[Range(0f, 1f)]
	public float DimLightness;

	/// <summary>
	/// The lightness value of the RT material when tutorial is not on screen
	/// </summary>
	[Tooltip("The lightness value of the RT material when tutorial is not on screen")]
	[Range(0f, 1f)]
	public float NormalLightness;

	private RenderTexture videoRt;

	private GameManager manager;

	public bool TutorialEnabled
	{
		// Shown while the saved flag is set, or always when the AlwaysShow constant is on.
		get { return Global.Bool.ShowTutorial || Constants.Tutorial.AlwaysShow; }
	}

	public bool Visible { get; private set; }

	public void Init(GameManager manager)
	{
		Visible = false;

		// In dev mode the component stays alive and listening even with the tutorial off.
		// OnGameStarted still checks TutorialEnabled.
		if (!TutorialEnabled && !Constants.DevMode)
		{
			gameObject.SetActive(false);
			return;
		}

		this.manager = manager;
		PreloadClips();
		AddEventListeners();

		Billboard.gameObject.SetActive(false);
	}

	/// <summary>
	/// Initialize all tutorial VideoPlayers at once to avoid spikes in instantiating single ones
	/// </summary>
	private void PreloadClips()
	{
		// Every step's player draws into this one texture, which is reassigned to whichever step
		// becomes active.
		videoRt = VideoPlayerPrefab.targetTexture;

		// Creates one VideoPlayer per step, so the player count equals Steps.Length.
		for (var i = 0; i < Tutorial.Steps.Length; i++)
		{
			var player = Instantiate(VideoPlayerPrefab);
			player.transform.SetParent(transform);
			Tutorial.Steps[i].SetPlayer(player);
		}
	}

	private void StartTutorial()
	{
		PauseManager.Instance.Pause();
		EventDispatcher.Dispatch(EventCache.GetTutorialEvent(true));
		EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.SFX, true));
		// Reset before ShowStep so CurrentStep is read after the reset.
		Tutorial.ResetValues();
		ShowStep(Tutorial.CurrentStep);
		manager.DimScreen();
		Billboard.gameObject.SetActive(true);
		Visible = true;
	}

	/// <summary>
	/// Ends the tutorial and hides its UI
	/// </summary>
	private void EndTutorial()
	{
		Billboard.gameObject.SetActive(false);
		// Clearing and saving the flag makes TutorialEnabled false on later game starts, unless
		// AlwaysShow is on.
		Global.Bool.ShowTutorial = false;
		Global.Bool.Save();

		// Unless in expo mode, unregister events once the tutorial is no longer enabled
		if (!TutorialEnabled && !Constants.ExpoMode)
		{
			RemoveEventListeners();
		}

		manager.UndimScreen();
		EventDispatcher.Dispatch(EventCache.GetMuteEvent(AudioMixerType.SFX, false));
		PauseManager.Instance.Unpause();
		// Visible is cleared before the closing tutorial event, so listeners that read it during
		// that event see the tutorial as hidden.
		Visible = false;
		EventDispatcher.Dispatch(EventCache.GetTutorialEvent(false));
	}

	private void ShowStep(TutorialStep step)
	{
		ActivateVideoFor(step);
		SetText(step.Text);
		UpdateButton();
	}

	private void ActivateVideoFor(TutorialStep step)
	{
		step.Player.enabled = true;
		step.Player.targetTexture = videoRt;
		step.Player.Play();
	}

	private void DeactivateVideoFor(TutorialStep step)
	{
		step.Player.Stop();
		step.Player.enabled = false;
	}

	private void SetText(string text)
	{
		Text.gameObject.SetActive(false);
		Text.text = text;
		Text.gameObject.SetActive(true);
	}

	/// <summary>
	/// Change the message of the continue button if it is the last step in the sequence as opposed to when
	/// the continue button begins the game play immediately
	/// </summary>
	private void UpdateButton()
	{
		// Text is only assigned when it differs from the wanted message.
		if (Tutorial.HasNextStep && ButtonText.text != NextStepMessage)
		{
			ButtonText.text = NextStepMessage;
		}
		else if (!Tutorial.HasNextStep && ButtonText.text != StartGameMessage)
		{
			ButtonText.text = StartGameMessage;
		}
	}

	private void AddEventListeners()
	{
		// Because tutorial is sort of separate from GM, we listen to an event specifically to start (otherwise GM tells us)
		EventDispatcher.AddListener<GameStartedEvent>(OnGameStarted);
		Button.onClick.AddListener(NextButton_OnClick);
		RewiredHelper.AddSystemListener(Rewired_TutorialNextPressed, "TutorialNext", InputActionEventType.ButtonJustReleased, UpdateLoopType.Update);
	}

	private void RemoveEventListeners()
	{
		EventDispatcher.RemoveListener<GameStartedEvent>(OnGameStarted);
		Button.onClick.RemoveListener(NextButton_OnClick);
		RewiredHelper.RemoveSystemListener(Rewired_TutorialNextPressed);
	}

	// Event handlers

	private void OnGameStarted(GameStartedEvent e)
	{
		if (TutorialEnabled)
		{
			StartTutorial();
		}
	}

	private void Rewired_TutorialNextPressed(InputActionEventData data)
	{
		// The input listener can stay registered between runs, so presses are ignored while the
		// tutorial is hidden.
		if (Visible)
		{
			NextButton_OnClick();
		}
	}

	private void NextButton_OnClick()
	{
		// The current step's video is stopped before the tutorial advances or ends, so only one
		// player runs at a time.
		DeactivateVideoFor(Tutorial.CurrentStep);

		if (Tutorial.HasNextStep)
		{
			ShowStep(Tutorial.NextStep());
		}
		else
		{
			EndTutorial();
		}
	}
}
