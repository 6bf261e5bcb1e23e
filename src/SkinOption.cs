/*
 * Builds one row of a skin picker: an activate button showing the skin's name and thumbnail, plus,
 * when the skin is unpurchased or dev mode is on, a buy button showing the price beside a coin
 * icon. Both buttons sit on a shared LayoutGrid. The buy button takes the rightmost buyButtonSize
 * columns and the activate button takes the rest. After building, the row listens for
 * skin-changed, skin-bought and game-stopped events and for the parent screen being shown. Each of
 * these re-runs UpdateVisualState, which picks one of four states from purchase status, the
 * current skin and the tips balance.
 */
using CyleBex;
using CyleBex.UI;
using CyleBex.Events;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkinOption : CrazyUIManagerComponent
{
	/// <summary>
	/// Number of grid columns the buy button spans; while it is present, the activate button gets
	/// grid.Columns minus this.
	/// </summary>
	const int buyButtonSize = 2;
	
	public UnlockableSkin Skin { get; private set; }
	
	ChangeCarScreen parentScreen;
	LayoutGrid grid;
	UIButton activateButton;
	UIButton buyButton;
	float imageSize;
	float imagePaddingLeft;
	
	public SkinOption(CrazyUIManager manager,
	                  ChangeCarScreen parentScreen,
	                  RectTransform parent,
	                  UnlockableSkin skin,
	                  LayoutGrid grid,
	                  float thumbSize = 30f,
	                  float thumbPaddingLeft = 6f)
		: base(manager, parent)
	{
		Skin = skin;
		this.parentScreen = parentScreen;
		this.grid = grid;
		imageSize = thumbSize;
		imagePaddingLeft = thumbPaddingLeft;
	}
	
	public override void BuildComponent()
	{
		// The activate button must exist first, because AddBuyButton narrows it and disables it.
		AddActivateButton();
		if (!Skin.Purchased || Constants.DevMode)
		{
			AddBuyButton();
		}
		AddEventListeners();
	}
	
	void AddEventListeners()
	{
		EventDispatcher.AddListener<SkinChangedEvent>(Event_OnSkinChanged);
		EventDispatcher.AddListener<SkinBoughtEvent>(Event_OnSkinBought);
		EventDispatcher.AddListener<GameStoppedEvent>(Event_OnGameStopped);
		parentScreen.Screen.OnShown += UpdateVisualState;
	}
	
	void AddActivateButton()
	{
		string name = Skin.Name;
		activateButton = Manager.CreateButton("Flat", Parent, "UI_Button Activate " + name, ActivateButton_OnClicked);
		activateButton.RectTransform.SetAnchors(AnchorType.TopLeft);
		activateButton.RectTransform.TransformToRect(grid.GetRect());
		UIText uiText = Manager.AddTextToButton(activateButton, Skin.Name);
		UIImage image = Manager.CreateImage<UIImage>("Border", "UI_Image " + name + " Thumb", activateButton.RectTransform, Skin.Thumbnail);
		image.RectTransform.SetAnchors(AnchorType.MiddleLeft);
		image.RectTransform.pivot = new Vector2(0f, 0.5f);
		image.RectTransform.SetXPos(imagePaddingLeft);
		image.RectTransform.SetSize(imageSize, imageSize);
		// The label starts after the thumbnail plus a 6-unit gap; with the default padding and
		// size that is 6 + 30 + 6 = 42 from the button's left edge.
		uiText.RectTransform.SetLeft(image.RectTransform.anchoredPosition.x + image.RectTransform.GetWidth() + 6f);
	}
	
	void AddBuyButton()
	{
		buyButton = Manager.CreateButton("Flat", Parent, "UI_Button Buy " + Skin.Name, BuyButton_OnClicked);
		buyButton.AddNavParent(parentScreen.Screen);
		UIText uiText = Manager.AddTextToButton(buyButton, Skin.Price.ToString());
		UIImage image = Manager.CreateImage<UIImage>("Flat", "UI_Image Coin", buyButton.RectTransform, "Coin");
		image.RectTransform.SetAnchors(AnchorType.MiddleLeft);
		image.RectTransform.pivot = new Vector2(0f, 0.5f);
		image.RectTransform.SetXPos(imagePaddingLeft);
		image.RectTransform.SetSize(imageSize, imageSize);
		uiText.RectTransform.SetLeft(image.RectTransform.anchoredPosition.x + image.RectTransform.GetWidth() + 6f);
		SetBuyButtonSize(buyButtonSize);
		// With a 6-column grid the buy button is given columns 4 to 5 and the activate button
		// columns 0 to 3, so the two share the row without overlapping.
		SetActivateButtonSize(grid.Columns - buyButtonSize);
		Manager.AddNotificationIcon(buyButton, -8f, -4f, 16f);
		// An unbought skin cannot be activated; UpdateVisualState re-enables this button once the
		// skin is purchased.
		activateButton.Button.interactable = false;
	}
	
	void SetBuyButtonSize(int cellsWidth)
	{
		Manager.ApplyGrid(buyButton.RectTransform, grid, 0, grid.Columns - cellsWidth, grid.Rows - 1, grid.Columns - 1);
	}
	
	void SetActivateButtonSize(int cellsWidth)
	{
		Manager.ApplyGrid(activateButton.RectTransform, grid, 0, 0, grid.Rows - 1, cellsWidth - 1);
	}
	
	void UpdateVisualState()
	{
		// The owned-and-current case must be tested before the plain owned case. In the tips
		// comparison, a price equal to the balance counts as affordable.
		if (Skin.Purchased && SkinManager.Instance.CurrentSkin == Skin)
		{
			// Is purchased & the current skin.
			HideBuyButton();
			activateButton.Button.interactable = false;
			// Once the skin is owned, the activate button widens back to the full row because the
			// buy button is hidden.
			SetActivateButtonSize(grid.Columns);
		}
		else if (Skin.Purchased)
		{
			// Is purchased but not the current skin.
			HideBuyButton();
			activateButton.Button.interactable = true;
			SetActivateButtonSize(grid.Columns);
		}
		else if (Skin.Price <= Global.Int.Tips)
		{
			// Not purchased but have enough tips to buy.
			ShowBuyButtton();
			SetBuyNotification();
			buyButton.Button.interactable = true;
			activateButton.Button.interactable = false;
		}
		else
		{
			// Not purchased and don't have enough tips to buy.
			ShowBuyButtton();
			ResetBuyNotification();
			buyButton.Button.interactable = false;
			activateButton.Button.interactable = false;
		}
	}
	
	void ShowBuyButtton()
	{
		if (buyButton != null && Constants.DevMode)
		{
			if (!buyButton.gameObject.activeSelf)
			{
				buyButton.gameObject.SetActive(true);
				SetActivateButtonSize(grid.Columns - buyButtonSize);
			}
		}
	}
	
	void HideBuyButton()
	{
		if (buyButton != null)
		{
			if (buyButton.gameObject.activeSelf)
			{
				ResetBuyNotification();
				buyButton.gameObject.SetActive(false);
			}
		}
	}
	
	void ResetBuyNotification()
	{
		// Uses Unity's object truth test, so a buy button that was never created or has been
		// destroyed is skipped; SetBuyNotification does the same.
		if (buyButton && buyButton.IsNotifying)
		{
			buyButton.ResetNotify();
		}
	}
	
	void SetBuyNotification()
	{
		if (buyButton && !buyButton.IsNotifying)
		{
			buyButton.Notify();
		}
	}
	
	void Event_OnSkinChanged(SkinChangedEvent e)
	{
		UpdateVisualState();
	}
	
	void Event_OnGameStopped(GameStoppedEvent e)
	{
		UpdateVisualState();
	}
	
	void Event_OnSkinBought(SkinBoughtEvent e)
	{
		UpdateVisualState();
	}
	
	void ActivateButton_OnClicked()
	{
		SkinManager.Instance.SetSkin(Skin.UID);
	}
	
	void BuyButton_OnClicked()
	{
		// Rechecks the balance at click time instead of relying only on the button's interactable
		// state.
		if (Global.Int.Tips >= Skin.Price)
		{
			Skin.Buy();
		}
	}
}
