/*
 * Shows the stored high score by passing Global.Int.HighScore to the Scoreboard base.
 */
using UnityEngine;

public class GlobalScoreboard : Scoreboard
{
    protected override int Score
    {
        get
        {
            return Global.Int.HighScore;
        }
    }
}
