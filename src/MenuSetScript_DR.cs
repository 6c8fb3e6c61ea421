/*
 * Base class for animated menu panels. The show-animation callbacks first clear and then type out
 * child text flagged revealTextAtEndOfMenuShowAnim, and HideAnimFinished destroys the panel.
 * Update pulses the listed button texts once all of them have finished typing. Any key press turns
 * off the shared waitForTextReveal flag, which the reveal coroutines read to skip typing and
 * shorten pauses.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_DR : BaseObjectScript
{
	/// <summary>
	/// Texts whose color pulses in Update; null entries are skipped.
	/// </summary>
	public TextScript_DR[] pulsingTextScripts;

	protected MenuOptionScript_DR highlightedOption;

	public Clickable acceptButton;

	/// <summary>
	/// Set to false by HideAndDisable so that a panel which is animating out stops taking clicks.
	/// </summary>
	[HideInInspector]
	public bool allowButtonClicks = true;
	
	/// <summary>
	/// Runs from 0 to 1 and wraps, driving the pulse curve.
	/// </summary>
	private float pulseTimer;

	/// <summary>
	/// Reset only by a key press in Update; once false, it stays false for the life of this panel.
	/// </summary>
	protected bool waitForTextReveal = true;
	/// <summary>
	/// Pause between a label and its value in RevealIndividualTextWithDelays; a key press sets it
	/// to 0.
	/// </summary>
	float textRevealDelay = 0.35f;

	// ===================================================
	// ===================================================
	protected virtual void Update()
	{
		// check to see if the screen was tapped, which means we would want icons and text to show up instantly
		if( Input.anyKey && waitForTextReveal )
		{
			// Input.anyKey also covers mouse buttons and touch-driven clicks, so a tap shortens
			// the remaining reveals.
			waitForTextReveal = false;
			textRevealDelay = 0.0f;
		}

		if( pulsingTextScripts != null )
		{
			// make sure that the text is fully visible
			bool allAreDone = true;
			foreach( TextScript_DR textScriptObj in pulsingTextScripts )
			{
				if( textScriptObj != null )
				{
					// Pulsing waits until every text has finished typing and the panel's own show
					// or hide animation has stopped.
					if( textScriptObj.isTyping || animation.isPlaying )
					{
						allAreDone = false;
					}
				}
			}

			if( allAreDone )
			{
				// make the text pulse
				float tempDelta = theHudScript.curve_oneZeroPause.Evaluate( pulseTimer );
				Color pulseColor = theHudScript.buttonTextColorTop;
				pulseColor += tempDelta * new Color( 0.25f, 0.25f, 0.25f );

				pulseTimer += theHudScript.GetTimeDelta();
				// Wraps instead of resetting so that overshoot is kept; for example, a timer of
				// 1.03 becomes 0.03.
				if( pulseTimer > 1.0f )
				{
					pulseTimer--;
				}

				// loop through all of the pulsingTextScripts and set their color
				foreach( TextScript_DR textScriptObj in pulsingTextScripts )
				{
					Color tempColor;
					if( textScriptObj == null )
						continue;

					if( textScriptObj.button_slicedSprite != null )
					{
						// Music and Sound toggle buttons keep the inactive color while their
						// setting is off, instead of pulsing.
						if( textScriptObj.button_slicedSprite.name == "button_Music" && theMainScript.GetMusicEnabled() == false )
						{
							tempColor = theHudScript.buttonTextcolorInactive;
						}
						else if( textScriptObj.button_slicedSprite.name == "button_Sound" && theMainScript.GetSoundEnabled() == false )
						{
							tempColor = theHudScript.buttonTextcolorInactive;
						}
						else
						{
							tempColor = pulseColor;
						}
					}
					else
					{
						tempColor = pulseColor;
					}

					if( textScriptObj.textMesh != null )
					{
						textScriptObj.textMesh.color = tempColor;
						// tk2d text meshes only rebuild after Commit, so the color change would
						// not show without it.
						textScriptObj.textMesh.Commit();
					}
				}
			}
		}
	}


	// ===================================================
	// ===================================================
	public void ShakeButtons()
	{
		// Unity's GetComponentsInChildren without arguments only finds options on active objects.
		MenuOptionScript_DR[] allButtons = gameObject.GetComponentsInChildren<MenuOptionScript_DR>();
		foreach( MenuOptionScript_DR optionObj in allButtons )
		{
			optionObj.PunchButton();
		}
	}
	
	
	// ===================================================
	// This is called from the Unity objects when the MenuSet is spawned and just starts playing the ShowAnimation
	// ===================================================
	public virtual void ShowAnimStarted()
	{
		HideAllText();
	}


	// ===================================================
	// This is called from the Unity objects when the MenuSet show animation completes
	// ===================================================
	public virtual void ShowAnimFinished()
	{
		StartCoroutine(RevealAllText());
	}
	

	// ===================================================
	// We do the Destroy here rather than in HideAndDisable to account for HideAndDestroy and transitioning to a new menu
	// ===================================================
	public virtual void HideAnimFinished()
	{
		// Destroying here, rather than when the hide starts, lets the hide animation play to its
		// end first.
		Destroy( gameObject );
	}

	public void HideAndDisable( string animName )
	{
		// Without an animation component, only a warning is logged and clicks stay enabled.
		if( animation != null )
		{
			animation.Play( animName );
			allowButtonClicks = false;
		}
		else
		{
			Debug.LogWarning( "MenuSet.HideAndDisable() failed to play the animation" );
		}
	}


	// ===================================================
	// ===================================================
	protected virtual IEnumerator RevealAllText()
	{
		// delay just a bit if need dbe
		yield return new WaitForSeconds( 0.1f );

		TextScript_DR[] textScripts = gameObject.GetComponentsInChildren<TextScript_DR>();

		foreach( TextScript_DR ts in textScripts )
		{
			if( ts.revealTextAtEndOfMenuShowAnim == true )
			{
				// Only texts flagged for reveal are typed; the rest keep whatever they show.
				ts.StartCoroutine( "RevealText_TypingStyle" );
			}
		}

		yield return null;
	}


	// ===================================================
	// ===================================================
	protected virtual IEnumerator RevealAllTextInParentObj( GameObject parentObj )
	{
		// delay just a bit if need dbe
		yield return new WaitForSeconds( 0.1f );
		
		// Unlike RevealAllText, this clears each flagged text first so that it retypes from empty
		// inside the given sub-object.
		TextScript_DR[] textScripts = parentObj.GetComponentsInChildren<TextScript_DR>();
		
		foreach( TextScript_DR ts in textScripts )
		{
			if( ts.revealTextAtEndOfMenuShowAnim == true )
			{
				ts.ClearVisibleText( false );
				ts.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
		
		yield return null;
	}
	
	
	// ===================================================
	// ===================================================
	protected IEnumerator RevealIndividualTextWithDelays( TextScript_DR textScriptObj, string mainText, string valueText )
	{
		// Builds the line as label plus optional value; for example, "Turns Taken:" and " 12"
		// become "Turns Taken: 12" once the value step runs.
		string tempText = mainText;
		
		textScriptObj.SetFullText( mainText );
		
		// Yielding on the typing coroutine blocks until the label is fully typed; after a key
		// press it waits one frame instead.
		if( waitForTextReveal )
		{
			yield return textScriptObj.StartCoroutine( "RevealText_TypingStyle" );
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}
		
		// if there is a value attached, wait a sec, then display that
		if( valueText != string.Empty )
		{
			yield return new WaitForSeconds( textRevealDelay );
			tempText += valueText;
			theMainScript.PlayThisSound( (int)soundEnum.COMP_BLIP_B, true );
			// The value appears all at once, together with the label that was already typed.
			textScriptObj.InstantlySetAndShowText( tempText );
		}
		
		if( waitForTextReveal )
		{
			yield return new WaitForSeconds( textRevealDelay );
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}
	}


	// ===================================================
	// ===================================================
	public void HideAllText()
	{
		TextScript_DR[] textScripts = gameObject.GetComponentsInChildren<TextScript_DR>();
		
		foreach( TextScript_DR ts in textScripts )
		{
			// Clears only the texts that RevealAllText will later retype, so labels without the
			// flag stay visible during the show animation.
			if( ts.revealTextAtEndOfMenuShowAnim == true )
			{
				ts.ClearVisibleText( false );
			}
		}
	}


	// ===================================================
	// ===================================================
	public int GetHighlightedOptionType()
	{
		// Requires highlightedOption to be non-null, otherwise this throws a
		// NullReferenceException; the same applies to GetHighlightedOptionSlot.
		return highlightedOption.type;
	}

	
	// ===================================================
	// ===================================================
	public int GetHighlightedOptionSlot()
	{
		return highlightedOption.slot;
	}

	/// <summary>
	/// Default for menus without an accepted option; it returns 0, and the position hook below
	/// returns the origin.
	/// </summary>
	public virtual int GetAcceptedMenuOptionType()
	{
		return 0;
	}

	public virtual Vector3 GetAcceptedMenuOptionPosition()
	{
		return new Vector3( 0.0f, 0.0f, 0.0f );
	}

	public virtual void HighlightOption( Clickable option )
	{

	}

}
