/*
 * Challenge picker menu that fills in the description and high-score text for the chosen endless
 * challenge. It shows the Continue button and its warning only while an endless challenge is saved
 * as in progress. When the show animation ends, it selects the standard endless challenge by
 * default. The stored values are read from P31Prefs again on every selection.
 */
using UnityEngine;

public class MenuSetScript_ChallengeSelect_DR : MenuSetScript_DR
{
	public GameObject globeChallengeSelectObj;

	public TextScript_DR textScript_description;
	public TextScript_DR textScript_highScore;
	public TextScript_DR textScript_continueWarning;

	public Clickable button_continue;

	protected override void Start()
	{
		base.Start();

		// Tints the globe's material dark red by setting its "_Color" property.
		globeChallengeSelectObj.renderer.material.SetColor( "_Color", new Color( 0.4f, 0.0f, 0.0f, 1.0f ) );
	}

	public override void ShowAnimFinished()
	{
		// The base call starts the general text reveal first, and the default selection below then
		// types its own description.
		base.ShowAnimFinished();

		ChallengeSelected( (int)levelEnum.ENDLESS_POINTS );
	}

	/// <summary>
	/// A levelNum that matches neither case leaves the description and high-score text unchanged,
	/// but the Continue button and warning are still updated.
	/// </summary>
	public void ChallengeSelected( int levelNum )
	{
		switch( levelNum )
		{
		case (int)levelEnum.ENDLESS_POINTS:
			textScript_description.SetFullText( "^0Destroy as many opponents\nas possible with your\ncurrent tactics and mods" );
			textScript_description.StartCoroutine( "RevealText_TypingStyle" );

			// The pref key is built by appending the number to "high_score", and getInt returns
			// the stored integer for that key.
			textScript_highScore.SetFullText( "^3HIGH SCORE:\n^0" + P31Prefs.getInt( "high_score" + 44 ) );
			textScript_highScore.StartCoroutine( "RevealText_TypingStyle" );
			break;

		case (int)levelEnum.ENDLESS_POINTS_NO_EQUIPMENT:
			textScript_description.SetFullText( "^3SCORCHED EARTH:\n^0Start with no tactics\nor mods. Gain tactics\nand mods during battle" );
			textScript_description.StartCoroutine( "RevealText_TypingStyle" );

			textScript_highScore.SetFullText( "^3HIGH SCORE:\n^0" + P31Prefs.getInt( "high_score" + 45 ) );
			textScript_highScore.StartCoroutine( "RevealText_TypingStyle" );
			break;
		}

		// show the Continue button and warning if there is a Challenge currently in progress
		if( button_continue != null && button_continue.textScript != null )
		{
			// Only a saved ENDLESS_POINTS run counts; any other saved value hides the button.
			if( P31Prefs.getInt( "challenge_in_progress" ) == (int)levelEnum.ENDLESS_POINTS )
			{
				button_continue.textScript.StartCoroutine( "RevealText_TypingStyle" );
			}
			else
			{
				button_continue.SetActiveAndVisible( false );
			}
		}

		// Both branches need textScript_continueWarning; without it neither runs.
		if( P31Prefs.getInt( "challenge_in_progress" ) == (int)levelEnum.ENDLESS_POINTS && textScript_continueWarning != null )
			textScript_continueWarning.StartCoroutine( "RevealText_TypingStyle" );
		else if( textScript_continueWarning != null )
			textScript_continueWarning.ClearVisibleText( false );
	}

}
