/*
 * Builds a counter holder at a given anchor and position, with an empty drop-shadow text and,
 * optionally, a coin icon at its left. A PlatezHUDScoreboard component is attached to the text's
 * GameObject and given the holder. The text size and layout are set here from the holder height.
 */
using CyleBex;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIPlatezScoreboard : CrazyUIManagerComponent
{
	public AnchorType Anchor { get; private set; }
	public Vector2 Position { get; private set; }
	public float VerticalSize { get; private set; }
	public int FontSize { get; private set; }
	
	bool addIcon;
	
	public UIPlatezScoreboard(CrazyUIManager manager,
	                          RectTransform parent,
	                          AnchorType anchorType,
	                          Vector2 position,
	                          float verticalSize,
	                          bool addIcon = false)
		: base(manager, parent)
	{
		Anchor = anchorType;
		Position = position;
		VerticalSize = verticalSize;
		// The font size is the height rounded down, so 24.7 gives 24.
		FontSize = Mathf.FloorToInt(verticalSize);
		this.addIcon = addIcon;
	}
	
	public override void BuildComponent()
	{
		RectTransform barHolder = Manager.CreateEmpty("UI_Platez Counter", Parent);
		barHolder.SetAnchors(Anchor);
		barHolder.anchoredPosition = Position;
		barHolder.SetHeight(VerticalSize);
		if (addIcon)
		{
			Image heartImage = Manager.CreateImage("UI_Image", barHolder, "Coin");
			heartImage.rectTransform.SetAnchors(AnchorType.MiddleLeft);
			float offset = 5f;
			// The icon is 5 units smaller than the holder and offset by half its width from the
			// left anchor; with height 30 it is 25 square at x 12.5.
			heartImage.rectTransform.SetSize(VerticalSize - offset, VerticalSize - offset);
			heartImage.rectTransform.anchoredPosition = new Vector2((VerticalSize - offset) / 2f, 0f);
		}
		UIUnityTextDropshadow text = Manager.CreateText<UIUnityTextDropshadow>("Dropshadow", string.Empty, barHolder);
		text.Size = FontSize;
		text.HorizontalOverflow = HorizontalWrapMode.Overflow;
		text.RectTransform.SetAnchors(AnchorType.Stretch);
		if (addIcon)
		{
			// With an icon, the text is inset on the left by the full holder height to clear it
			// and is left-aligned; without one, it fills the holder and is centred.
			text.RectTransform.SetStretchPositions(0f, 0f, VerticalSize, 0f);
			text.Alignment = TextAnchor.MiddleLeft;
		}
		else
		{
			text.RectTransform.StretchToFill();
			text.Alignment = TextAnchor.MiddleCenter;
		}
		PlatezHUDScoreboard scoreboard = text.gameObject.AddComponent<PlatezHUDScoreboard>();
		scoreboard.ParentTransform = barHolder;
	}
}
