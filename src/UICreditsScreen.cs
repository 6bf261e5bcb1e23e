/*
 * Builds a credits screen that pauses the game while shown and unpauses it when hidden. The screen
 * holds a scrollable list of text entries in the upper rows of a 4x4 grid, a close button in the
 * last row, and optionally an animated touch hint. Each entry is added through AddText, which
 * wraps the text in a holder sized from its preferred height plus margins from one of four TextDef
 * styles. Holders are stacked only after every entry exists, by CalculateScrollLayout, which
 * places them top to bottom and sizes the content to their total height. It must therefore run
 * after the last AddText call.
 */
using CyleBex;
using CyleBex.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UICreditsScreen : UIScreenComponent
{
	ScrollRect scrollView;
	
	static readonly TextDef titleSettings = new TextDef(18, 0.8f, 4f, 2f);
	/// <summary>
	/// Derived from the title style: size 16, line spacing 0.8, top margin 0.8 − 2 = −1.2 and
	/// bottom margin 0.8, so a subtitle is pulled up toward the title above it.
	/// </summary>
	static readonly TextDef subTitleSettings = new TextDef(titleSettings.Size - 2, titleSettings.LineSpacing, titleSettings.LineSpacing - titleSettings.MarginBottom, titleSettings.LineSpacing);
	static readonly TextDef headerSettings = new TextDef(30, 1f, 14f, 2f);
	static readonly TextDef subHeaderSettings = new TextDef(26, 1f, 8f, 1f);
	
	public UICreditsScreen(CrazyUIManager manager, RectTransform parent)
		: base(manager, parent, 0f)
	{
		
	}
	
	public override void BuildComponent()
	{
		Screen = Manager.CreateScreen<UIScreen>("Border", Parent, "UI_Screen Credits");
		Screen.Title.Text = "Credits";
		Screen.OnShown += Singleton<PauseManager>.Instance.Pause;
		Screen.OnHidden += Singleton<PauseManager>.Instance.Unpause;
		// Setup grid.
		LayoutGrid screenGrid = Manager.ApplyDefaultGrid(Screen, 4, 4);
		// ScrollView.
		scrollView = Manager.CreateScrollView("UI_Scroll View Credits", Screen.ContentArea);
		RectTransform scrollViewGridTransform = (RectTransform)scrollView.transform;
		// The scroll view covers every row except the last, which the close button takes.
		Manager.ApplyGrid(scrollViewGridTransform, screenGrid, 0, 0, screenGrid.Rows - 2, screenGrid.Columns - 1);
		scrollView.verticalNormalizedPosition = 1f;
		// Credits.
		AddCreditHeader("Developed By");
		AddCreditTitle("Example Studio");
		AddCreditTitle("Partner Incubator");
		AddCreditHeader("Core Team");
		AddCreditTitle("Alex Doe");
		AddCreditSubTitle("@alexdoe");
		AddCreditTitle("Jordan Roe");
		AddCreditSubTitle("@jordanroe");
		AddCreditTitle("Casey Poe");
		AddCreditSubTitle("@caseypoe");
		AddCreditHeader("Additional Help");
		AddCreditSubHeader("Soundtrack");
		AddCreditTitle("Riley Moe");
		AddCreditSubTitle("@rileymoe");
		AddCreditSubHeader("Design Consulting");
		AddCreditTitle("Morgan Loe");
		AddCreditSubTitle("@morganloe");
		AddCreditHeader("Special Thanks");
		AddCreditTitle("Taylor Smith");
		AddCreditTitle("Jamie Brown");
		AddCreditTitle("Drew Green");
		AddCreditTitle("Quinn White");
		AddCreditTitle("Local Developer Meetup");
		AddCreditTitle("Avery Black");
		AddCreditTitle("Reese Gray");
		AddCreditTitle("Skyler Gray");
		// Recalculate positions and add a mask.
		CalculateScrollLayout();
		// A fully transparent image that still takes raycasts is stretched over the content so
		// pointer drags over the gaps between lines reach the scroll view. It is created after
		// layout so it is not stacked as an entry.
		Image scrollViewMask = Manager.CreateImage("Flat", scrollView.content, (Sprite)null, raycastTarget: true);
		scrollViewMask.color = new Color(0f, 0f, 0f, 0f);
		scrollViewMask.rectTransform.StretchToFill();
		// Close button.
		UIButton closeButton = Manager.CreateButtonWithText("Close", Screen.ContentArea, false, Screen.Hide);
		Manager.ApplyGridRow(closeButton.RectTransform, screenGrid, screenGrid.Rows - 1);
		// Make tutorial.
		if (Global.Bool.ShowCreditTutorial || Constants.Tutorial.AlwaysShow || Constants.DevMode)
		{
			AddTouchTutorial(scrollView);
		}
	}
	
	void AddTouchTutorial(ScrollRect scrollView)
	{
		float defaultTouchX = 106f;
		float defaultTouchY = 50.5f;
		new AnimatedTouchTutorial
		(
			Manager,
			Screen.ContentArea,
			new Vector2(75f, 75f),
			AnchorType.MiddleCenter,
			new Vector2(defaultTouchX, -defaultTouchY),
			new Vector2(defaultTouchX, defaultTouchY),
			() =>
			{
				// The hint counts as done only once the list is scrolled partway down from the top
				// but is not at the very bottom. At that point it clears and saves the flag, so
				// the hint is not offered again unless the tutorial or dev constants force it.
				if (scrollView.verticalNormalizedPosition == 0f)
				{
					return false;
				}
				else if (scrollView.verticalNormalizedPosition < 1f)
				{
					Global.Bool.ShowCreditTutorial = false;
					Global.Bool.Save();
					return true;
				}
				return false;
			}
		).BuildComponent();
	}
	
	void AddCreditTitle(string credit)
	{
		AddText(credit, titleSettings);
	}
	
	void AddCreditSubTitle(string credit)
	{
		AddText(credit, subTitleSettings);
	}
	
	void AddCreditHeader(string header)
	{
		AddText(header, headerSettings);
	}
	
	void AddCreditSubHeader(string header)
	{
		AddText(header, subHeaderSettings);
	}
	
	void AddText(string text, TextDef def)
	{
		RectTransform textHolder = Manager.CreateEmpty("UI_Text", scrollView.content);
		UIUnityText uiText = Manager.CreateDefaultText(text, textHolder);
		uiText.Size = def.Size;
		uiText.UnityText.lineSpacing = def.LineSpacing;
		uiText.VerticalOverflow = VerticalWrapMode.Overflow;
		uiText.RectTransform.SetAnchors(AnchorType.Stretch);
		uiText.RectTransform.SetStretchPositions(def.MarginTop, def.MarginBottom, def.MarginLeft, def.MarginRight);
		// The holder was just added, so a child count of 1 means this is the first entry; it gets
		// no top margin.
		if (scrollView.content.childCount == 1)
		{
			uiText.RectTransform.SetVerticalStretchPositions(0f, def.MarginBottom);
		}
		textHolder.SetAnchors(AnchorType.TopStretch);
		textHolder.pivot = new Vector2(0.5f, 1f);
		textHolder.SetHorizontalStretchPositions(0f, 0f);
		// Holder height is the text's preferred height plus its margins. For example, a later
		// header adds 14 + 2, while the first one adds only 2.
		float textHolderHeight = uiText.UnityText.preferredHeight;
		textHolderHeight += def.MarginBottom;
		if (scrollView.content.childCount > 1)
		{
			textHolderHeight += def.MarginTop;
		}
		textHolder.SetHeight(textHolderHeight);
	}
	
	void CalculateScrollLayout()
	{
		float totalScrollViewHeight = 0f;
		for (int i = 0; i < scrollView.content.childCount; i++)
		{
			RectTransform child = (RectTransform)scrollView.content.GetChild(i);
			// Children are stacked top-down: each is moved to minus the summed heights of the
			// children before it.
			child.SetYPos(-totalScrollViewHeight);
			totalScrollViewHeight += child.GetHeight();
		}
		scrollView.content.SetHeight(totalScrollViewHeight);
		scrollView.content.SetXPos(0f);
		scrollView.verticalNormalizedPosition = 1f;
	}
	
	struct TextDef
	{
		public int Size;
		public float LineSpacing;
		public float MarginTop;
		public float MarginBottom;
		public float MarginLeft;
		public float MarginRight;
		
		public TextDef(int size = 1,
		               float lineSpacing = 1f,
		               float marginTop = 0f,
		               float marginBottom = 0f,
		               float marginLeft = 0f,
		               float marginRight = 0f)
		{
			Size = size;
			LineSpacing = lineSpacing;
			MarginTop = marginTop;
			MarginBottom = marginBottom;
			MarginLeft = marginLeft;
			MarginRight = marginRight;
		}
	}
}
