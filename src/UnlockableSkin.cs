/*
 * Holds the data for one purchasable skin, covering car, HUD and UI sprites, colors and extras,
 * and keeps its purchased flag in player prefs built from UID. Load reads the flag, and every
 * assignment to Purchased writes it back through Save. Buy deducts Price from the global tip
 * count, marks the skin purchased and dispatches a SkinBoughtEvent.
 */
using System;
using CyleBex.Events;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Unlockable Skin", fileName = "Unlockable Skin")]
public class UnlockableSkin : ScriptableObject {
	[Header("Metadata")]

	[Tooltip("The name of this skin")]
	public string Name;

	[Tooltip("A unique identifier string for this skin")]
	public string UID;

	[Tooltip("The cost to purchase this skin. Skins with a price of 0 will be unlocked by default.")]
	public Int32 Price;
	
	[Tooltip("The thumbnail to be displayed with this skin.")]
	public Sprite Thumbnail;

	[Header("Car")]

	[Tooltip("Color used for TintedCarSprite.")]
	public Color CarTint = Color.white;

	[Tooltip("Untinted sprite, usually the outline.")]
	public Sprite UntintedCarSprite;
	
	[Tooltip("Tinted car sprite, not necessary if skin isn't tinted.")]
	public Sprite TintedCarSprite;

	[Tooltip("Any extras to add to the car when this skin is applied. Will be attached to the Extras object on the car.")]
	public GameObject[] CarExtras;

	[Header("HUD")]

	[Tooltip("Color used for tintable dash border.")]
	public Color BorderColor = Color.white;

	[Tooltip("Tintable dash boarder, usually themed after car body.")]
	public Sprite TintableBorder;

	[Tooltip("Sprite used for dashboard background.")]
	public Sprite DashBackground;

	[Tooltip("Sprite used for wheel on dashboard.")]
	public Sprite Wheel;

	[Tooltip("Gas meter needle sprite.")]
	public Sprite GasNeedle;

	[Tooltip("Fuel tank background sprite.")]
	public Sprite FuelTankBackground;

	[Tooltip("Any HUD extras to be applied with this skin. Will be attached to the Extras object in the HUD.")]
	public RectTransform[] HUDExtras;
	
	[Header("UI")]

	[Tooltip("Primary color to be applied to tintable UI elements.")]
	public Color UIPrimaryColor = Color.white;

	[Tooltip("Secondary color applied to tintable UI elements, usually primary, but darker.")]
	public Color UISecondaryColor = Color.white;

	[Tooltip("Color of text and icons in menus, usually yellow.")]
	public Color UITextColor = Constants.UI.DefaultTextColor;

	[Tooltip("Color of some text and icons, like HUD buttons and window titles")]
	public Color UITextSecondary = Constants.UI.DefaultTextColor;

	[Header("Misc")]

	[Tooltip("Material used for tiled background on wide screens.")]
	public Material TiledBackgroundMaterial;

	/// <summary>
	/// Whether this skin has been purchased or not.
	/// </summary>
	private Boolean purchased;

	public Boolean Purchased {
		get {
			return purchased;
		}
		set {
			purchased = value;
			// Each assignment is persisted at once, even when the value is unchanged, so Buy and
			// RevokeOwnership both save.
			Save();
		}
	}

	/// <summary>
	/// The player pref representing the purchased state of this skin.
	/// </summary>
	private PlayerPref<Boolean> purchasedPlayerPref {
		get {
			// A new pref object is built on each access from UID and the current purchased value.
			return new PlayerPref<Boolean>(UID, purchased);
		}
	}

	/// <summary>
	/// MUST be called to load skin.
	/// </summary>
	public void Load() {
		// Until Load runs, purchased keeps its default of false whatever was stored.
		purchased = PlayerPrefHelper.GetValue(purchasedPlayerPref);
	}

	public void Buy() {
		// An owned skin only logs an error here; execution continues, so Price is deducted again.
		if (Purchased) {
			Debug.LogError("[UnlockableSkin] Attempt to purchase skin, but skin already owned!", this);
		}

		// No balance check is made here; tips are deducted and saved before the skin's own flag is
		// saved.
		Global.Int.Tips -= Price;
		Global.Int.Save();
		Purchased = true;

		// The cached event is dispatched after both saves, so listeners see the updated tips and
		// ownership.
		EventDispatcher.Dispatch(SkinBoughtEvent.Cached);
	}

	public void RevokeOwnership() {
		Purchased = false;
	}

	public void Save() {
		PlayerPrefHelper.SetValue(purchasedPlayerPref, purchased);
		// PlayerPrefs.Save writes prefs to disk, so each change to the purchase state is stored
		// immediately.
		PlayerPrefs.Save();
	}
}
