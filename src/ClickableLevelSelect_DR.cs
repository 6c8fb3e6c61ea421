/*
 * Level-select button that stores its level number and reads that level's saved status from
 * P31Prefs under the key "level" plus the number. The status decides whether a lock icon or the
 * typed-out label is shown, and which medal sprite and tint appear.
 */
using UnityEngine;

public class ClickableLevelSelect_DR : Clickable {
	public tk2dSprite starSprite;
	public tk2dSprite lockSprite;
	
	private int associatedLevelNum;
	
	public int GetAssociatedLevelNum()
	{
		return associatedLevelNum;
	}
	
	public void SetButtonInfoAndMakeVisible(int num, string theText)
	{
		associatedLevelNum = num;
		
		// Any status above LOCKED counts as unlocked; for example, level 3 reads the key "level3".
		if(P31Prefs.getInt ("level" + associatedLevelNum) > (int)levelStatusEnum.LOCKED)
		{
			lockSprite.renderer.enabled = false;
			textScript.SetFullText(theText);
			textScript.StartCoroutine(textScript.RevealText_TypingStyle());
		}
		else
		{
			lockSprite.renderer.enabled = true;
			// A locked level types three spaces, so the label stays blank beside the lock sprite.
			textScript.SetFullText("   ");
			textScript.StartCoroutine(textScript.RevealText_TypingStyle());
		}
		
		
		switch(P31Prefs.getInt ("level" + associatedLevelNum))
		{
			// A plain FINISHED status shows the same medal as bronze. Any status not listed here,
			// including LOCKED, hides the medal.
			case (int)levelStatusEnum.FINISHED:
			case (int)levelStatusEnum.FINISHED_BRONZE:
				EnableStarSprite_Bronze();
				break;
			
			case (int)levelStatusEnum.FINISHED_SILVER:
				EnableStarSprite_Silver();
				break;
			
			case (int)levelStatusEnum.FINISHED_GOLD:
				EnableStarSprite_Gold();
				break;
			
			case (int)levelStatusEnum.FINISHED_MASTER:
				EnableStarSprite_Master();
				break;
			
			default:
				HideStarSprite();
				break;
		}

	}
	
	public void HideStarSprite()
	{
		starSprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Bronze and silver use the same sprite with different tints; gold and master share silver's
	/// yellow tint but use different sprites.
	/// </summary>
	public void EnableStarSprite_Bronze()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("radioactive_1");
		starSprite.color = new Color(0.85f, 0.85f, 0.95f);
	}
	
	public void EnableStarSprite_Silver()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("radioactive_1");
		starSprite.color = new Color(1f, 1f, 0.2f);
	}
	
	public void EnableStarSprite_Gold()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("star_1");
		starSprite.color = new Color(1f, 1f, 0.2f);
	}
	
	public void EnableStarSprite_Master()
	{
		starSprite.renderer.enabled = true;
		starSprite.spriteId = starSprite.GetSpriteIdByName("wings");
		starSprite.color = new Color(1f, 1f, 0.2f);
	}
	
}
