/*
 * Shows the tips total with a counting effect, stepping the number toward Global.Int.Tips once
 * every ScoreIncrementDelay seconds. ParentTransform widens or narrows by the change in the text's
 * preferred width. OnEnable snaps the display to the current value, and Update uses its own check
 * against the displayed number instead of the base's.
 */
using UnityEngine;

public class TipsScoreboard : Scoreboard
{

    public RectTransform ParentTransform;

    [Tooltip("Time between score visual increment")]
    public float ScoreIncrementDelay;

    protected override int Score
    {
        get
        {
            return Global.Int.Tips;
        }
    }

    private float lastTextWidth;
    private int currentDisplayScore;
    private float scoreIncrementTimer;

    protected override void Awake()
    {
        base.Awake();
        if (!text.IsInitialized)
        {
            text.Initialize();
        }
        
        lastTextWidth = text.UnityText.preferredWidth;
    }

    protected override void OnEnable()
    {
        // Calls the base version, which formats the true total, so the text is current at once;
        // the override would format the old displayed value.
        base.updateScoreString();
        updateText();
        currentDisplayScore = Score;
    }

    protected override void Update()
    {
        if (currentDisplayScore != Score)
        {
            UpdateIncrementingScore();
        }
    }

    void UpdateIncrementingScore()
    {
        if (scoreIncrementTimer > 0f)
        {
            scoreIncrementTimer -= Time.deltaTime;
        }
        else
        {
            // Example: Score 1000 and display 0 give diff 1000. That adds 500, then 200, then 1,
            // reaching 701, since every test reuses the same diff.
            int diff = Score - currentDisplayScore;
            if (diff > 500)
            {
                // The combined step stays below diff, so the display never overshoots on the way
                // up.
                currentDisplayScore += diff / 2;
            }
            if (diff > 50)
            {
                currentDisplayScore += diff / 5;
            }
            if (diff > 0)
            {
                ++currentDisplayScore;
            }
            else if (diff < 0)
            {
                // Decreases halve the remaining gap, at least 1 per step: display 10 and Score 3
                // give 7/2 = 3, so 7.
                int dec = (currentDisplayScore - Score) / 2;
                if (dec == 0) { dec = 1; }
                currentDisplayScore -= dec;
            }
            scoreIncrementTimer = ScoreIncrementDelay;
            updateScoreString();
            updateText();
        }
    }

    protected override void updateScoreString()
    {
        scoreString = currentDisplayScore.ToString();
    }

    protected override void updateText()
    {
        base.updateText();
        if (ParentTransform != null)
        {
            float widthDiff = text.UnityText.preferredWidth - lastTextWidth;
            ParentTransform.sizeDelta += new Vector2(widthDiff, 0);
            lastTextWidth = text.UnityText.preferredWidth;
        }
    }
}
