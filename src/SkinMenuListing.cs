/*
 * A data asset holding skins in menu order; SkinManager loads and looks up skins from this array.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Skin Menu Listing", menuName = "Data/Skin Menu Listing")]
public class SkinMenuListing : ScriptableObject
{
    [Tooltip("List of skins in order as they should appear in the menu.")]
    public UnlockableSkin[] Skins;
}
