/*
 * Base for score text displays: subclasses supply Score, and the component writes it to a
 * UIUnityText. It does so on enable and whenever Update sees a value different from the last one
 * written. Awake must run first to fetch the text component.
 */
using UnityEngine;
using CyleBex.UI;

[RequireComponent(typeof(UIUnityText))]
public abstract class Scoreboard : MonoBehaviour
{
    protected string scoreString;
    protected UIUnityText text;
    private int _lastScore;

    protected abstract int Score { get; }

    protected virtual void Awake()
    {
        text = GetComponent<UIUnityText>();
    }

    protected virtual void OnEnable()
    {
        updateScoreString();
        updateText();
    }

    protected virtual void Update()
    {
        if (Score != _lastScore)
        {
            updateScoreString();
            updateText();
        }
    }

    protected virtual  void updateScoreString()
    {
        scoreString = Score.ToString();
        // Recording the shown value lets Update rewrite the text only when the score changes.
        _lastScore = Score;
    }

    protected virtual void updateText()
    {
        text.Text = scoreString;
    }
}
