using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A group of UI graphics that take one tint colour together, e.g. every primary-coloured button
/// background.
/// </summary>
public class TintableGraphicManager
{
    private readonly List<Graphic> graphics = new List<Graphic>();

    /// <summary>
    /// Adds the graphic to the group; a graphic already in it is not added twice.
    /// </summary>
    public void Add(Graphic graphic)
    {
        if (!graphics.Contains(graphic))
            graphics.Add(graphic);
    }

    /// <summary>
    /// Colours every graphic of the group; destroyed ones are skipped.
    /// </summary>
    public void SetColor(Color color)
    {
        for (int i = 0; i < graphics.Count; i++)
        {
            if (graphics[i] != null)
                graphics[i].color = color;
        }
    }
}
