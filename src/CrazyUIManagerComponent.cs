/*
 * Base class for UI components driven by the game's CrazyUIManager.
 */
using CyleBex.UI;
using UnityEngine;

public abstract class CrazyUIManagerComponent : UIManagerComponent<CrazyUIManager>
{
    public CrazyUIManagerComponent(CrazyUIManager manager, RectTransform parent = null) : base(manager, parent) { }
}
