// The start's view of the UI state that a player sees but that is neither a text nor a renderer:
// toggle states, screen sizes, scroll positions, swipe hints, notification badges, and the colours and art that a skin sets.
using System.Globalization;
using System.Text;
using CyleBex.Animations;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.UI;

public static partial class UiBuilder
{
	// Appends the lines for one active object (called by Program's show for every active object).
	public static void Show(StringBuilder sb, GameObject go)
	{
		var toggle = go.GetComponent<UIToggleButton>();
		if (toggle != null)
			sb.Append("toggle ").Append(go.name).Append(toggle.IsToggled ? " on" : " off").Append('\n');

		var hint = go.GetComponent<UIAnimatedTouchTutorial>();
		if (hint != null && hint.enabled)
			sb.Append("hint ").Append(go.name).Append(" in ").Append(Screen(go.transform)).Append('\n');

		var scroll = go.GetComponent<ScrollRect>();
		if (scroll != null)
			sb.Append("scroll ").Append(go.name).Append(' ').Append(scroll.verticalNormalizedPosition.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');

		if (go.name == "UI_Image_Notify" && go.transform.parent != null)
			sb.Append("badge ").Append(go.transform.parent.name).Append('\n');

		// Screens and HUD buttons in the skin's UI colours: primary, then secondary.
		var tint = go.GetComponent<TintableUIElement>();
		if (tint != null && (go.GetComponent<UIScreen>() != null || (go.transform.parent != null && go.transform.parent.name == "UI_Buttons Canvas")))
		{
			sb.Append("colours ").Append(go.name);
			if (tint.PrimaryTintableGraphics.Length > 0)
				sb.Append(' ').Append(Hex(tint.PrimaryTintableGraphics[0].color));
			if (tint.SecondaryTintableGraphics.Length > 0)
				sb.Append(' ').Append(Hex(tint.SecondaryTintableGraphics[0].color));
			sb.Append('\n');
		}

		// A screen's size (the message dialog fits its height to its text).
		if (go.GetComponent<UIScreen>() != null)
		{
			Vector2 size = go.GetComponent<RectTransform>().rect.size;
			sb.Append("panel ").Append(go.name).Append(' ').Append(size.x.ToString("0", CultureInfo.InvariantCulture))
				.Append('x').Append(size.y.ToString("0", CultureInfo.InvariantCulture)).Append('\n');
		}

		var player = go.GetComponent<Player>();
		if (player != null && player.CarTintableSprite != null)
			sb.Append("car tint ").Append(Hex(player.CarTintableSprite.color)).Append('\n');

		var dash = go.GetComponent<UIDashboardManager>();
		if (dash != null)
		{
			sb.Append("dashboard ").Append(Art(dash.Background)).Append(", ").Append(Art(dash.TintableBorder))
				.Append(' ').Append(Hex(dash.TintableBorder.color)).Append(", ").Append(Art(dash.Wheel))
				.Append(", ").Append(Art(dash.GasNeedle)).Append(", ").Append(Art(dash.FuelTankBackground));
			for (int i = 0; i < dash.ExtrasParent.childCount; i++)
			{
				var extra = dash.ExtrasParent.GetChild(i);
				if (extra.gameObject.activeSelf)
					sb.Append(", extra ").Append(extra.name);
			}
			sb.Append('\n');
		}

		// Scripted animations: a blinking or fading graphic's alpha, a squash's scale, a scrolling graphic's UV offset.
		var graphic = go.GetComponent<Graphic>();
		var text = graphic as Text;
		if (graphic != null && (text == null || !string.IsNullOrEmpty(text.text))
			&& (go.GetComponent<BlinkAnimation>() != null || go.GetComponent<FadeAnimation>() != null))
			sb.Append("alpha ").Append(go.name).Append(' ').Append(graphic.color.a.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
		// (A notification badge's pulse is left to its badge line.)
		if (go.GetComponent<SquashStretchAnimation>() != null && go.name != "UI_Image_Notify")
			sb.Append("scale ").Append(go.name).Append(' ').Append(Pair(go.transform.localScale)).Append('\n');
		if (graphic != null && go.GetComponent<UVAnimation>() != null)
			sb.Append("uv ").Append(go.name).Append(' ').Append(Pair(graphic.material.mainTextureOffset)).Append('\n');

		var background = go.GetComponent<TiledBackgroundManager>();
		if (background != null)
			sb.Append("background ").Append(go.GetComponent<Graphic>().material.name).Append('\n');
	}

	static string Screen(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (t.GetComponent<UIScreen>() != null)
				return t.name;
		}
		return "?";
	}

	static string Pair(Vector2 v)
	{
		return "(" + v.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + v.y.ToString("0.00", CultureInfo.InvariantCulture) + ")";
	}

	static string Art(Image image)
	{
		return image.sprite != null ? image.sprite.name : "none";
	}

	static string Hex(Color c)
	{
		Color32 c32 = c;
		return "#" + c32.r.ToString("X2", CultureInfo.InvariantCulture) + c32.g.ToString("X2", CultureInfo.InvariantCulture)
			+ c32.b.ToString("X2", CultureInfo.InvariantCulture);
	}
}
