/*
 * Reveals a tk2dTextMesh's text a few characters at a time with a trailing underscore cursor. It
 * keeps the whole string in fullText and the shown part in visibleText. Start captures the mesh's
 * initial text and then either starts RevealText_TypingStyle or blanks the display. isTyping marks
 * a running reveal so StopTyping can halt the coroutine and the typing sound together. An optional
 * sliced sprite and Clickable are hidden on clear and brought back when typing begins.
 */
using UnityEngine;
using System.Collections;

public class TextScript_DR : BaseObjectScript
{
	[HideInInspector]
	public tk2dTextMesh textMesh;			// should be found on itself
	
	public bool revealTextAtEndOfMenuShowAnim = true;
	public bool revealTextOnStart;
	public float extraRevealDelay;
	public bool hasAssociatedSound;
	/// <summary>
	/// A positive value fixes every typing step at that many seconds. Otherwise each step waits a
	/// random 0 to 0.033 s.
	/// </summary>
	public float override_typingDelay = -1.0f;
	/// <summary>
	/// Characters added per step; zero or below means one.
	/// </summary>
	public int numCharsToTypeEachTime = -1;
	
	private string visibleText = string.Empty;
	private int visibleCharCounter;
	private float typingDelayMin;
	private float typingDelayMax;
	
	public tk2dSlicedSprite button_slicedSprite;		// optional
	public Clickable clickable;							// optional
	
	private string fullText;							// from this we make "visibleText";
	[HideInInspector]
	public bool isTyping;
	
	
	// Getters and setters
	public string GetVisibleText()
	{
		return visibleText;
	}
	
	public string GetFullText()
	{
		return fullText;
	}
	
	/// <summary>
	/// Blanks the display first, so the new text appears only once a reveal or an instant set runs.
	/// </summary>
	public void SetFullText(string theText)
	{
		ClearVisibleText();
		
		fullText = theText;
	}
	
	
	
	protected override void Start()
	{
		base.Start();

		textMesh = gameObject.GetComponent<tk2dTextMesh>();
		
		if (textMesh == null)
		{
			Debug.LogError("TextScript_DR is missing its textMesh", gameObject);
		}
		
		// When the object loads, the full text should be filled out
		fullText = textMesh.text;
		
		if (override_typingDelay > 0.0f)
		{
			typingDelayMin = typingDelayMax = override_typingDelay;
		}
		else
		{
		    //This is the super fast version
			typingDelayMin = 0.0f;
			typingDelayMax = 0.033f;
		}
		
		if (revealTextOnStart)
		{
			StartCoroutine("RevealText_TypingStyle");
		}
		else
		{
			ClearVisibleText();
		}
	}
	
	/// <summary>
	/// Stops the typing sound if the object is destroyed mid-reveal.
	/// </summary>
	void OnDestroy()
	{
		StopTyping();
	}
	
	/// <summary>
	/// Resets the counter and hides the optional button and clickable. With needToRestartTyping
	/// set, a reveal that was running starts again from the beginning.
	/// </summary>
	public void ClearVisibleText(bool needToRestartTyping = false)
	{
		if (textMesh != null)
		{
			var wasTyping = isTyping;
			
			StopTyping();
			
			visibleCharCounter = 0;
			visibleText = string.Empty;
			textMesh.text = visibleText;
			textMesh.Commit();
			
			if (button_slicedSprite != null)
			{
				var tempColor = button_slicedSprite.color;
				tempColor.a = 0.0f;
				button_slicedSprite.color = tempColor;
			}
			
			if (clickable)
			{
				clickable.SetActiveAndVisible(false);
			}
			
			if (wasTyping && needToRestartTyping)
			{
				StartCoroutine("RevealText_TypingStyle");
			}
		}
	}
	
	public void StopTyping()
	{
		if (isTyping)
		{
			theMainScript.StopTypingSound();
			StopCoroutine("RevealText_TypingStyle");
			isTyping = false;
		}
	}
	
	public IEnumerator RevealText_TypingStyle()
	{
		ClearVisibleText(true);
		
		isTyping = true;
		
		yield return new WaitForSeconds(extraRevealDelay);
		
		if (fullText != string.Empty)
		{
			PlayAssociatedSounds();
			theMainScript.StartTypingSound();
			
			if (button_slicedSprite != null)
			{
				var ht = iTween.Hash("from", button_slicedSprite.color.a,
								"to", theHudScript.color_buttonUp.a,
								"time", 0.75f,
								"easeType", "easeOutSine",
								"onupdate", "ColorUpdate_Button");
				iTween.ValueTo(gameObject, ht);
			}
			
			if (clickable != null)
			{
				clickable.SetActiveAndVisible(true);
			}
			
			// Example with Hello at one character per step: the display shows _, H_, He_, Hel_ and
			// Hell_, then the full word replaces it. At two per step it shows _, He_ and Hell_
			// first.
			while (visibleCharCounter < fullText.Length)
			{
				yield return new WaitForSeconds(Random.Range(typingDelayMin, typingDelayMax));
				
				// Full reveal
				visibleText = fullText.Substring(0, visibleCharCounter);
				
				// When the prefix ends in ^, the next character is pulled in too, so the marker
				// and the character after it appear in the same step.
				if (visibleText.EndsWith("^"))
				{
					// Don't display an invisible color tag
					visibleText = fullText.Substring(0, visibleCharCounter + 1);
					visibleCharCounter += 1;
				}
				
				visibleText += "_";
				textMesh.text = visibleText;
				textMesh.Commit();
				
				if (numCharsToTypeEachTime > 0)
				{
					visibleCharCounter += numCharsToTypeEachTime;
				}
				else
				{
					visibleCharCounter += 1;
				}
			}
			
			// This last assignment drops the cursor and adds any characters a step size above one
			// went past.
			visibleText = fullText;
			textMesh.text = visibleText;
			textMesh.Commit();
			
			theMainScript.StopTypingSound();
		}

		// Also reached when fullText is empty, which ends the reveal after the delay with no sound
		// or cursor.
		isTyping = false;
	}
	
	public void InstantlySetAndShowText(string theText)
	{
		StopTyping();
		
		fullText = theText;
		visibleText = fullText;
		
		// textMesh is assigned in Start, so a call made before Start fetches it here.
		if (textMesh == null)
		{
			textMesh = gameObject.GetComponent<tk2dTextMesh>();
		}
		
		if (textMesh != null)
		{
			textMesh.text = visibleText;
			textMesh.Commit();
		}
		else
		{
			Debug.LogWarning("textMesh is null: " + gameObject.name);
		}
	}
	
	/// <summary>
	/// A clip is chosen only for two specific GameObject names; any other name plays nothing even
	/// when hasAssociatedSound is set.
	/// </summary>
	private void PlayAssociatedSounds()
	{
		if (hasAssociatedSound)
		{
			if (name == "text_shallWePlay")
			{
				theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_PLAY_GAME);
			}
			else if (name == "text_greetings")
			{
				theMainScript.PlayThisSound_NormalPitch((int)soundEnum_B.QUOTE_JOSHUA_GREETINGS);
			}
		}
	}
	
	
	/// <summary>
	/// Only the alpha is tweened; the sprite's RGB stays unchanged.
	/// </summary>
	private void ColorUpdate_Button(float newAlpha)
	{
		var tempColor = button_slicedSprite.color;
		tempColor.a = newAlpha;
		button_slicedSprite.color = tempColor;
	}
}
