/*
 * Shows the current game score by passing Global.Int.Score to the Scoreboard base.
 */
using UnityEngine;

public class GameScoreboard : Scoreboard 
{
    protected override int Score
    {
        get
        {
            return Global.Int.Score;
        }
    }
}
