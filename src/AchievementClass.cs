/*
 * Keeps a completion flag for each of eight achievements, all cleared in Start, and passes award
 * requests on to a platform-specific handler.
 */
using UnityEngine;

public class AchievementClass : BaseObjectScript
{
	// Local vars
	private bool[] achievementCompleted;
	
	// Initialization
	override protected void  Start()
	{
		// Initialize achievement array
		achievementCompleted = new bool[8];
		
		for (int i = 0; i < 8; i++)
		{
			achievementCompleted[i] = false;
		}
	}
	
	// Accessor functions
	public bool IsAchievementCompleted(int awardNum)
	{
		// awardNum must lie between 0 and 7, and the array exists only after Start has run.
		return achievementCompleted[awardNum];
	}
	
	///////////////////////////////////////////////
	
	private int GetAchievementNumFromString(string s)
	{
		return 0;
	}
	
	public void LogCompletedAchievements()
	{
	}
	
	////////////////////////////////////////////////
	
	// Async submit achievements
	public void AwardAchievement(int awardNum)
	{
		AwardAchievement_iPhone(awardNum);
	}
	
	private void AwardAchievement_iPhone(int awardNum)
	{
	}
}
