/*
 * Base class for components that own a UIScreen, which subclasses assign while building, and that
 * keep a width given at construction.
 */
using CyleBex.UI;
using UnityEngine;

public abstract class UIScreenComponent : CrazyUIManagerComponent
{
	public UIScreen Screen { get; protected set; }
	protected float ScreenWidth { get; private set; }
	
	public UIScreenComponent(CrazyUIManager manager, RectTransform parent, float screenWidth)
		: base(manager, parent)
	{
		ScreenWidth = screenWidth;
	}
}
