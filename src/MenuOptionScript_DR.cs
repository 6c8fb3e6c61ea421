/*
 * A tappable menu button that tweens its sprite color when highlighted and moves itself between a
 * stored home position and a highlight position. Start records the current local position as home
 * and paints the locked background color. SetHighlighted stores the flag that
 * MoveToHighlightedPosition checks, so it must run first for that move to happen. Color tweens
 * hand their values back through ColorUpdate, which iTween calls by name.
 */
using UnityEngine;
using System.Collections;

public class MenuOptionScript_DR : Clickable
{
	/// <summary>
	/// Captured in Start and read by MoveToHomePosition; it stays zero until Start has run.
	/// </summary>
	private Vector3 originalLocalPos;
	public tk2dTextMesh text_itemLevel;

	/// <summary>
	/// Stays -1 until a caller assigns it; MenuSetScript_DR reads it through
	/// GetHighlightedOptionType.
	/// </summary>
	int _type = -1;
	public int type
	{
		get { return _type; }
		set { _type = value; }
	}

	int _slot = -1;
	public int slot
	{
		get { return _slot; }
		set { _slot = value; }
	}

	private bool _isHighlighted;
	public bool isHighlighted
	{
		get { return _isHighlighted; }
		set { _isHighlighted = value; }
	}


	protected override void Start()
	{
		base.Start();

		originalLocalPos = transform.localPosition;

		sprite.color = theHudScript.color_itemLocked_bg;
	}

	
	// ================================================
	// ================================================
	public override void SetHighlighted( bool highlight )
	{
		// Unhighlighted options fade to 85% grey, and highlighted ones go to white.
		Color tempColor = new Color( 0.85f, 0.85f, 0.85f );
		
		// Stops every running tween on this object, including move tweens, so a new color tween
		// does not compete with an older one.
		iTween.Stop( gameObject );

		isHighlighted = highlight;
		if( isHighlighted )
		{
			tempColor = Color.white;
		}
				
		// Tweens from whatever color the sprite has right now, so an interrupted fade carries on
		// from its midpoint instead of jumping.
		Hashtable colorHash = iTween.Hash( "from", sprite.color,
											"to", tempColor,
											"time", 0.1f,
											"easeType", "linear",
											"onupdate", "ColorUpdate" );
		
		iTween.ValueTo( this.gameObject, colorHash );
	}


	// ================================================
	// ================================================
	public void MoveToHomePosition()
	{
		// With no parent, the target is the current position, so the tween produces no movement.
		Vector3 originalWorldPos = transform.position;
		if( transform.parent != null )
		{
			// Rebuilds the home position in world space by adding the saved local offset to the
			// parent's world position.
			originalWorldPos = transform.parent.transform.position + originalLocalPos;
		}
		
		iTween.MoveTo( this.gameObject, iTween.Hash( "x", originalWorldPos.x,
													"y", originalWorldPos.y,
													"z", originalWorldPos.z,
													"time", 0.3f, 
													"easeType", "easeInOutSine" ) );
	}
	

	// ================================================
	// ================================================
	public void MoveToHighlightedPosition( Vector3 pos )
	{
		// Does nothing unless SetHighlighted(true) was the last highlight call.
		if( isHighlighted )
		{
			iTween.MoveTo( this.gameObject, iTween.Hash( "x", pos.x,
														"y", pos.y,
														"z", pos.z,
														"time", 0.3f, 
														"easeType", "easeInOutSine" ) );		
		}
	}
	
	
	// ================================================
	// ================================================
	public void MoveSpriteFromSuppliedPositionToHome( Vector3 startPos )
	{
		// Only the child sprite moves: it snaps to startPos, then slides back to this object's own
		// position over 0.3 seconds.
		Vector3 originalWorldPos = transform.position;
		sprite.transform.position = startPos;

		iTween.MoveTo( this.sprite.gameObject, iTween.Hash( "x", originalWorldPos.x,
															"y", originalWorldPos.y,
															"z", originalWorldPos.z,
															"time", 0.3f, 
															"easeType", "easeInOutSine" ) );
	}


	// ================================================
	// ================================================
	void ScaleUpdate( Vector3 newValue )
	{
		sprite.scale = newValue;
	}


	// ================================================
	// ================================================
	void ColorUpdate( Color newValue )
	{
		sprite.color = newValue;
	}
}
