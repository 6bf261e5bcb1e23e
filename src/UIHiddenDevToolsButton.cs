using CyleBex.UI;
using CyleBex.Utility;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FOR STORE DEMONSTRATION USE ONLY
/// Button that is hidden from way that reveals a button for testing when tapped a bunch
/// </summary>
internal class UIHiddenDevToolsButton : UIButton
{
	[Tooltip("Required number of taps to open dev tools screen")]
	public int RequiredTaps = 10;

	public UIScreen DevToolsScreen;

	[Tooltip("Maximum amount of time between taps")]
	public float TapInterval = 0.3f;

	private int taps;

	private Timer intervalTimer;

	public override void Initialize()
	{
		base.Initialize();

		Button.onClick.AddListener(Button_OnClick);
	}

	private void Update()
	{
		// If the gap after a tap runs past TapInterval, the count starts over.
		if (!intervalTimer.IsFinished && intervalTimer.Update())
		{
			taps = 0;
		}
	}

	private void Button_OnClick()
	{
		if (DevToolsScreen.Shown)
		{
			return;
		}

		taps++;

		// Opens only on exactly the RequiredTaps-th tap in quick succession. Further taps are
		// ignored while the screen is shown.
		if (taps == RequiredTaps)
		{
			DevToolsScreen.Show();
			return;
		}

		// Each tap restarts the window for the next one.
		intervalTimer = new Timer(TapInterval);
	}
}
