/*
 * Only holds four inspector-assigned groups of UI graphics, sorted by tint role; it has no
 * behaviour itself.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using CyleBex.UI;

[RequireComponent(typeof(UIElement))]
public class TintableUIElement : MonoBehaviour
{
    public Graphic[] PrimaryTintableGraphics;
    public Graphic[] SecondaryTintableGraphics;
    /// <summary>
    /// Keeps values saved under the old field name.
    /// </summary>
    [FormerlySerializedAs("IconTintableGraphics")]
    public Graphic[] TextTintableGraphics;
    public Graphic[] SecondaryTextTintableGraphics;
}
