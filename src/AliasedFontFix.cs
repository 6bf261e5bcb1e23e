/*
 * Sets point filtering on each listed font's texture at Start, so glyphs render unsmoothed.
 */
using UnityEngine;

public class AliasedFontFix : MonoBehaviour
{
    public Font[] Fonts;

    [ExecuteInEditMode]
    void Start()
    {
        for (int i = 0; i < Fonts.Length; i++)
        {
            Fonts[i].material.mainTexture.filterMode = FilterMode.Point;
        }
    }
}
