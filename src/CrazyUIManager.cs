/*
 * Builds and runs the game's menu and HUD interface on top of the base UIManager. Initialize
 * creates four tint managers, then the screens, then the HUD buttons, then the event and input
 * listeners. Every element made through CreateElement, and every button label or icon added here,
 * is registered with one of the tint managers, so a SkinChangedEvent can recolor it. Screens are
 * opened and closed by button clicks, the Pause input action and game, tutorial and platform
 * events. Hiding the settings or change-car screen also saves globals.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using CyleBex;
using CyleBex.UI;
using CyleBex.PlatformTools;
using CyleBex.Events;
using CyleBex.Utility;
using CyleBex.Animations;
using UnityEngine.UI;
using EasyFeedback;

public class CrazyUIManager : UIManager
{
	#region Constants

	/// <summary>
	/// Gap between cells of the default menu grid, used on both axes.
	/// </summary>
	public const float MENU_BUTTON_SPACING = 9.0f;
	/// <summary>
	/// Size of each default grid cell, used for both width and height, so cells are 46 x 46.
	/// </summary>
	public const float MENU_BUTTON_HEIGHT = 46.0f;
	/// <summary>
	/// Inset applied on every side when a label or HUD icon is stretched to fill its button.
	/// </summary>
	public const float BUTTON_TEXT_PADDING = 3.0f;
	/// <summary>
	/// Best-fit font size limits for button labels: text shrinks from 81 down to 10 to fit its
	/// button.
	/// </summary>
	public const int BUTTON_TEXT_MAX_SIZE = 81;
	public const int BUTTON_TEXT_MIN_SIZE = 10;

	public const float CHANGE_CAR_WIDTH = 349.0f;

	/// <summary>
	/// Notification badges are square and sit 4 units inside the top-right corner, since negative
	/// offsets are passed from a TopRight anchor.
	/// </summary>
	public const float NOTIFICATION_ICON_SIZE = 16.0f;
	public const float NOTIFICATION_ICON_INSET = 4.0f;

	#endregion

	#region Prefabs

	[Header("Prefabs")]
	public FeedbackForm FeedbackPrefab;

	#endregion

	#region Scene References

	[Header("Scene References")]
	public RectTransform NonRTCanvas;
	public RectTransform ShakeGroup;

	#endregion

	#region Fields

	/// <summary>
	/// Only created in DevMode or ExpoMode; otherwise stays null, which is why its users check for
	/// null.
	/// </summary>
	private FeedbackForm feedbackForm;

	/// <summary>
	/// Buckets of graphics recolored together on a skin change: panels with the primary and
	/// secondary colors, labels and icons with the two text colors.
	/// </summary>
	private TintableGraphicManager primaryTintableGraphics;
	private TintableGraphicManager secondaryTintableGraphics;

	private TintableGraphicManager primaryTextGraphics;
	private TintableGraphicManager secondaryTextGraphics;

	private PauseScreen pauseScreen;
	private SettingsScreen settingsScreen;
	private ChangeCarScreen changeCarScreen;
	private UICreditsScreen creditsScreen;
	/// <summary>
	/// Stays null unless DevMode or ExpoMode is on, so the show and hide methods for it check for
	/// null.
	/// </summary>
	private DevToolsScreen devToolsScreen;
	private MessageScreen messageScreen;

	/// <summary>
	/// Hidden at build time; shown when a game starts or a tutorial closes.
	/// </summary>
	private UIButton hudPauseButton;

	#endregion

	#region Public Methods

	public override void Initialize()
	{
		base.Initialize();

		// The tint managers must exist before any element is built, because the CreateElement
		// override and the label and icon helpers add to them during ConstructUI.
		InitTintableManagers();
		ConstructUI();
		// Registered after construction because the feedback-form listener depends on
		// feedbackForm, which BuildScreens may have created.
		AddEventListeners();

		GC.Collect();
	}

	#endregion

	#region Private Methods

	#region Initialization

	private void InitTintableManagers()
	{
		primaryTintableGraphics = new TintableGraphicManager();
		secondaryTintableGraphics = new TintableGraphicManager();
		primaryTextGraphics = new TintableGraphicManager();
		secondaryTextGraphics = new TintableGraphicManager();
	}

	private void ConstructUI()
	{
		// Screens come first: the HUD buttons attach the settings screen as a nav parent and hand
		// the dev tools screen to the hidden dev button.
		BuildScreens();
		BuildHUDButtons();
	}

	#endregion

	#region UI Creation

	private void BuildScreens()
	{
		// Screens sit on their own canvas under NonRTCanvas, separate from the HUD canvas under
		// ShakeGroup.
		Canvas screensCanvas = CreateCanvas("UI_Screens Canvas", NonRTCanvas);
		RectTransform canvasTransform = (RectTransform)screensCanvas.transform;

        float menuWidth = 269.0f;

		// pause screen
		pauseScreen = new PauseScreen(this, canvasTransform, menuWidth);
		pauseScreen.BuildComponent();

		// settings screen
		settingsScreen = new SettingsScreen(this, canvasTransform, menuWidth);
		settingsScreen.BuildComponent();

		// dev tools screen
		if (Constants.DevMode || Constants.ExpoMode)
		{
			// The feedback form exists in the same modes as the dev tools screen; its version
			// label gets the application version appended.
			feedbackForm = Instantiate(FeedbackPrefab);
			feedbackForm.VersionText.text += " " + Application.version;

			devToolsScreen = new DevToolsScreen(this, canvasTransform, menuWidth);
			devToolsScreen.BuildComponent();
		}

		// change car screen
		changeCarScreen = new ChangeCarScreen(this, canvasTransform, CHANGE_CAR_WIDTH);
		changeCarScreen.BuildComponent();
		// Needs settingsScreen already built, since its change-car button becomes this screen's
		// nav parent.
		changeCarScreen.Screen.AddNavParent(settingsScreen.ChangeCarButton);

		// credits screen
		creditsScreen = new UICreditsScreen(this, canvasTransform);
		creditsScreen.BuildComponent();
		creditsScreen.Screen.Hide();

		// message screen
		messageScreen = new MessageScreen(this, canvasTransform, menuWidth);
		messageScreen.BuildComponent();
		messageScreen.Screen.Hide();

		// screen defaults
		HidePauseScreen();
		HideSettingsScreen();
		HideChangeCarScreen();
		HideCreditsScreen();

		if (devToolsScreen != null)
		{
			HideDevToolsScreen();
		}
	}

	private void BuildHUDButtons()
	{
		Canvas buttonCanvas = CreateCanvas("UI_Buttons Canvas", ShakeGroup);
		// A GraphicRaycaster on this canvas is what lets the HUD buttons receive pointer clicks.
		buttonCanvas.gameObject.AddComponent<GraphicRaycaster>();
		RectTransform canvasTransform = (RectTransform)buttonCanvas.transform;
		canvasTransform.StretchToFill(0f);

		Vector2 hudButtonSize = new Vector2(40.11f, 40.11f);
		// Offset from the top-center anchor. The pause button sits 168 units left of center; the
		// settings button mirrors it to the right.
		Vector2 pos = new Vector2(-168f, -25.75f);

		hudPauseButton = MakeHUDButton(
			"UI_Button Pause",
			"Pause",
			pos,
			hudButtonSize,
			canvasTransform,
			PauseButton_OnClicked,
			BUTTON_TEXT_PADDING
		);
		// Stays hidden until Event_GameStarted shows it.
		hudPauseButton.Hide();

		pos.x = -pos.x;
		UIButton settingsHUD = MakeHUDButton(
			"UI_Button Settings",
			"Settings",
			pos,
			hudButtonSize,
			canvasTransform,
			SettingsButton_OnClicked,
			BUTTON_TEXT_PADDING
		);
		AddNotificationIcon(settingsHUD, -NOTIFICATION_ICON_INSET, -NOTIFICATION_ICON_INSET, NOTIFICATION_ICON_SIZE);
		settingsScreen.Screen.AddNavParent(settingsHUD);


		if (Constants.DevMode)
		{
			// Places the bug button one button width plus a 10-unit gap left of settings: 168 -
			// (10 + 40.11) = 117.89.
			pos.x -= 10f + hudButtonSize.x;
			MakeHUDButton(
				"UI_Button Report Bug",
				"Bug",
				pos,
				hudButtonSize,
				canvasTransform,
				ReportBug_OnClicked,
				5f
			);

			UIHiddenDevToolsButton hiddenDevButton = CreateButton<UIHiddenDevToolsButton>("Invisible", canvasTransform, "UI_Button Dev Tools", null);
			// devToolsScreen is non-null here because DevMode alone already caused BuildScreens to
			// create it.
			hiddenDevButton.DevToolsScreen = devToolsScreen.Screen;
			hiddenDevButton.RectTransform.SetAnchors(AnchorType.BottomLeft);
			hiddenDevButton.RectTransform.anchoredPosition = new Vector2(36.5f, 7.16f);
			hiddenDevButton.RectTransform.SetSize(29.47f, 9f);
		}
	}

	#endregion

	#region Element Creation

	/// <summary>
	/// Wraps the base factory so that every element with a TintableUIElement component adds its
	/// graphics to the matching tint manager. Text graphics go to the primary text bucket.
	/// </summary>
	public override TElement CreateElement<TElement>(TElement prefab, RectTransform parent, string name = null)
	{
		TElement element = base.CreateElement(prefab, parent, name);

		// save references to all tintable graphics managers (unique)
		TintableUIElement tintableElement = element.GetComponent<TintableUIElement>();
		if (tintableElement)
		{
			for (int i = 0; i < tintableElement.PrimaryTintableGraphics.Length; i++)
			{
				primaryTintableGraphics.Add(tintableElement.PrimaryTintableGraphics[i]);
			}
			for (int i = 0; i < tintableElement.SecondaryTintableGraphics.Length; i++)
			{
				secondaryTintableGraphics.Add(tintableElement.SecondaryTintableGraphics[i]);
			}
			for (int i = 0; i < tintableElement.TextTintableGraphics.Length; i++)
			{
				primaryTextGraphics.Add(tintableElement.TextTintableGraphics[i]);
			}
			for (int i = 0; i < tintableElement.SecondaryTextTintableGraphics.Length; i++)
			{
				secondaryTextGraphics.Add(tintableElement.SecondaryTextTintableGraphics[i]);
			}
		}

		return element;
	}

	public UIButton CreateButton(RectTransform parent, string name = "UI_Button", bool addNotificationIcon = false, UnityAction onClick = null)
	{
		// Prefixes custom names, so "Play" becomes "UI_Button Play". The default name is kept as
		// is.
		if (name != "UI_Button")
		{
			name = "UI_Button " + name;
		}

		UIButton button = CreateButton<UIButton>("Flat", parent, name, onClick);

		if (addNotificationIcon)
		{
			AddNotificationIcon(button, -NOTIFICATION_ICON_INSET, -NOTIFICATION_ICON_INSET, NOTIFICATION_ICON_SIZE);
		}

		return button;
	}

	/// <summary>
	/// Adds a pulsing alert badge at the element's top-right corner.
	/// </summary>
	public void AddNotificationIcon(UIElement element, float xOffset = -4f, float yOffset = -4f, float size = 16f)
	{
		Image icon = CreateImage("UI_Image_Notify", element.RectTransform, "Alert", true, false);
		icon.preserveAspect = false;
		icon.rectTransform.SetAnchors(AnchorType.TopRight);
		icon.rectTransform.anchoredPosition = new Vector2(xOffset, yOffset);
		icon.rectTransform.SetSize(Vector2.one * size);

		SquashStretchAnimation squash = icon.gameObject.AddComponent<SquashStretchAnimation>();
		// The badge pulses between full scale and 95% by 90% at a speed of 2.4 on each axis.
		squash.Mode = SquashStretchAnimation.AnimationMode.Union;
		squash.Speed = new Vector2(2.4f, 2.4f);
		squash.MaxScale = new Vector2(1.0f, 1.0f);
		squash.MinScale = new Vector2(0.95f, 0.9f);

		element.NotificationIcon = icon.rectTransform;
		// The badge starts visible only if the element is already notifying.
		element.NotificationIcon.gameObject.SetActive(element.IsNotifying);
	}

	public UIButton CreateButtonWithText(string text, RectTransform parent, bool addNotificationIcon = false, UnityAction onClick = null)
	{
		// The label text doubles as the object name, so the button is named "UI_Button " plus the
		// text.
		UIButton button = CreateButton(parent, text, addNotificationIcon, onClick);
		AddTextToButton(button, text);
		return button;
	}

	public UIButton CreateButtonWithText(string text, RectTransform parent, string name, bool addNotificationIcon = false, UnityAction onClick = null)
	{
		UIButton button = CreateButton(parent, name, addNotificationIcon, onClick);
		AddTextToButton(button, text);
		return button;
	}

	public UIButton CreateButtonWithIcon(string icon, RectTransform parent, bool addNotificationIcon = false, UnityAction onClick = null)
	{
		UIButton button = CreateButton(parent, icon, addNotificationIcon, onClick);
		AddIconToButton(button, icon);
		return button;
	}

	public UIButton CreateButtonWithIcon(string icon, RectTransform parent, string name, bool addNotificationIcon = false, UnityAction onClick = null)
	{
		UIButton button = CreateButton(parent, name, addNotificationIcon, onClick);
		AddIconToButton(button, icon);
		return button;
	}

	public UIToggleButton CreateToggleButtonWithIcons(string onIcon, string offIcon, RectTransform parent, UnityAction<bool> onToggled = null)
	{
		// Same as the full overload, with the "Flat" style and the default toggle name.
		return CreateToggleButtonWithIcons(onIcon, offIcon, parent, "Flat", "UI_Toggle Button", onToggled);
	}

	public UIToggleButton CreateToggleButtonWithIcons(string onIcon, string offIcon, RectTransform parent, string style = "Flat", string name = "UI_Toggle Button", UnityAction<bool> onToggled = null)
	{
		UIToggleButton toggle = CreateToggleButton(style, parent, name, onToggled);
		// Both icons become children of the toggle. The toggle is given one as its on graphic and
		// the other as its off graphic.
		toggle.SetOnGraphic(AddIconToButton(toggle, IconDatabase.GetIcon(onIcon)).rectTransform);
		toggle.SetOffGraphic(AddIconToButton(toggle, IconDatabase.GetIcon(offIcon)).rectTransform);
		return toggle;
	}

	public UIToggleButton CreateToggleButtonWithText(string style, string onText, string offText, RectTransform parent, string name = "UI_Toggle Button", UnityAction<bool> onToggled = null)
	{
		UIToggleButton toggle = CreateToggleButton(style, parent, name, onToggled);
		toggle.SetOnGraphic(AddTextToButton(toggle, onText).RectTransform);
		toggle.SetOffGraphic(AddTextToButton(toggle, offText).RectTransform);
		return toggle;
	}
	
	public UIUnityText CreateDefaultText(string text, RectTransform parent)
	{
		return CreateText<UIUnityText>("Flat", text, parent);
	}

	public UIText AddTextToButton(UIButton button, string text)
	{
		// The label fills the button minus 3 units of padding and best-fits between sizes 10 and
		// 81. It joins primaryTextGraphics so it takes the skin's text color.
		UIText buttonText = CreateText<UIText>("Flat", text, button.RectTransform, "UI_Text", false);
		buttonText.RectTransform.SetAnchors(AnchorType.Stretch);
		buttonText.RectTransform.StretchToFill(BUTTON_TEXT_PADDING);
		buttonText.Alignment = TextAnchor.MiddleCenter;
		buttonText.AlignByGeometry = true;
		buttonText.HorizontalOverflow = HorizontalWrapMode.Wrap;
		buttonText.VerticalOverflow = VerticalWrapMode.Truncate;
		buttonText.BestFit = true;
		buttonText.BestFitMaxSize = BUTTON_TEXT_MAX_SIZE;
		buttonText.BestFitMinSize = BUTTON_TEXT_MIN_SIZE;
		primaryTextGraphics.Add(buttonText.Graphic);

		return buttonText;
	}

	private Image AddIconToButton(UIButton button, string iconName, float padding = 0.0f)
	{
		// Looks up the sprite by name in IconDatabase, then forwards to the Sprite overload.
		return AddIconToButton(button, IconDatabase.GetIcon(iconName), padding);
	}

	private Image AddIconToButton(UIButton button, Sprite sprite, float padding = 0.0f)
	{
		Image buttonImage = CreateImage("UI_Image Icon", button.RectTransform, sprite);
		buttonImage.rectTransform.StretchToFill(padding);
		// Button icons are tinted with the primary text color, the same as labels.
		primaryTextGraphics.Add(buttonImage);

		return buttonImage;
	}

	#endregion

	#region Layout Helpers

	public LayoutGrid GetDefaultGrid(int rows, int columns, Vector2 containerSize)
	{
		return new LayoutGrid()
		{
			Rows = rows,
			Columns = columns,
			CellSize = default(Vector2).SetAll(MENU_BUTTON_HEIGHT),
			CellSpacing = default(Vector2).SetAll(MENU_BUTTON_SPACING),
			ContainerSize = containerSize
		};
	}

	/// <summary>
	/// Lays the grid over the whole area, from cell (0,0) to (rows-1, columns-1). The size is read
	/// again after ApplyGrid, so the returned grid reports the transform's current size.
	/// </summary>
	public LayoutGrid ApplyDefaultGrid(RectTransform transform, int rows, int columns = 4)
	{
		LayoutGrid grid = GetDefaultGrid(rows, columns, transform.GetSize());
		ApplyGrid(transform, grid, 0, 0, rows - 1, columns - 1);
		grid.ContainerSize = transform.GetSize();

		return grid;
	}

	public LayoutGrid ApplyDefaultGrid(UIScreen screen, int rows, int columns = 4)
	{
		LayoutGrid grid = GetDefaultGrid(rows, columns, screen.ContentArea.GetSize());
		// The grid is passed by ref so ResizeScreenToGrid can update the grid it returns.
		ResizeScreenToGrid(screen, ref grid);

		return grid;
	}

	#endregion

	#region Private Methods

	private void AddEventListeners()
	{
		// event listeners to change UI elements
		EventDispatcher.AddListener<SkinChangedEvent>(Event_SkinChanged);
		EventDispatcher.AddListener<GameStartedEvent>(Event_GameStarted);
		EventDispatcher.AddListener<GameStoppedEvent>(Event_GameStopped);
		EventDispatcher.AddListener<TutorialEvent>(Event_TutorialEvent);
		EventDispatcher.AddListener<PlatformSignInFailedEvent>(Event_PlatformSignInFailed);
		EventDispatcher.AddListener<PlatformServicesNotAuthenticatedEvent>(Event_PlatformServicesNotAuthenticated);

		// when the feedback form is opened
		if (feedbackForm != null)
		{
			// Opening the feedback form also opens the pause menu.
			feedbackForm.OnFormOpened.AddListener(ShowPauseScreen);
		}

        // PAUSE BUTTON PRESSED
        RewiredHelper.AddSystemListener(Rewired_PauseJustPressed, "Pause", Rewired.InputActionEventType.ButtonJustPressed);
	}

	private UIButton MakeHUDButton(string name, string iconName, Vector2 pos, Vector2 size, RectTransform parent, UnityAction callback, float iconPadding = BUTTON_TEXT_PADDING)
	{
		// HUD buttons use the "Border" style and are anchored top-center. Their icons join
		// secondaryTextGraphics, unlike menu button icons.
		UIButton button = CreateButton("Border", parent, name, callback);
		button.RectTransform.SetAnchors(AnchorType.TopCenter);
		button.RectTransform.anchoredPosition = pos;
		button.RectTransform.SetSize(size);

		Image buttonIcon = CreateImage(name + "_Icon", button.RectTransform, iconName);
		buttonIcon.rectTransform.StretchToFill(iconPadding);
		secondaryTextGraphics.Add(buttonIcon);

		return button;
	}

	#endregion

	#region UI Event Methods

	private void ShowScreen(UIScreen screen)
	{
		screen.Show();
	}

	private void HideScreen(UIScreen screen)
	{
		screen.Hide();
	}

	public void ShowChangeCarScreen()
	{
		ShowScreen(changeCarScreen.Screen);
	}

	public void ShowPauseScreen()
	{
		ShowScreen(pauseScreen.Screen);
	}

	public void ShowSettingsScreen()
	{
		ShowScreen(settingsScreen.Screen);
	}

	public void ShowCreditsScreen()
	{
		ShowScreen(creditsScreen.Screen);
	}

	public void ShowDevToolsScreen()
	{
		// Does nothing when the dev tools screen was not built for this mode.
		if (devToolsScreen != null)
		{
			ShowScreen(devToolsScreen.Screen);
		}
	}

	public void HideChangeCarScreen()
	{
		HideScreen(changeCarScreen.Screen);
		// Closing the change-car screen saves globals, which stores the choice made there.
		Global.SaveGlobals();
	}

	public void HidePauseScreen()
	{
		HideScreen(pauseScreen.Screen);
	}

	public void HideSettingsScreen()
	{
		HideScreen(settingsScreen.Screen);
		Global.SaveGlobals();
	}

	public void HideCreditsScreen()
	{
		HideScreen(creditsScreen.Screen);
	}

	public void HideDevToolsScreen()
	{
		if (devToolsScreen != null)
		{
			HideScreen(devToolsScreen.Screen);
		}
	}

	public void ShowDialog(string message)
	{
		// An open dialog is hidden first, so showing it again starts over with the new message.
		if (messageScreen.Screen.Shown)
		{
			messageScreen.Screen.Hide();
		}
		messageScreen.Show(message);
	}

	#endregion

	#region UI Events

	private void ReportBug_OnClicked()
	{
		if (feedbackForm != null)
		{
			feedbackForm.Show();
		}
	}

	private void PauseButton_OnClicked()
	{
		// The first click hides pause only when settings is not open over it. If settings is open,
		// pause is shown again.
		if (pauseScreen.Screen.Shown && !settingsScreen.Screen.Shown)
		{
			pauseScreen.Screen.Hide();
		}
		else
		{
			pauseScreen.Screen.Show();
		}
	}

	private void SettingsButton_OnClicked()
	{
		if (settingsScreen.Screen.Shown)
		{
			settingsScreen.Screen.Hide();
		}
		else
		{
			settingsScreen.Screen.Show();
		}
	}

	#endregion

	#region Event Listener Methods

	private void Event_GameStarted(GameStartedEvent e)
	{
		hudPauseButton.Show();
	}

	private void Event_GameStopped(GameStoppedEvent e)
	{
		hudPauseButton.Hide();
		// A game that stops also closes the pause menu, not just its HUD button.
		HidePauseScreen();
	}

	private void Event_SkinChanged(SkinChangedEvent e)
	{
		// Each bucket takes its own skin color: primary, secondary, text and secondary text.
		primaryTintableGraphics.SetColor(e.Skin.UIPrimaryColor);
		secondaryTintableGraphics.SetColor(e.Skin.UISecondaryColor);
		primaryTextGraphics.SetColor(e.Skin.UITextColor);
		secondaryTextGraphics.SetColor(e.Skin.UITextSecondary);
	}

	private void Event_TutorialEvent(TutorialEvent e)
	{
		if (e.Shown)
		{
			hudPauseButton.Hide();
		}
		else
		{
			hudPauseButton.Show();
		}
	}

	private void Event_PlatformSignInFailed(PlatformSignInFailedEvent e)
	{
		// Shows the message directly, without the hide-first step that ShowDialog uses.
		messageScreen.Show(e.Message);
	}

	private void Event_PlatformServicesNotAuthenticated(PlatformServicesNotAuthenticatedEvent e)
	{
		messageScreen.Show(e.Message);
	}

	private void Rewired_PauseJustPressed(Rewired.InputActionEventData data)
	{
		// Three cases. During a game, opens pause. Outside a game, opens settings. If the relevant
		// screen is already open, closes every closable screen, which saves globals twice.
		if (SingletonMB<GameManager>.Instance.GameRunning && !pauseScreen.Screen.Shown)
		{
			ShowPauseScreen();
		}
		else if (!SingletonMB<GameManager>.Instance.GameRunning && !settingsScreen.Screen.Shown)
		{
			ShowSettingsScreen();
		}
		else
		{
			HidePauseScreen();
			HideSettingsScreen();
			HideDevToolsScreen();
			HideChangeCarScreen();
			HideCreditsScreen();
		}
	}

	#endregion

	#endregion
}
