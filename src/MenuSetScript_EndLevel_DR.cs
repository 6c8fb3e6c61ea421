/*
 * End-of-level results panel that reveals its lines one after another in a single coroutine. It
 * shows the headline, level name, counts and RAM earned with any bonuses, then a star rating, an
 * unlocked item or the endless score, and finally the button labels. Each step is yielded, so it
 * waits for the one before it, and a key press handled in the base Update removes most pauses.
 * Start hides the star and unlock sprites, the reveal turns them on, and Update then pulses the
 * unlocked item's scale and color.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_EndLevel_DR : MenuSetScript_DR
{
	public Clickable button_exit;
	public Clickable button_nextLevel;
	public Clickable button_replayLevel;
	
	public TextScript_DR textScript_complete;
	public TextScript_DR textScript_ramGained;
	public TextScript_DR textScript_levelName;
	public TextScript_DR textScript_longestChain;
	public TextScript_DR textScript_numMissiles;
	public TextScript_DR textScript_numTurns;
	public TextScript_DR textScript_starDescription;
	public TextScript_DR textScript_unlockedItem;
	public TextScript_DR textScript_unlockedDescription;

	public tk2dSprite sprite_star;
	public tk2dSlicedSprite slicedSprite_star;

	public tk2dSprite sprite_unlockedItem;
	public tk2dSlicedSprite slicedSprite_unlockedItem;

	/// <summary>
	/// Set by RevealUnlockedItem just before the item sprite is enabled; Update blends from this
	/// color.
	/// </summary>
	Color originalUnlockItemColor;
	Vector3 originalUnlockItemScale;

	protected override void Start()
	{
		base.Start();

		// The star and unlock sprites stay hidden until RevealStar and RevealUnlockedItem switch
		// them on.
		sprite_star.renderer.enabled = false;
		slicedSprite_star.renderer.enabled = false;

		sprite_unlockedItem.renderer.enabled = false;
		slicedSprite_unlockedItem.renderer.enabled = false;

		// Saved so that Update can scale relative to the inspector size instead of compounding
		// each frame.
		originalUnlockItemScale = sprite_unlockedItem.scale;
	}
	
	protected override void Update()
	{
		base.Update();

		// make sure the unlocked item sprite is oscillating
		if( sprite_unlockedItem.renderer.enabled == true )
		{
			// halfSecondCurveTimer is owned by the HUD script, so every sprite using this curve
			// pulses in step.
			float tempDelta = theHudScript.curve_zeroOneZero.Evaluate( theHudScript.halfSecondCurveTimer );
			
			// Scale swings between 90% and 110% of the original; at a curve value of 0.5 it is
			// exactly the original size.
			sprite_unlockedItem.scale = (0.9f + 0.2f*tempDelta)*originalUnlockItemScale;
			
			Color tempItemColor = originalUnlockItemColor;
			
			Color maxColorDelta = Color.white;
			
			// Each channel moves toward 0.9; for example, red 0.3 has a delta of 0.6, so it
			// reaches 0.9 at a curve value of 1 and stays 0.3 at 0.
			maxColorDelta.r = 0.9f - tempItemColor.r;
			maxColorDelta.g = 0.9f - tempItemColor.g;
			maxColorDelta.b = 0.9f - tempItemColor.b;
			
			tempItemColor += maxColorDelta*tempDelta;
			
			sprite_unlockedItem.color = tempItemColor;
		}
	}
	

	// ===================================================
	// ===================================================
	protected override IEnumerator RevealAllText()
	{
		string mainText = string.Empty;
		string valueText = string.Empty;

		// show the Simulation Complete, Success, or Failure Text
		if( theHudScript.IsEndlessLevel() )
		{
			mainText = "^1SIMULATION FINISHED";
		}
		else if( theHudScript.levelWon == true )
		{
			mainText = "^1SIMULATION SUCCESSFUL";
		}
		else
		{
			mainText = "^2SIMULATION FAILED";
		}
		valueText = string.Empty;
		
		// The headline has no value part, so it types without a blip or a label-to-value pause.
		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_complete, mainText, valueText ) );
		
		// show the level name
		mainText = "^4Level:";
		
		if( theHudScript.IsEndlessLevel() )
		{
			valueText = " ^0" + theHudScript.GetEndlessLevelName();
		}
		else
		{
			valueText = " ^0" + theHudScript.GetHyphenatedLevelName() + " (" + theMainScript.GetDifficultyStringName() + ")";
		}

		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_levelName, mainText, valueText ) );

		// show how many nukes they used this level
		if( theBoardScript.IsTileModeCard() == false )
		{
			mainText = "^4Nukes Launched:";
			valueText = " ^0" + theBoardScript.numMissilesLaunchedThisRound;
			
			yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_numMissiles, mainText, valueText ) );
		}
		
		// show how many turns (aka nuke taps) they used to complete this level
		mainText = "^4Turns Taken:";
		valueText = " ^0" + theBoardScript.numTurnsTaken;
		
		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_numTurns, mainText, valueText ) );

		// show how long their longest chain was this round
		mainText = "^4Longest Chain:";
		valueText = " ^0" + theBoardScript.longestChainCompletedThisRound + " Tiles";
		
		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_longestChain, mainText, valueText ) );


		// show how much ram was earned
		int ramGained = theHudScript.GetRamAmountGainedForCurrentLevel();
		mainText = "^4RAM Acquired: ^0";
		valueText = string.Empty + theHudScript.GetRamAmountGainedForCurrentLevel() + "kB";
		
		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_ramGained, mainText, valueText ) );

		// Only shows an on-screen notice; nothing in this method changes the RAM amount.
		if( P31Prefs.getInt( "ram_doubler" ) == 1 )
		{
			theHudScript.AddFloatingText( "RAM\nDOUBLER\nACTIVE", Vector3.zero, 0, 0.4f );
			theHudScript.SetLastFloatingTextGradients( Color.green, Color.green );
			theHudScript.SetLastFloatingTextLifetime( 3.0f );
			theHudScript.SetLastFloatingTextSpeed( new Vector2( 0, 0.5f ) );
		}


		float rewardsSoundPitch = 1.0f;

		// if they won the level, show the other ways they can get bonus RAM from beating the level
		if( theHudScript.levelWon == true || theHudScript.IsEndlessLevel() == true )
		{
			rewardsSoundPitch = 1.0f;

			// add the "clear the current text" code
			valueText = string.Empty;

			// show bonus RAM from first time beating this level
			if( theHudScript.firstTimeBeatingLevel == true )
			{
				if( waitForTextReveal )
				{
					yield return new WaitForSeconds( 0.45f );
					// Each bonus plays its blip slightly higher; with three bonuses the pitches
					// are 1.075, 1.15 and 1.225. After a key press, both the pause and the sound
					// are skipped.
					rewardsSoundPitch += 0.075f;
					theMainScript.PlayThisSound( (int)soundEnum.COMP_BLIP_B, rewardsSoundPitch );
				}
				
				// The first-win bonus equals the base level amount, so a base of 40 becomes 80.
				ramGained += theHudScript.GetRamAmountGainedForCurrentLevel();
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n   (+" + theHudScript.GetRamAmountGainedForCurrentLevel() + "kB 1st Time Win Bonus)";
				textScript_ramGained.InstantlySetAndShowText( mainText + valueText );
			}

			// show bonus RAM the player earned by winning the level quicker than intended
			if( theHudScript.GetChainLengthBonusRamAmount() > 0 )
			{
				if( waitForTextReveal )
				{
					yield return new WaitForSeconds( 0.45f );
					rewardsSoundPitch += 0.075f;
					theMainScript.PlayThisSound( (int)soundEnum.COMP_BLIP_B, rewardsSoundPitch );
				}
				
				ramGained += theHudScript.GetChainLengthBonusRamAmount();
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n   (+" + theHudScript.GetChainLengthBonusRamAmount() + "kB Long Chain Bonus)";
				textScript_ramGained.InstantlySetAndShowText( mainText + valueText );
			}


			// show bonus RAM the player earned by keeping full health from the level start to the level's end
			if( thePlayerScript.GetHealth() >= thePlayerScript.GetHealthMax() )
			{
				if( waitForTextReveal )
				{
					yield return new WaitForSeconds( 0.45f );
					rewardsSoundPitch += 0.075f;
					theMainScript.PlayThisSound( (int)soundEnum.COMP_BLIP_B, rewardsSoundPitch );
				}
				
				// Integer division truncates; for example, a base of 45 gives a full-health bonus
				// of 4.
				ramGained += theHudScript.GetRamAmountGainedForCurrentLevel()/10;
				mainText = "^4RAM Acquired: ^0" + ramGained + "kB";
				valueText += "\n   (+" + theHudScript.GetRamAmountGainedForCurrentLevel()/10 + "kB Full Health Bonus)";
				textScript_ramGained.InstantlySetAndShowText( mainText + valueText );
			}

		}

		// show bonus RAM if the player started with an equipped mod that does that
		if( thePlayerScript.IsModActive( (int)modTypeEnum.BONUS_CREDITS ) == true && ramGained > 0 )
		{
			// This pause and sound run even after a key press, because no waitForTextReveal check
			// surrounds them.
			yield return new WaitForSeconds( 0.45f );
			rewardsSoundPitch += 0.075f;
			theMainScript.PlayThisSound( (int)soundEnum.COMP_BLIP_B, rewardsSoundPitch );

			// Multiplies before dividing so that integer truncation happens once; for example, 84
			// RAM with a mod power of 25 gives 84*25/100 = 21.
			int bonusRamFromMod = ramGained*miscFuncs.GetModPower( (int)modTypeEnum.BONUS_CREDITS )/100;

			string theText = "Mod\nBonus\n+" + bonusRamFromMod + "kB";

			Vector3 newPos = textScript_ramGained.transform.position;
			newPos.x += 1.0f;

			// The mod bonus is shown only as floating text beside the RAM line; ramGained and the
			// RAM text are not updated.
			theHudScript.AddFloatingText( theText, newPos, -8, 0.5f );
			theHudScript.SetLastFloatingTextLifetime( 2.5f );
			theHudScript.SetLastFloatingTextSpeed( new Vector2( 0.0f, 0.075f ) );
			theHudScript.SetLastFloatingTextGradients( Color.yellow, Color.white );
		}


		// show the Star thingy
		if( theHudScript.IsEndlessLevel() == false )
		{
			yield return StartCoroutine( RevealStar() );
		}

		// show new tactic or mod if there is one
		if( theHudScript.levelWon == true )
		{
			yield return StartCoroutine( RevealUnlockedItem() );
		}

		// show set and max score for Endless Mode Challenge
		if( theHudScript.IsEndlessLevel() == true )
		{
			yield return StartCoroutine( RevealEndlessChallengeScore() );
		}


		// show Chartboost banner if appropiate
		theHudScript.ShowChartboost();


		// show the text for the buttons
		StartCoroutine( button_exit.textScript.RevealText_TypingStyle() );

		// show the Replay Text
		if( !theHudScript.IsEndlessLevel() )
		{
			StartCoroutine( button_replayLevel.textScript.RevealText_TypingStyle() );
		}

		// show the Next Text (for levels below 45)
		if( theHudScript.levelWon == true && theHudScript.GetCurrentLevelNum() < (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT )
		{
			StartCoroutine( button_nextLevel.textScript.RevealText_TypingStyle() );
		}
	}
	

	
	// ===================================================
	// ===================================================
	IEnumerator RevealUnlockedItem()
	{
		// see if they actually unlocked something they don't already own
		int itemNum = miscFuncs.GetNewItemUnlock();
		
		// Stays false when nothing is found or the item is already owned, so no text, sound or
		// sprite is shown in those cases.
		bool showSprite = false;

		// A negative result means nothing new was unlocked.
		if( itemNum >= 0 )
		{
			// config for the item they unlocked
			string theText = string.Empty;
			string descriptionText = string.Empty;
			
			// 999 is a separate code, checked before the mod and skill ranges; it shows text only
			// and never enables the item sprite.
			if( itemNum == 999 )
			{
				// this is the Challenge Mode unlock
				if( theHudScript.GetCurrentLevelNum() == (int)levelEnum.FIVE_END )
				{
					theText = "You Completed\nThe Entire\n^2Launch Code^3!";
				}
				else
				{
					theText = "You Found Part\nOf the\n^2Launch Code";
				}
				
				textScript_unlockedItem.SetFullText( theText );
				yield return StartCoroutine( textScript_unlockedItem.RevealText_TypingStyle() );
			}
			else if( itemNum < 50 )
			{
				// this is a new MOD unlock
				if( thePlayerScript.IsModOwned( itemNum ) == false )
				{
					theText = "New Mod\nAvailable!";
					
					descriptionText = string.Empty + miscFuncs.GetModName( itemNum );
					
					sprite_unlockedItem.spriteId = miscFuncs.GetSpriteIDForModType( itemNum );
					sprite_unlockedItem.color = miscFuncs.GetColorForModType( itemNum );
					
					showSprite = true;
				}
			}
			else
			{
				// this is a new SKILL unlock
				itemNum -= 101;
				
				if( thePlayerScript.IsSkillOwned( itemNum ) == false )
				{
					theText = "New Tactic\nAvailable!";
					
					descriptionText = string.Empty + miscFuncs.GetSkillName( itemNum );
					
					sprite_unlockedItem.spriteId = miscFuncs.GetSpriteIDForSkillType( itemNum );
					sprite_unlockedItem.color = miscFuncs.GetColorForSkillType( itemNum );
					
					showSprite = true;
				}
			}
			
			// if there is something to unlock, show it
			if( showSprite )
			{
				// Captured after the mod or skill color was set above, so Update pulses from the
				// item's own color.
				originalUnlockItemColor = sprite_unlockedItem.color;

				textScript_unlockedItem.SetFullText( theText );
				yield return StartCoroutine( textScript_unlockedItem.RevealText_TypingStyle() );
				
				// The pause and sound before the icon only play while the reveal is running at
				// normal speed.
				if( waitForTextReveal )
				{
					yield return new WaitForSeconds( 0.66f );
					theMainScript.PlayThisSound( (int)soundEnum.SHIELD_ACTIVATED, true );
				}
				
				// show the unlock icon
				if( showSprite == true )
				{
					sprite_unlockedItem.renderer.enabled = true;
					slicedSprite_unlockedItem.renderer.enabled = true;
				}
				
				textScript_unlockedDescription.SetFullText( descriptionText );
				yield return StartCoroutine( textScript_unlockedDescription.RevealText_TypingStyle() );				

				if( waitForTextReveal )
				{
					yield return new WaitForSeconds( 0.66f );
				}
			}
		}

		yield return null;
	}


	// ===================================================
	// ===================================================
	IEnumerator RevealEndlessChallengeScore()
	{
		// set and max score
		string mainText = "^3Opponents\nDefeated:";
		// Reuses the unlocked-item text field to show the score; this coroutine runs for endless
		// levels, where RevealStar is skipped.
		string valueText = "\n^0" + theOpponentScript.GetChallengeLevelScore();
		
		yield return StartCoroutine( RevealIndividualTextWithDelays( textScript_unlockedItem, mainText, valueText ) );

		if( waitForTextReveal )
		{
			yield return new WaitForSeconds( 0.66f );
		}

		// check to see if they got a high score
		if( theHudScript.lastScoreWasAHighScore )
		{
			string theText = "New\nHigh\nScore!";
			textScript_starDescription.InstantlySetAndShowText( theText );

			if( waitForTextReveal )
			{
				theMainScript.PlayThisSound( (int)soundEnum.MONEY_PICKUP, true );
			}
		}
	}
	
	
	// ===================================================
	// ===================================================
	IEnumerator RevealStar()
	{
		// show the star they received
		string theText = string.Empty;
		// A win with an award type not matched below leaves the text empty but still shows the
		// star sprite.
		if( theHudScript.levelWon == true )
		{
			if( theHudScript.lastLevelAwardType == (int)levelStatusEnum.FINISHED_MASTER )
			{
				theText = "Master!";
				sprite_star.color = new Color( 1.0f, 1.0f, 0.2f );
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType( (int)modTypeEnum.BONUS_TILES );
			}
			else if( theHudScript.lastLevelAwardType == (int)levelStatusEnum.FINISHED_GOLD )
			{
				theText = "Gold Star!";
				sprite_star.color = new Color( 1.0f, 1.0f, 0.2f );
				sprite_star.spriteId = miscFuncs.GetSpriteIDForModType( (int)modTypeEnum.BONUS_CREDITS );
			}
			else if( theHudScript.lastLevelAwardType == (int)levelStatusEnum.FINISHED_SILVER )
			{
				theText = "Gold!";
				sprite_star.color = new Color( 1.0f, 1.0f, 0.2f );
				sprite_star.spriteId = miscFuncs.GetSpriteIDForSkillType( (int)skillTypeEnum.MONEY_TO_MISSILE );
			}
			else if( theHudScript.lastLevelAwardType == (int)levelStatusEnum.FINISHED_BRONZE )
			{
				theText = "Silver!";
				sprite_star.color = new Color( 0.7f, 0.7f, 0.7f );
				sprite_star.spriteId = miscFuncs.GetSpriteIDForSkillType( (int)skillTypeEnum.MONEY_TO_MISSILE );
			}
		}
		else
		{
			// A loss shows only this text; the star sprites stay hidden.
			theText = "Please\nTry\nAgain";
		}
		
		if( waitForTextReveal )
		{
			yield return new WaitForSeconds( 0.66f );
		}
		
		textScript_starDescription.InstantlySetAndShowText( theText );
		
		if( theHudScript.levelWon == true )
		{
			sprite_star.renderer.enabled = true;
			slicedSprite_star.renderer.enabled = true;
			
			if( waitForTextReveal )
			{
				theMainScript.PlayThisSound( (int)soundEnum.MONEY_PICKUP, true );
				yield return new WaitForSeconds( 0.66f );
			}
		}

		yield return null;
	}	
}
