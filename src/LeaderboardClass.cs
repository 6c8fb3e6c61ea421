/*
 * Takes a level number and a score and passes both unchanged to a platform-specific submit method.
 */
using UnityEngine;

public class LeaderboardClass : BaseObjectScript
{
    public void SubmitHighScore(int levelNum, int highScoreAmount)
    {
        SubmitHighScore_iPhone(levelNum, highScoreAmount);
    }

    private void SubmitHighScore_iPhone(int levelNum, int highScoreAmount)
    {
    }

}
