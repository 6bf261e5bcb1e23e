/*
 * Swaps the material on this object's UI Graphic to the skin's tiled background material whenever
 * a SkinChangedEvent fires. Initialize, an MSBehaviour override, must run before any skin event so
 * that graphic is set.
 */
using UnityEngine;
using UnityEngine.UI;

using CyleBex;
using CyleBex.Events;

[RequireComponent(typeof(Graphic))]
public class TiledBackgroundManager : MSBehaviour 
{
    private Graphic graphic;

    public override void Initialize()
    {
        base.Initialize();
        graphic = GetComponent<Graphic>();
        AddEventListeners();
    }

    void AddEventListeners()
    {
        EventDispatcher.AddListener<SkinChangedEvent>(Event_OnSkinChanged);
    }

    void Event_OnSkinChanged(SkinChangedEvent e)
    {
        if (graphic.material != e.Skin.TiledBackgroundMaterial)
        {
            graphic.material = e.Skin.TiledBackgroundMaterial;
        }
    }
}
