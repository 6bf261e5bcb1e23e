/*
 * Shows the current score and widens ParentTransform by however much the text's preferred width
 * changed since the last update. A backing panel therefore grows and shrinks with the number's
 * length.
 */
using UnityEngine;

public class PlatezHUDScoreboard : Scoreboard 
{
    protected override int Score
    {
        get
        {
            return Global.Int.Score;
        }
    }

    public RectTransform ParentTransform;

    private float lastTextWidth;

    protected override void Awake()
    {
        base.Awake();
        lastTextWidth = text.UnityText.preferredWidth;
    }

    protected override void OnEnable()
    {
        updateScoreString();
        updateText();
    }

    protected override void updateText()
    {
        base.updateText();
        if (ParentTransform != null)
        {
            // Example: width 40 growing to 52 adds 12 to sizeDelta.x; a shorter string gives a
            // negative difference and shrinks it.
            float widthDiff = text.UnityText.preferredWidth - lastTextWidth;
            ParentTransform.sizeDelta += new Vector2(widthDiff, 0);
            lastTextWidth = text.UnityText.preferredWidth;
        }
    }
}
