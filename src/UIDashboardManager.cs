/*
 * Reskins the dashboard when a SkinChangedEvent arrives. It swaps the sprites of five dashboard
 * images, tints the border and shows the skin's HUD extras under ExtrasParent. Extras are matched
 * by GameObject name: existing children are reactivated, missing ones are instantiated, and those
 * absent from the new skin are deactivated and kept for reuse.
 */
using System;
using UnityEngine;
using CyleBex;
using CyleBex.Events;
using UnityEngine.UI;

public class UIDashboardManager : MSBehaviour
{
    #region Images

    public Image TintableBorder;
    public Image Background;
    public Image Wheel;
    public Image GasNeedle;
    public Image FuelTankBackground;
    public RectTransform ExtrasParent;

    #endregion
    
    /* METHODS */

    #region Initialization

    public override void Initialize()
    {
        base.Initialize();
        AddEventListeners();
    }
    
    #endregion
    
    #region Private

    private void AddEventListeners()
    {
        EventDispatcher.AddListener<SkinChangedEvent>(Event_OnSkinChanged);
    }

    #endregion

    #region Event Methods

    private void Event_OnSkinChanged(SkinChangedEvent e)
    {
        SetImage(TintableBorder, e.Skin.TintableBorder);
        SetImage(Background, e.Skin.DashBackground);
        SetImage(Wheel, e.Skin.Wheel);
        SetImage(GasNeedle, e.Skin.GasNeedle);
        SetImage(FuelTankBackground, e.Skin.FuelTankBackground);
        
        // change the color of the border
        TintableBorder.color = e.Skin.BorderColor;

        // add HUD extras as children to ExtrasParent
        DeactivateExtras();
        AddExtras(e.Skin.HUDExtras);
    }

    private void SetImage(Image renderer, Sprite image)
    {
        // Assigns the sprite only when it differs from the current one.
        if (renderer.sprite != image)
        {
            renderer.sprite = image;
        }
    }

    private void DeactivateExtras()
    {
        for (int i = 0; i < ExtrasParent.childCount; i++)
        {
            // Every extra is turned off first; AddExtras then turns back on only those the new
            // skin lists.
            ExtrasParent.GetChild(i).gameObject.SetActive(false);
        }
    }
    
    private void AddExtras(RectTransform[] extras)
    {
        for (int i = 0; i < extras.Length; i++)
        {
            bool hasChild = false;
            // check each child until the element is found
            for (int j = 0; j < ExtrasParent.childCount; j++)
            {
                if (ExtrasParent.GetChild(j).name.Equals(extras[i].name))
                {
                    // set this child extra active
                    ExtrasParent.GetChild(j).gameObject.SetActive(true);
                    hasChild = true;
                    break;
                }
            }
            if (hasChild)
            {
                continue;
            }

            // if no child with the right name is found,
            // instantiate a new child, then set it as a child
            var child = Instantiate(extras[i], ExtrasParent);
            // Renaming the copy to the prefab's name replaces Unity's "(Clone)" suffix, so later
            // skin changes find it by name.
            child.name = extras[i].name;
        }
    }

    #endregion
}
