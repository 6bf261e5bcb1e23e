// The start's UI of the classic-main scene: the game's UI manager with its style prefabs (screen, text,
// button, image for each style), default canvas, icon database and feedback-form prefab.
using System;
using System.Collections.Generic;
using System.Reflection;
using CyleBex.UI;
using CyleBex.UI.Data;
using UnityEngine;
using UnityEngine.UI;

public static partial class UiBuilder
{
	// Screen prefab layout: default size, title bar height and the padding around the content area.
	const float ScreenWidth = 269f, ScreenHeight = 300f, TitleBarHeight = 40f, ScreenPadding = 9f, BorderWidth = 3f;

	/// <summary>
	/// Creates the UI Manager object under root and fills its CrazyUIManager with the style
	/// definitions, default canvas, icon database and feedback form. NonRTCanvas and ShakeGroup are
	/// read from ui, so the manager gets whatever ui holds at this call. The manager itself is
	/// stored back into ui.
	/// </summary>
	static void BuildUIManager(Ui ui, Transform root)
	{
		var go = new GameObject("UI Manager");
		go.layer = UILayer;
		go.transform.SetParent(root, false);
		var manager = go.AddComponent<CrazyUIManager>();

		// Four visible styles come from the border and title flags: BorderNoTitle is the only one
		// with a border but no title bar, and Dropshadow the only one with the two-text dropshadow
		// prefab. The invisible button style comes last and has no screen.
		manager.Styles = new[]
		{
			Style(Constants.UI.Styles.Flat, false, true),
			Style(Constants.UI.Styles.Border, true, true),
			Style(Constants.UI.Styles.BorderNoTitle, true, false),
			Style(Constants.UI.Styles.Dropshadow, false, true, dropshadow: true),
			InvisibleStyle()
		};
		manager.DefaultCanvas = CanvasPrefab();
		manager.IconDatabase = Icons();
		// The form is stored in ui first, and the manager is given that same instance.
		ui.FeedbackPrefab = FeedbackPrefab();
		manager.FeedbackPrefab = ui.FeedbackPrefab;
		manager.NonRTCanvas = ui.NonRTCanvas;
		manager.ShakeGroup = ui.ShakeGroup;
		ui.UIManager = manager;
	}

	#region Styles

	// Texts in a dropshadow style are a UIUnityTextDropshadow over two texts: the shadow first, then the text.
	static UIStyleDefinition Style(string name, bool border, bool title, bool dropshadow = false)
	{
		// Each call builds a fresh set of four prefabs, and their sprites are looked up by name
		// with the style name appended, e.g. "UI Button " plus the style.
		return new UIStyleDefinition
		{
			Name = name,
			Screen = ScreenPrefab(name, border, title),
			Text = dropshadow ? DropshadowTextPrefab(name) : TextPrefab(name),
			Button = ButtonPrefab(name, border),
			Image = ImagePrefab(name)
		};
	}

	// A button with a clear image and no tint: clickable, not seen.
	static UIStyleDefinition InvisibleStyle()
	{
		string name = Constants.UI.Styles.Invisible;
		var rt = PrefabRect(Constants.UI.ButtonName);
		rt.sizeDelta = new Vector2(100f, CrazyUIManager.MENU_BUTTON_HEIGHT);
		var image = rt.gameObject.AddComponent<Image>();
		image.sprite = Constants.UI.SourcePixel;
		// Alpha 0 hides the image, while raycastTarget keeps it clickable. Unlike ButtonPrefab, no
		// TintableUIElement is added here.
		image.color = new Color(1f, 1f, 1f, 0f);
		image.raycastTarget = true;
		var button = rt.gameObject.AddComponent<Button>();
		button.targetGraphic = image;
		var element = rt.gameObject.AddComponent<UIButton>();
		element.Style = name;
		// Screen is null; the text and image prefabs are the ordinary ones for this style name.
		return new UIStyleDefinition
		{
			Name = name,
			Screen = null,
			Text = TextPrefab(name),
			Button = element,
			Image = ImagePrefab(name)
		};
	}

	// A screen: background, optional border, optional title bar with its title text, and the content area.
	static UIScreen ScreenPrefab(string style, bool border, bool title)
	{
		// Anchors and pivot are centred by PrefabRect, so this sizeDelta is the screen's real
		// size, 269 by 300.
		var rt = PrefabRect(Constants.UI.ScreenName);
		rt.sizeDelta = new Vector2(ScreenWidth, ScreenHeight);
		var background = rt.gameObject.AddComponent<Image>();
		background.sprite = Assets.Sprite("UI Screen Background " + style);
		background.color = Panel;
		background.raycastTarget = true;

		var secondary = new List<Graphic>();
		var texts = new List<Graphic>();
		if (border)
		{
			var frame = NewImage("UI_Image Border", rt, "UI Screen Border " + style, Border);
			Stretch(frame.rectTransform);
			secondary.Add(frame);
		}

		UIText titleText = null;
		// The content area's top inset: 9 without a title bar; with one it grows by the bar height
		// to 49, so the content starts below the bar.
		float top = ScreenPadding;
		if (title)
		{
			var bar = Rect("UI_Title Bar", rt);
			bar.anchorMin = new Vector2(0f, 1f);
			bar.anchorMax = Vector2.one;
			bar.pivot = new Vector2(0.5f, 1f);
			// With stretched horizontal anchors, the width is the parent's minus one border width
			// per side (269 - 6 = 263 at the default size). The height is 40, and the bar hangs 3
			// below the top edge so the border stays visible above it.
			bar.sizeDelta = new Vector2(-2f * BorderWidth, TitleBarHeight);
			bar.anchoredPosition = new Vector2(0f, -BorderWidth);
			var barImage = bar.gameObject.AddComponent<Image>();
			barImage.sprite = Assets.Sprite("UI Screen Title Bar " + style);
			barImage.color = Border;
			barImage.raycastTarget = false;
			secondary.Add(barImage);
			var text = NewUIText("UI_Text Title", bar, "Title", 28, TextAnchor.MiddleCenter);
			Stretch(text.RectTransform, ScreenPadding, 0f, ScreenPadding, 0f);
			texts.Add(text.GetComponent<Text>());
			titleText = text;
			top += TitleBarHeight;
		}

		var content = Rect("UI_Content Area", rt);
		// The last inset is top, 9 or 49 as worked out above.
		Stretch(content, ScreenPadding, ScreenPadding, ScreenPadding, top);

		var screen = rt.gameObject.AddComponent<UIScreen>();
		screen.Style = style;
		screen.Title = titleText;
		screen.ContentArea = content;
		// The background is the only primary graphic, and the border and title bar are the
		// secondary ones. Show prints the first of each for a screen's colours line.
		var tint = rt.gameObject.AddComponent<TintableUIElement>();
		tint.PrimaryTintableGraphics = new Graphic[] { background };
		tint.SecondaryTintableGraphics = secondary.ToArray();
		tint.TextTintableGraphics = new Graphic[0];
		tint.SecondaryTextTintableGraphics = texts.ToArray();
		return screen;
	}

	static UIText TextPrefab(string style)
	{
		var rt = PrefabRect(Constants.UI.TextName);
		rt.sizeDelta = new Vector2(160f, 30f);
		var text = rt.gameObject.AddComponent<Text>();
		text.font = Assets.Font;
		text.fontSize = 24;
		text.color = TextColor;
		text.alignment = TextAnchor.MiddleCenter;
		text.horizontalOverflow = HorizontalWrapMode.Wrap;
		// Text wraps across the width, and anything past the 30-unit height spills over rather
		// than being cut off.
		text.verticalOverflow = VerticalWrapMode.Overflow;
		text.raycastTarget = false;
		var element = rt.gameObject.AddComponent<UIUnityText>();
		element.Style = style;
		return element;
	}

	static UIText DropshadowTextPrefab(string style)
	{
		var rt = PrefabRect(Constants.UI.TextName);
		rt.sizeDelta = new Vector2(160f, 30f);
		var shadow = ChildText(rt, "UI_Text Shadow", Dark);
		// Moved 2 right and 2 down from the front text. It is created first, so as the earlier
		// sibling it is drawn beneath the front text.
		shadow.rectTransform.anchoredPosition = new Vector2(2f, -2f);
		var front = ChildText(rt, "UI_Text Dropshadow", TextColor);
		// The class is internal to the game's assembly, so it is named as the inspector names it.
		Type type = typeof(UIUnityText).Assembly.GetType("CyleBex.UI.UIUnityTextDropshadow", true);
		// AddComponent(Type) returns a Component; this cast throws if the type does not derive
		// from UIUnityText.
		var element = (UIUnityText)rt.gameObject.AddComponent(type);
		element.Style = style;
		// The field names are plain strings, so they must match the class's own field names
		// exactly.
		SetField(element, "backgroundText", shadow);
		SetField(element, "foregroundText", front);
		return element;
	}

	static Text ChildText(RectTransform parent, string name, Color color)
	{
		var text = NewText(name, parent, string.Empty, 24, TextAnchor.MiddleCenter);
		text.color = color;
		Stretch(text.rectTransform);
		return text;
	}

	static UIButton ButtonPrefab(string style, bool border)
	{
		var rt = PrefabRect(Constants.UI.ButtonName);
		rt.sizeDelta = new Vector2(100f, CrazyUIManager.MENU_BUTTON_HEIGHT);
		var image = rt.gameObject.AddComponent<Image>();
		image.sprite = Assets.Sprite("UI Button " + style);
		// With a border, the body takes the panel colour and the frame the border colour; without
		// one, the body itself takes the border colour.
		image.color = border ? Panel : Border;
		image.raycastTarget = true;
		var secondary = new List<Graphic>();
		if (border)
		{
			var frame = NewImage("UI_Image Border", rt, "UI Button Border " + style, Border);
			Stretch(frame.rectTransform);
			secondary.Add(frame);
		}
		var button = rt.gameObject.AddComponent<Button>();
		button.targetGraphic = image;
		var element = rt.gameObject.AddComponent<UIButton>();
		element.Style = style;
		var tint = rt.gameObject.AddComponent<TintableUIElement>();
		tint.PrimaryTintableGraphics = new Graphic[] { image };
		tint.SecondaryTintableGraphics = secondary.ToArray();
		tint.TextTintableGraphics = new Graphic[0];
		tint.SecondaryTextTintableGraphics = new Graphic[0];
		return element;
	}

	static UIImage ImagePrefab(string style)
	{
		var rt = PrefabRect(Constants.UI.ImageName);
		rt.sizeDelta = new Vector2(46f, 46f);
		var image = rt.gameObject.AddComponent<Image>();
		image.sprite = Assets.Sprite("UI Image " + style);
		image.raycastTarget = false;
		var element = rt.gameObject.AddComponent<UIImage>();
		element.Style = style;
		element.ImageElement = image;
		return element;
	}

	#endregion

	#region Other assets

	static Canvas CanvasPrefab()
	{
		var rt = PrefabRect("UI_Canvas");
		rt.sizeDelta = Program.ScreenSize;
		var canvas = rt.gameObject.AddComponent<Canvas>();
		// The scaler keeps its default settings.
		rt.gameObject.AddComponent<CanvasScaler>();
		return canvas;
	}

	// One 1x1 sprite per icon that the game names (Constants.UI.Icons), named after the icon.
	static IconDatabase Icons()
	{
		var icons = new List<Sprite>();
		// Only public static fields are read, and const strings count too because they are static
		// fields. Each value is passed to Assets.Sprite as the sprite's name, so a new icon
		// constant adds a sprite with no other change.
		foreach (FieldInfo f in typeof(Constants.UI.Icons).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (f.FieldType == typeof(string))
				icons.Add(Assets.Sprite((string)f.GetValue(null)));
		}
		var db = ScriptableObject.CreateInstance<IconDatabase>();
		db.name = "Icon Database";
		db.Icons = icons.ToArray();
		return db;
	}

	static EasyFeedback.FeedbackForm FeedbackPrefab()
	{
		var go = Assets.Prefab("Feedback Form");
		go.layer = UILayer;
		// Added before the panel is parented, so the panel's stretch has a rect to fill.
		go.AddComponent<RectTransform>();
		// The form's panel (with its version text) stays closed; opening the form is printed by the form itself.
		var panel = Rect("UI_Feedback Panel", go.transform);
		Stretch(panel);
		// Only the panel is deactivated, so the FeedbackForm on the root stays active.
		panel.gameObject.SetActive(false);
		var version = NewText("UI_Text Version", panel, "Version", 20, TextAnchor.LowerRight);
		var form = go.AddComponent<EasyFeedback.FeedbackForm>();
		form.VersionText = version;
		return form;
	}

	// A new UI object with a RectTransform under the prefab root, centred, on the UI layer.
	static RectTransform PrefabRect(string name)
	{
		var go = Assets.Prefab(name);
		go.layer = UILayer;
		var rt = go.AddComponent<RectTransform>();
		// With equal anchors, a caller's sizeDelta is the object's actual size, e.g. 46 by 46 for
		// ImagePrefab.
		rt.anchorMin = new Vector2(0.5f, 0.5f);
		rt.anchorMax = new Vector2(0.5f, 0.5f);
		rt.pivot = new Vector2(0.5f, 0.5f);
		return rt;
	}

	#endregion
}
