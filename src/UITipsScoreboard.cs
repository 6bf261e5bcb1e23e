/*
 * Builds a tips counter: a holder at the given anchor and position, a coin icon at its left and a
 * drop-shadow text beside it. A TipsScoreboard component is attached to the text's GameObject and
 * handed the holder.
 */
using CyleBex;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.UI;

public class UITipsScoreboard : CrazyUIManagerComponent
{
	public AnchorType Anchor { get; private set; }
	public Vector2 Position { get; private set; }
	public float VerticalSize { get; private set; }
	public int FontSize { get; private set; }
	
	public UITipsScoreboard(CrazyUIManager manager, 
	                        RectTransform parent,
	                        AnchorType anchorType,
	                        Vector2 position,
	                        float verticalSize)
		: base(manager, parent)
	{
		Anchor = anchorType;
		Position = position;
		VerticalSize = verticalSize;
		FontSize = Mathf.FloorToInt(verticalSize);
	}
	
	public override void BuildComponent()
	{
		RectTransform barHolder = Manager.CreateEmpty("UI_Tips Counter", Parent);
		barHolder.SetAnchors(Anchor);
		barHolder.anchoredPosition = Position;
		barHolder.SetHeight(VerticalSize);
		Image heartImage = Manager.CreateImage("UI_Image", barHolder, "Coin");
		heartImage.rectTransform.SetAnchors(AnchorType.MiddleLeft);
		float offset = 5f;
		heartImage.rectTransform.SetSize(VerticalSize - offset, VerticalSize - offset);
		// The icon is 5 units smaller than the holder, so a height of 25 gives a 20-square icon at
		// x 10.
		heartImage.rectTransform.anchoredPosition = new Vector2((VerticalSize - offset) / 2f, 0f);
		UIUnityTextDropshadow text = Manager.CreateText<UIUnityTextDropshadow>("Dropshadow", string.Empty, barHolder);
		text.Size = FontSize;
		text.Alignment = TextAnchor.MiddleLeft;
		text.HorizontalOverflow = HorizontalWrapMode.Overflow;
		text.RectTransform.SetAnchors(AnchorType.Stretch);
		// The left inset equals the holder height so the text clears the icon; the opposite top
		// and bottom values of 1.4 and −1.4 move the text box vertically while keeping its height.
		text.RectTransform.SetStretchPositions(1.4f, -1.4f, VerticalSize, 0f);
		TipsScoreboard scoreboard = text.gameObject.AddComponent<TipsScoreboard>();
		scoreboard.ParentTransform = barHolder;
		scoreboard.ScoreIncrementDelay = 0.02f;
	}
}
