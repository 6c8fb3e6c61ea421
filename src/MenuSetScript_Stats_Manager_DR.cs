/*
 * Runs a menu that shows one shared 12-slot grid of either mods or tactics (skills), chosen by
 * whether the HUD has a mod highlighted, and lets the player buy, upgrade and equip them with RAM.
 * Start spawns the grid over several frames; SetupItemSelectorObjects waits for it, then colours
 * and labels every slot and the row of equipped-slot buttons from the player's levels and active
 * slots. HighlightOption selects an item and refreshes all text and buttons. UpgradeButtonPressed,
 * PurchaseConfirmed and PurchaseCancelled form a two-step purchase, while ComputeEquipItem toggles
 * equipping. Update pulses the highlighted item and its matching equipped slot, sharing
 * highlightedOption, highlightedEquipmentSlot and originalItemScale with those methods.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_Stats_Manager_DR : MenuSetScript_DR
{
	/// <summary>
	/// Prefab cloned once per grid slot; it must carry a MenuOptionScript_DR or the slot is left
	/// null.
	/// </summary>
	public GameObject prefab_itemSelectorButton = null;
	/// <summary>
	/// World position of the top-left grid slot; the other slots are laid out from it in whole-unit
	/// steps.
	/// </summary>
	public GameObject marker_firstItem = null;
	/// <summary>
	/// Parent that every cloned grid slot is attached to.
	/// </summary>
	public GameObject skillAndModContainer = null;
	
	/// <summary>
	/// Grid slots indexed by item type: 13 entries, with index 0 never filled, so
	/// itemSelectorObjs[type] finds the slot for a type.
	/// </summary>
	MenuOptionScript_DR[] itemSelectorObjs = null;
	/// <summary>
	/// Equipped-slot buttons; index i mirrors the player's active mod or skill slot i, as read by
	/// GetActiveMod(i) or GetActiveSkill(i).
	/// </summary>
	public MenuOptionScript_DR[] equippedObjs = null;
	
	public Clickable button_upgrade = null;
	public Clickable button_getCredits = null;
	public Clickable button_confirmUpgrade = null;
	public Clickable button_equip = null;
	public Clickable button_cancel = null;
	public Clickable button_next = null;
	public Clickable button_prev = null;
	public TextScript_DR textScript_windowName = null;
	public TextScript_DR textScript_itemName = null;
	public TextScript_DR textScript_description = null;
	public TextScript_DR textScript_currentLevel = null;
	public TextScript_DR textScript_nextLevel = null;
	public TextScript_DR textScript_ram = null;
	public tk2dSprite spriteSkillsContainer_left = null;
	public tk2dSprite spriteSkillsContainer_right = null;
	
	[HideInInspector]
	public bool goBackToLevelEndScreen = false;

	/// <summary>
	/// Equipped-slot button holding the same type as highlightedOption, or null; Update pulses it
	/// in step with the highlighted grid item.
	/// </summary>
	private MenuOptionScript_DR highlightedEquipmentSlot = null;
	/// <summary>
	/// Base scale that the pulse multiplies; replaced with slot 1's sprite scale once the grid has
	/// loaded.
	/// </summary>
	private Vector3 originalItemScale = new Vector3( 1.0f, 1.0f, 1.0f );

	protected override void Start()
	{
		// In mod mode both container sprites are dimmed to a dark grey (0.2 on each channel).
		base.Start();
		
		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			spriteSkillsContainer_right.color = new Color( 0.2f, 0.2f, 0.2f );
			spriteSkillsContainer_left.color = spriteSkillsContainer_right.color;
		}
		
		// The grid is built in a coroutine, so itemSelectorObjs stays null for at least a frame;
		// SetupItemSelectorObjects waits for it.
		StartCoroutine( CreateItemSelectorButtons() );
		
		BaseObjectScript.theHudScript.SetStatsManagerMenu( this );
		// Every action button starts hidden until an item is selected.
		SetPurchaseButtonEnabled( false );
		SetEquipButtonEnabled( false );
		SetCancelButtonEnabled( false );
		SetPrevAndNextButtonsEnabled( false );
	}
	
	protected override void Update()
	{
		base.Update();
		
		// While the confirm button is enabled it pulses blue: if the curve stays within 0 to 1,
		// mult runs from 0.8 to 1.0 and back.
		if( button_confirmUpgrade && button_confirmUpgrade.enabled && button_confirmUpgrade.spriteSliced != null )
		{
			float mult = 0.8f + 0.2f * BaseObjectScript.theHudScript.curve_zeroOneZero.Evaluate( BaseObjectScript.theHudScript.oneSecondCurveTimer );
			button_confirmUpgrade.spriteSliced.color = ( Color.blue * mult );
		}

		if( highlightedOption != null )
		{
			// One pulse value drives both scale and colour, so the grid item and its equipped slot
			// breathe together.
			float elapsedPercentZeroToOneToZero = BaseObjectScript.theHudScript.curve_zeroOneZero.Evaluate( BaseObjectScript.theHudScript.halfSecondCurveTimer );
			
			// Scale runs from 0.9 to 1.1 times originalItemScale as the curve value goes from 0 to
			// 1.
			highlightedOption.sprite.scale = ( 0.9f + 0.2f * elapsedPercentZeroToOneToZero ) * originalItemScale;
			if( highlightedEquipmentSlot != null )
			{
				highlightedEquipmentSlot.sprite.scale = ( 0.9f + 0.2f * elapsedPercentZeroToOneToZero ) * originalItemScale;
			}
			
			// Items the player does not own pulse from grey; owned ones pulse from their own mod
			// or skill colour.
			Color startColor = Color.grey;
			if( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.IsModOwned( highlightedOption.type ) )
			{
				startColor = BaseObjectScript.miscFuncs.GetColorForModType( highlightedOption.type );
			}
			else if( !BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.IsSkillOwned( highlightedOption.type ) )
			{
				startColor = BaseObjectScript.miscFuncs.GetColorForSkillType( highlightedOption.type );
			}
			
			Color endColor = Color.white;
			// endColor holds the per-channel gap up to 0.9, so adding it fully brings each RGB
			// channel to 0.9; e.g. grey at 0.5 gets +0.4 and reaches 0.9 at the curve's peak.
			endColor.r = 0.9f - startColor.r;
			endColor.g = 0.9f - startColor.g;
			endColor.b = 0.9f - startColor.b;
			
			startColor = startColor + ( endColor * elapsedPercentZeroToOneToZero );
			
			highlightedOption.sprite.color = startColor;
			if( highlightedEquipmentSlot != null )
			{
				highlightedEquipmentSlot.sprite.color = startColor;
			}
		}
	}


	public override void ShowAnimStarted()
	{
		base.ShowAnimStarted();
		
		// Started by name with a 0.03 s gap, so the grid slots appear one by one as the show
		// animation plays.
		StartCoroutine( "SetupItemSelectorObjects", 0.03f );

		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			textScript_windowName.SetFullText( "MODS" );
		}
		else
		{
			textScript_windowName.SetFullText( "TACTICS" );
		}
	}
	
	
	public override void ShowAnimFinished()
	{
		base.ShowAnimFinished();
		
		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			// In mod mode the next button's label becomes "PLAY".
			button_next.textScript.SetFullText( "PLAY" );
		}

		SetDescriptionText( true );
		SetRamText();
		
		// The get-credits button is revealed only when in-app purchases are enabled.
		if( BaseObjectScript.theHudScript.IsIAPEnabled() )
		{
			button_getCredits.textScript.StartCoroutine( "RevealText_TypingStyle" );
		}
	}
	
	
	/// <summary>
	/// Clones the 12 grid slots, placing and hiding each one, and stores them at indices 1 to 12 so
	/// the index equals the item type.
	/// </summary>
	IEnumerator CreateItemSelectorButtons()
	{
		GameObject clone = null;
		MenuOptionScript_DR newItem = null;
		Vector3 newPos = marker_firstItem.transform.position;
		
		// Index 0 is left null.
		itemSelectorObjs = new MenuOptionScript_DR[ 13 ];
		for( int i = 1; i < 13; i++ )
		{
			clone = (GameObject)Instantiate( prefab_itemSelectorButton );
			if( clone != null )
			{
				newItem = clone.GetComponent<MenuOptionScript_DR>();
				if( newItem != null )
				{
					newPos = marker_firstItem.transform.position;
					
					// Two rows of six, one unit apart: i = 7 gives (7-1)%6 = 0 and (7-1)/6 = 1, so
					// the first slot of the second row sits directly below slot 1.
					newPos.x += ( ( i - 1 ) % 6 );
					newPos.y -= ( ( i - 1 ) / 6 );
					
					newItem.transform.position = newPos; 
					newItem.transform.parent = skillAndModContainer.transform;
					newItem.name = "slot" + i;
					
					// Every renderer starts disabled; SetupItemSelectorObjects turns the sprites
					// back on once each slot has been set up.
					if( newItem.sprite != null )
					{
						newItem.sprite.renderer.enabled = false;
					}
					
					if( newItem.spriteSliced != null )
					{
						newItem.spriteSliced.renderer.enabled = false;
					}
					
					if( newItem.specialTextMesh != null )
					{
						newItem.specialTextMesh.renderer.enabled = false;
					}

					itemSelectorObjs[ i ] = newItem;
				}
			}

			// Yields after i = 3, 7 and 11, spreading the instantiation over several frames.
			if( ( i % 4 ) == 3 )
			{
				yield return new WaitForEndOfFrame();
			}
		}
		
		yield return null;
	}


	private void SetRamText()
	{
		// Reads the player's RAM anew each call, so it is called again after a purchase.
		string newText = "^3RAM: ^0" + BaseObjectScript.thePlayerScript.GetRam() + "kB";
		textScript_ram.SetFullText( newText );
		textScript_ram.StartCoroutine( "RevealText_TypingStyle" );
	}
	
	
	/// <summary>
	/// Brings each grid slot and the equipped row up to date with the player's data. With a zero
	/// delay and a loaded grid, nothing inside yields, so the whole refresh finishes before
	/// StartCoroutine returns.
	/// </summary>
	IEnumerator SetupItemSelectorObjects( float delayBetweenButtonReveals )
	{
		// Until the grid's first slot has loaded, this waits for it. Slot 0 is never filled, so
		// slot 1 is the one watched.
		if( itemSelectorObjs == null || !itemSelectorObjs[ 1 ].doneLoading )
		{
			while( itemSelectorObjs == null || !itemSelectorObjs[ 1 ].doneLoading )
			{
				yield return new WaitForEndOfFrame();
			}
			
			yield return new WaitForSeconds( 0.1f );

			// Captured only on this first waiting pass; later calls keep this value for all
			// scaling.
			originalItemScale = itemSelectorObjs[ 1 ].sprite.scale;
		}
		
		if( itemSelectorObjs != null && itemSelectorObjs.Length > 0 )
		{
			bool modHighlighted = BaseObjectScript.theHudScript.IsAModHighlighted();
			bool isLocked = true;
			bool isEquipped = false;
			int level = -1;
			
			// Runs before the grid loop so the equipped row and highlightedEquipmentSlot match the
			// player's active slots.
			SetupEquippedItemsButtons();
			
			for( int i = 1; i < itemSelectorObjs.Length; i++ )
			{
				level = -1;
				if( delayBetweenButtonReveals > 0.0f )
				{
					yield return new WaitForSeconds( delayBetweenButtonReveals );
				}

				// Each slot's type is set to its own index, tying grid position to item type.
				itemSelectorObjs[ i ].type = i;
				if( modHighlighted )
				{
					level = BaseObjectScript.thePlayerScript.GetModLevel( itemSelectorObjs[ i ].type );
					isEquipped = BaseObjectScript.thePlayerScript.IsModActive( itemSelectorObjs[ i ].type );
				}
				else
				{
					level = BaseObjectScript.thePlayerScript.GetSkillLevel( itemSelectorObjs[ i ].type );
					isEquipped = BaseObjectScript.thePlayerScript.IsSkillActive( itemSelectorObjs[ i ].type );
				}

				// Stored levels run one above the shown level: 0 is locked, 1 is unlocked but not
				// yet bought, and 2 or more is owned.
				isLocked = ( level == 0 ? true : false );

				if( itemSelectorObjs[ i ].specialTextMesh != null )
				{
					// The "NEW" badge shows only at level 1.
					bool isEnabled = ( level == 1 ? true : false );
					itemSelectorObjs[ i ].specialTextMesh.enabled =( isEnabled );
					itemSelectorObjs[ i ].specialTextMesh.renderer.enabled = ( isEnabled );
					itemSelectorObjs[ i ].specialTextMesh.text = "NEW";
					itemSelectorObjs[ i ].specialTextMesh.Commit();
				}
				
				if( isLocked )
				{
					itemSelectorObjs[ i ].specialSprite.renderer.enabled = true;
					itemSelectorObjs[ i ].sprite.color = BaseObjectScript.theHudScript.color_itemLocked_bg;
					itemSelectorObjs[ i ].text_itemLevel.renderer.enabled = false;
				}
				else
				{
					itemSelectorObjs[ i ].specialSprite.renderer.enabled = false;
					
					if( modHighlighted )
					{
						itemSelectorObjs[ i ].sprite.color = BaseObjectScript.miscFuncs.GetColorForModType( itemSelectorObjs[ i ].type );
					}
					else
					{
						itemSelectorObjs[ i ].sprite.color = BaseObjectScript.miscFuncs.GetColorForSkillType( itemSelectorObjs[ i ].type );
					}
					
					// The shown level is level - 1, so a stored 3 displays "2"; a level of 1 shows
					// no number.
					if( level > 1 )
					{
						itemSelectorObjs[ i ].text_itemLevel.renderer.enabled = true;
						itemSelectorObjs[ i ].text_itemLevel.text = "" + ( level - 1 );
						itemSelectorObjs[ i ].text_itemLevel.Commit();
					}
					else
					{
						itemSelectorObjs[ i ].text_itemLevel.renderer.enabled = false;
					}
				}
				
				if( modHighlighted )
				{
					itemSelectorObjs[ i ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForModType( itemSelectorObjs[ i ].type );
				}
				else
				{
					itemSelectorObjs[ i ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForSkillType( itemSelectorObjs[ i ].type );
				}
				
				// The slot's frame uses the equipped colour when the item is in an active slot,
				// otherwise the normal button colour.
				itemSelectorObjs[ i ].spriteSliced.color = ( isEquipped ? BaseObjectScript.theHudScript.color_itemEquipped_bg : BaseObjectScript.theHudScript.color_buttonUp );

				itemSelectorObjs[ i ].sprite.scale = originalItemScale;

				if( itemSelectorObjs[ i ].sprite != null ) { itemSelectorObjs[ i ].sprite.renderer.enabled = true; }
				if( itemSelectorObjs[ i ].spriteSliced != null ) { itemSelectorObjs[ i ].spriteSliced.renderer.enabled = true; }
			}
		}
	}


	/// <summary>
	/// Reloads each equipped-slot button's type, sprite and colour from the player's active slots.
	/// It also sets highlightedEquipmentSlot when one matches the highlighted item, but never
	/// clears it.
	/// </summary>
	void SetupEquippedItemsButtons()
	{
		if( equippedObjs != null && equippedObjs.Length > 0 )
		{
			bool modHighlighted = BaseObjectScript.theHudScript.IsAModHighlighted();
			bool isEquipped = false;
			for( int i = 0; i < equippedObjs.Length; i++ )
			{
				if( modHighlighted )
				{
					equippedObjs[ i ].type = BaseObjectScript.thePlayerScript.GetActiveMod( i );
					equippedObjs[ i ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForModType( equippedObjs[ i ].type );
					isEquipped = BaseObjectScript.thePlayerScript.IsModActive( equippedObjs[ i ].type );
				}
				else
				{
					equippedObjs[ i ].type = BaseObjectScript.thePlayerScript.GetActiveSkill( i );
					equippedObjs[ i ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForSkillType( equippedObjs[ i ].type );
					// An empty skill slot is shown as not equipped without asking the player
					// script.
					if( equippedObjs[ i ].type != (int)skillTypeEnum.NONE )
					{
						isEquipped = BaseObjectScript.thePlayerScript.IsSkillActive( equippedObjs[ i ].type );
					}
					else
					{
						isEquipped = false;
					}
				}

				if( isEquipped )
				{
					if( modHighlighted ) 
					{
						equippedObjs[ i ].sprite.color = BaseObjectScript.miscFuncs.GetColorForModType( equippedObjs[ i ].type );
						if( highlightedOption != null && highlightedOption.type != (int)modTypeEnum.NONE && highlightedOption.type == equippedObjs[ i ].type )
						{
							highlightedEquipmentSlot = equippedObjs[ i ];
						}
					}
					else 
					{
						equippedObjs[ i ].sprite.color = BaseObjectScript.miscFuncs.GetColorForSkillType( equippedObjs[ i ].type );
						if( highlightedOption != null && highlightedOption.type != (int)skillTypeEnum.NONE && highlightedOption.type == equippedObjs[ i ].type )
						{
							highlightedEquipmentSlot = equippedObjs[ i ];
						}
					}
				}
				else
				{
					equippedObjs[ i ].sprite.color = BaseObjectScript.theHudScript.color_itemNotEquipped_bg;
				}

				// The slot's frame is hidden, leaving only the item sprite visible.
				equippedObjs[ i ].spriteSliced.color = Color.clear;

				equippedObjs[ i ].sprite.scale = originalItemScale;
			}
		}
	}


	/// <summary>
	/// Handles a click on a grid item or equipped slot. Clicking the equipped slot of the
	/// highlighted item, or the highlighted item again once owned, toggles equipping. Clicking the
	/// highlighted item again when not owned shows the purchase button. Clicking any other item
	/// with a positive type selects it.
	/// </summary>
	public override void HighlightOption( Clickable option )
	{
		if( option == null ) return;
		
		if( itemSelectorObjs == null )
		{
			Debug.LogWarning( "Need to assign itemSelectorObjs for GUI element", this.gameObject );
			return;
		}

		MenuOptionScript_DR clickedOption = option.GetComponent<MenuOptionScript_DR>();
		if( clickedOption != null )
		{
			// Equipped-slot objects are told apart from grid slots by "equip" in their name; grid
			// slots are named "slot" plus a number.
			if( clickedOption.name.Contains( "equip" ) && highlightedEquipmentSlot != null && clickedOption.type == highlightedEquipmentSlot.type )
			{
				ComputeEquipItem();
			}
			else if( highlightedOption != null && highlightedOption.name == clickedOption.name )
			{
				if( ( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.GetModLevel( clickedOption.type ) >= 2 ) ||
				    ( BaseObjectScript.theHudScript.IsASkillHighlighted() && BaseObjectScript.thePlayerScript.GetSkillLevel( clickedOption.type ) >= 2 ) )
				{
					ComputeEquipItem();
				}
				else
				{
					SetPurchaseButtonEnabled( true );
				}
			}
			else if( clickedOption.type > 0 )
			{
				// The clicked object may be an equipped slot; if that type is equipped, the loop
				// below swaps the highlight to the grid slot of the same type.
				highlightedOption = clickedOption;
				highlightedOption.isHighlighted = true;
				
				SetupEquipButton();
				SetupPurchaseButton();
				// Any pending purchase confirmation is dismissed when the selection changes.
				SetupConfirmButton( false );
				SetItemNameText( true );
				SetDescriptionText( true );
				SetCurrentLevelText( true );
				SetNextLevelText( true );
				
				SetPrevAndNextButtonsEnabled( true );
				
				// Zero delay refreshes the grid at once, so slot colours reflect the new selection
				// before the loop below runs.
				StartCoroutine( "SetupItemSelectorObjects", 0.0f );
				
				bool isNotEquipped = true;
				
				for( int i = 0; i < equippedObjs.Length; i++ )
				{
					if( equippedObjs != null && equippedObjs[ i ] != null && highlightedOption != null && equippedObjs[ i ].type == highlightedOption.type )
					{
						// itemSelectorObjs is indexed by type, so this finds the grid slot for the
						// selected item.
						highlightedOption = itemSelectorObjs[ highlightedOption.type ];
						highlightedEquipmentSlot = equippedObjs[ i ];
						
						isNotEquipped = false;
					}
				}
				
				// An item found in no equipped slot has no partner slot to pulse.
				if( isNotEquipped )
				{
					highlightedEquipmentSlot = null;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Shows the highlighted item's name followed by a colon; with neither mode highlighted the
	/// text is left as it was. Requires highlightedOption to be set.
	/// </summary>
	private void SetItemNameText( bool revealTextAtEnd )
	{
		string newText = string.Empty;

		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			newText = BaseObjectScript.miscFuncs.GetModName( highlightedOption.type ) + ":";
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
		{
			newText = BaseObjectScript.miscFuncs.GetSkillName( highlightedOption.type ) + ":";
		}
		
		if( newText != string.Empty )
		{
			textScript_itemName.SetFullText( newText );
			if( revealTextAtEnd )
			{
				textScript_itemName.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
	}
	

	/// <summary>
	/// Describes the highlighted item's current state. Owned items (stored level 2 or more) show
	/// level - 1, a "(maxed)" tag if maxed, the modifier text and, for skills, the usage cost.
	/// Level 0 or below shows the locked notice, and anything else, i.e. level 1, shows "Not
	/// Owned!".
	/// </summary>
	private void SetCurrentLevelText( bool revealTextAtEnd )
	{
		string newText = string.Empty;

		int level = 0;
		if( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type ) >= 2 )
		{
			level = BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type );
			newText = "^3Current Level: ^0" + ( level - 1 );
			if( BaseObjectScript.thePlayerScript.IsModLevelMaxed( highlightedOption.type ) )
			{
				newText += " (maxed)";
			}
			newText = newText + "\n" + BaseObjectScript.miscFuncs.GetModModifierText( highlightedOption.type, level );
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() && BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type ) >= 2 )
		{
			level = BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type );
			newText = "^3Current Level: ^0" + ( level - 1 );
			if( BaseObjectScript.thePlayerScript.IsSkillLevelMaxed( highlightedOption.type ) )
			{
				newText += " (maxed)";
			}
			
			string extra = BaseObjectScript.miscFuncs.GetSkillModifierText( highlightedOption.type, level );
			if( extra != string.Empty )
			{
				newText = newText + "\n" + extra;
			}
			
			// Usage cost is looked up at the stored level, the same level used for the modifier
			// text.
			newText = newText + "\n^4Usage Cost: ^0$" + BaseObjectScript.miscFuncs.GetBaseSkillUsageCost( highlightedOption.type, level );
		}
		else if( ( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type ) <= 0 ) ||
		         ( BaseObjectScript.theHudScript.IsASkillHighlighted() && BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type ) <= 0 ) )
		{
			newText = "^3Item Locked!\n^6Spend RAM to steal this tech or\nbattle opponents to unlock it";
		}
		else
		{
			newText = "^3Not Owned!";
		}

		textScript_currentLevel.SetFullText( newText );
		if( revealTextAtEnd )
		{
			textScript_currentLevel.StartCoroutine( "RevealText_TypingStyle" );
		}
	}


	/// <summary>
	/// Previews the next upgrade for owned items that are not maxed. level is stored level + 1, so
	/// an item shown as level 1 (stored 2) previews stored level 3. When there is no body text, the
	/// panel is cleared, header included.
	/// </summary>
	private void SetNextLevelText( bool revealTextAtEnd )
	{
		string headerText = string.Empty;
		string bodyText = string.Empty;
		
		int level = 0;
		if( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type ) >= 2 )
		{
			level = ( BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type ) + 1 );
			if( !BaseObjectScript.thePlayerScript.IsModLevelMaxed( highlightedOption.type ) )
			{
				headerText = "^3Next Level";
				bodyText = BaseObjectScript.miscFuncs.GetModModifierText( highlightedOption.type, level );
			}
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() && BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type ) >= 2 )
		{
			level = ( BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type ) + 1 );
			if( !BaseObjectScript.thePlayerScript.IsSkillLevelMaxed( highlightedOption.type ) )
			{
				headerText = "^3Next Level";
				bodyText = BaseObjectScript.miscFuncs.GetSkillModifierText( highlightedOption.type, level );
				
				if( level > 2 )
				{
					int currentLevelBaseCost = BaseObjectScript.miscFuncs.GetBaseSkillUsageCost( highlightedOption.type, ( level - 1 ) );
					int nextLevelBaseCost = BaseObjectScript.miscFuncs.GetBaseSkillUsageCost( highlightedOption.type, level );

					// The cost line is added only when the cost changes; e.g. with stored level 2,
					// costs at levels 2 and 3 are compared, and equal costs add nothing.
					if( nextLevelBaseCost != currentLevelBaseCost )
					{
						if( bodyText != string.Empty )
						{
							bodyText += "\n";
						}
						bodyText = bodyText + "^4Usage Cost: ^0$" + BaseObjectScript.miscFuncs.GetBaseSkillUsageCost( highlightedOption.type, level );
					}
				}
			}
			else
			{
				Debug.Log( "Skill level maxed" );
			}
		}

		if( bodyText != string.Empty )
		{
			bodyText = headerText + "\n" + bodyText;
			textScript_nextLevel.SetFullText( bodyText );
			if( revealTextAtEnd )
			{
				textScript_nextLevel.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
		else
		{
			textScript_nextLevel.ClearVisibleText();
		}
	}
	
	
	/// <summary>
	/// With nothing highlighted, a general explanation of mods or tactics is shown; otherwise the
	/// highlighted item's own description is shown.
	/// </summary>
	private void SetDescriptionText( bool revealTextAtEnd )
	{
		string newText = string.Empty;

		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			if( highlightedOption == null )
			{
				newText += "^4Mods give passive bonuses that are\nalways active during battle.\n\n^2Select a mod to buy, equip,\nor upgrade.";
			}
			else
			{
				newText += BaseObjectScript.miscFuncs.GetModDescription( highlightedOption.type );
			}
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
		{
			if( highlightedOption == null )
			{
				newText += "^4Tactics modify the board or deal\ndamage to your opponent. They cost\n^3$ ^4to use and can be used any time\nduring battle.\n\n^2Select an item to buy, equip,\nor upgrade.";
			}
			else
			{
				newText += BaseObjectScript.miscFuncs.GetSkillDescription( highlightedOption.type );
			}
		}
		
		textScript_description.SetFullText( newText );
		if( revealTextAtEnd )
		{
			textScript_description.StartCoroutine( "RevealText_TypingStyle" );
		}
	}
	
	/// <summary>
	/// Hides the purchase button for maxed items and otherwise labels it by stored level: 0 gives
	/// STEAL, 1 gives BUY and 2 or more gives UPGRADE, e.g. "^1UPGRADE FOR 40kB". The cost comes
	/// from the same purchase-cost lookup at every level. Requires highlightedOption to be set.
	/// </summary>
	public void SetupPurchaseButton()
	{
		if( BaseObjectScript.theHudScript.IsAModHighlighted() && BaseObjectScript.thePlayerScript.IsModLevelMaxed( highlightedOption.type ) )
		{
			SetPurchaseButtonEnabled( false );
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() && BaseObjectScript.thePlayerScript.IsSkillLevelMaxed( highlightedOption.type ) )
		{
			SetPurchaseButtonEnabled( false );
		}
		else
		{
			SetPurchaseButtonEnabled( true );
			
			if( button_upgrade.textMesh != null )
			{
				int level = 0;
				// 9999 stays only when neither mode is highlighted.
				int cost = 9999;
				string extraString = "^1BUY";
				if( BaseObjectScript.theHudScript.IsAModHighlighted() )
				{
					level = BaseObjectScript.thePlayerScript.GetModLevel( highlightedOption.type );
					cost = BaseObjectScript.miscFuncs.GetModPurchaseCost( highlightedOption.type );
				}
				else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
				{
					level = BaseObjectScript.thePlayerScript.GetSkillLevel( highlightedOption.type );
					cost = BaseObjectScript.miscFuncs.GetSkillPurchaseCost( highlightedOption.type );
				}
				
				if( level == 0 )
				{
					extraString = "^1STEAL";
				}
				else if( level == 1 ) 
				{
					extraString = "^1BUY";
				}
				else
				{
					extraString = "^1UPGRADE";
				}

				string newText = extraString + " FOR " + cost + "kB";
				button_upgrade.textScript.SetFullText( newText );
				button_upgrade.textScript.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
	}
	
	
	/// <summary>
	/// Enables the equip button only for an owned, highlighted item, labelling it UNEQUIP when the
	/// item is already in an active slot. The label is set even when the button ends up disabled.
	/// </summary>
	void SetupEquipButton()
	{
		bool buttonEnabled = true;
		
		string extraString = "EQUIP";
		if( highlightedOption == null )
		{
			buttonEnabled = false;
		}
		else if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			if( !BaseObjectScript.thePlayerScript.IsModOwned( highlightedOption.type ) )
			{
				buttonEnabled = false;
			}
			else if( BaseObjectScript.thePlayerScript.IsModActive( highlightedOption.type ) )
			{
				extraString = "UNEQUIP";
			}
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
		{
			if( !BaseObjectScript.thePlayerScript.IsSkillOwned( highlightedOption.type ) )
			{
				buttonEnabled = false;
			}
			else if( BaseObjectScript.thePlayerScript.IsSkillActive( highlightedOption.type ) )
			{
				extraString = "UNEQUIP";
			}
		}

		button_equip.textScript.SetFullText( extraString );
		SetEquipButtonEnabled( buttonEnabled );
	}
	
	
	/// <summary>
	/// The enable path only starts the typing reveal; only the disable path calls
	/// SetActiveAndVisible. The cancel, confirm and purchase helpers below follow the same pattern.
	/// </summary>
	private void SetEquipButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			button_equip.textScript.StartCoroutine( "RevealText_TypingStyle" );
		}
		else
		{
			button_equip.SetActiveAndVisible( enabled );
		}
	}


	private void SetCancelButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			button_cancel.textScript.StartCoroutine( "RevealText_TypingStyle" );
		}
		else
		{
			button_cancel.SetActiveAndVisible( enabled );
		}
	}
	
	
	private void SetPrevAndNextButtonsEnabled( bool enabled )
	{
		if( enabled )
		{
			// Restarts the reveal only when the label is not already fully shown, stopping any
			// typing in progress first, so already-visible buttons do not retype.
			if( button_next.textScript.GetVisibleText() != button_next.textScript.GetFullText() )
			{
				button_next.textScript.StopTyping();
				button_prev.textScript.StopTyping();
				
				button_next.textScript.StartCoroutine( "RevealText_TypingStyle" );
				button_prev.textScript.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
		else
		{
			// Clear the text right away
			button_next.textScript.ClearVisibleText();
			button_prev.textScript.ClearVisibleText();
			
			button_next.SetActiveAndVisible( false );
			button_prev.SetActiveAndVisible( false );
		}
	}
	
	
	/// <summary>
	/// Shows or hides the confirm and cancel buttons together. Enabling needs a highlighted item
	/// and an active mod or skill mode; failing either turns both off.
	/// </summary>
	private void SetupConfirmButton( bool enabled )
	{
		if( highlightedOption == null )
		{
			enabled = false;
		}
		if( enabled )
		{
			int cost = 9999;
			if( BaseObjectScript.theHudScript.IsAModHighlighted() )
			{
				cost = BaseObjectScript.miscFuncs.GetModPurchaseCost( highlightedOption.type );
			}
			else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
			{
				cost = BaseObjectScript.miscFuncs.GetSkillPurchaseCost( highlightedOption.type );
			}
			else
			{
				enabled = false;
			}
			
			// Shows the same purchase cost as the purchase button for the current item.
			string extraString = "^2CONFIRM PURCHASE " + cost + "kB";
			
			button_confirmUpgrade.textScript.SetFullText( extraString );
		}
		
		SetConfirmButtonEnabled( enabled );
		SetCancelButtonEnabled( enabled );
	}
	
	
	private void SetConfirmButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			button_confirmUpgrade.textScript.StartCoroutine( "RevealText_TypingStyle" );
		}
		else
		{
			button_confirmUpgrade.SetActiveAndVisible( enabled );
		}
	}
	
	
	private void SetPurchaseButtonEnabled( bool enabled )
	{
		if( enabled )
		{
			button_upgrade.textScript.StartCoroutine( "RevealText_TypingStyle" );
		}
		else
		{
			button_upgrade.SetActiveAndVisible( enabled );
		}
	}
	
	
	/// <summary>
	/// First step of a purchase: no RAM is spent here. With enough RAM, the purchase button is
	/// swapped for confirm and cancel, and prev/next are hidden while the choice is pending.
	/// Otherwise an error is shown and a sound is played.
	/// </summary>
	public void UpgradeButtonPressed()
	{
		int cost = 0;
		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			cost = BaseObjectScript.miscFuncs.GetModPurchaseCost( highlightedOption.type );
		}
		else
		{
			cost = BaseObjectScript.miscFuncs.GetSkillPurchaseCost( highlightedOption.type );
		}

		// Equal RAM is enough; e.g. 40kB covers a cost of 40.
		if( BaseObjectScript.thePlayerScript.GetRam() >= cost )
		{
			SetPurchaseButtonEnabled( false );

			SetupConfirmButton( true );
			
			SetPrevAndNextButtonsEnabled( false );
		}
		else
		{
			BaseObjectScript.theHudScript.AddFloatingText( "You do not have enough RAM\nto make this purchase", Vector3.down, 12, 0.425f );
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients( Color.red, new Color( 1.0f, 0.6f, 0.6f ) );
			BaseObjectScript.theHudScript.SetLastFloatingTextSpeed( new Vector2( 0.0f, 0.75f ) );
			BaseObjectScript.theHudScript.SetLastFloatingTextLifetime( 3.5f );
			BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.COMP_ERR, false );
			
			// On a failed purchase the get-credits button is revealed again when in-app purchases
			// are enabled.
			if( BaseObjectScript.theHudScript.IsIAPEnabled() )
			{
				button_getCredits.textScript.StartCoroutine( "RevealText_TypingStyle" );
			}
		}
	}


	/// <summary>
	/// Restores the selection's normal buttons after cancel: confirm and cancel are hidden, and
	/// equip, purchase and prev/next are shown again.
	/// </summary>
	public void PurchaseCancelled()
	{
		SetupConfirmButton( false );

		SetupEquipButton();
		SetupPurchaseButton();
		
		SetPrevAndNextButtonsEnabled( true );
	}
	
	
	/// <summary>
	/// Spends the cost, raises the item's level by one, and, if the item is not yet active, equips
	/// it into the first free slot. The slot's sprite is animated in from the grid item's position.
	/// RAM is not checked again here; UpgradeButtonPressed does that before the confirm button
	/// appears. All text, buttons and the grid are refreshed afterwards.
	/// </summary>
	public void PurchaseConfirmed()
	{
		int equippedSlotIndex = -1;
		
		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			BaseObjectScript.thePlayerScript.GiveRam( -BaseObjectScript.miscFuncs.GetModPurchaseCost( highlightedOption.type ) );
			BaseObjectScript.thePlayerScript.IncrementModLevel( highlightedOption.type );
			if( !BaseObjectScript.thePlayerScript.IsModActive( highlightedOption.type ) )
			{
				equippedSlotIndex = BaseObjectScript.thePlayerScript.GetEmptyModSlot();
				// A negative index means no slot is free; the item stays unequipped and the other
				// sound is played.
				if( equippedSlotIndex >= 0 )
				{
					BaseObjectScript.thePlayerScript.SetModActive( highlightedOption.type, equippedSlotIndex );
					equippedObjs[ equippedSlotIndex ].MoveSpriteFromSuppliedPositionToHome( highlightedOption.transform.position );
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SKILL_ACTIVATED, false );
				}
				else
				{
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SHIELD_ACTIVATED, false );
				}
			}
			else
			{
				BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SHIELD_ACTIVATED, false );
			}
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
		{
			BaseObjectScript.thePlayerScript.GiveRam( -BaseObjectScript.miscFuncs.GetSkillPurchaseCost( highlightedOption.type ) );
			BaseObjectScript.thePlayerScript.IncrementSkillLevel( highlightedOption.type );

			if( !BaseObjectScript.thePlayerScript.IsSkillActive( highlightedOption.type ) )
			{
				equippedSlotIndex = BaseObjectScript.thePlayerScript.GetEmptySkillSlot();
				if( equippedSlotIndex >= 0 )
				{
					BaseObjectScript.thePlayerScript.SetSkillActive( highlightedOption.type, equippedSlotIndex );
					equippedObjs[ equippedSlotIndex ].MoveSpriteFromSuppliedPositionToHome( highlightedOption.transform.position );
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SKILL_ACTIVATED, false );
				}
				else
				{
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SHIELD_ACTIVATED, false );
				}
			}
			else
			{
				BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SHIELD_ACTIVATED, false );
			}
		}
		
		SetItemNameText( true );
		SetCurrentLevelText( true );
		SetNextLevelText( true );
		
		// Order matters: the confirm and cancel buttons are hidden before the equip and purchase
		// buttons are re-shown for the new level.
		SetupConfirmButton( false );

		SetupEquipButton();
		SetupPurchaseButton();

		SetPrevAndNextButtonsEnabled( true );
		
		// Re-reads levels and active slots so the grid and equipped row show the new level and any
		// auto-equip.
		StartCoroutine( "SetupItemSelectorObjects", 0.0f );
		
		SetRamText();
		textScript_itemName.StartCoroutine( "RevealText_TypingStyle" );
	}
	
	
	/// <summary>
	/// Toggles the highlighted item between equipped and unequipped in the player's data and
	/// updates the equipped row to match. Items that are not owned are left alone, but the equip
	/// button and grid are still refreshed.
	/// </summary>
	public void ComputeEquipItem()
	{
		if( highlightedOption == null ) 
		{
			Debug.LogWarning( "ComputeEquipItem() -> highlightedOption is null!" );
			return;
		}
		
		int result = -1;

		if( BaseObjectScript.theHudScript.IsAModHighlighted() )
		{
			if( BaseObjectScript.thePlayerScript.IsModActive( highlightedOption.type ) )
			{
				// The returned index is the slot that was freed; only that button is reset to the
				// empty type's sprite and colour.
				result = BaseObjectScript.thePlayerScript.RemoveActiveMod( highlightedOption.type );
				if( result >= 0 )
				{
					equippedObjs[ result ].type = (int)modTypeEnum.NONE;
					equippedObjs[ result ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForModType( equippedObjs[ result ].type );
					equippedObjs[ result ].sprite.color = BaseObjectScript.miscFuncs.GetColorForModType( equippedObjs[ result ].type );
					highlightedEquipmentSlot = null;
				}
			}
			else if( BaseObjectScript.thePlayerScript.IsModOwned( highlightedOption.type ) )
			{
				// Equipping does not set equippedObjs[result].type here; the grid refresh at the
				// end reloads it from the player's active slots.
				result = BaseObjectScript.thePlayerScript.GetEmptyModSlot();
				if( result >= 0 )
				{
					BaseObjectScript.thePlayerScript.SetModActive( highlightedOption.type, result );
					equippedObjs[ result ].MoveSpriteFromSuppliedPositionToHome( highlightedOption.transform.position );
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SKILL_ACTIVATED, false );
				}
				else
				{
					// Shown when every active slot is full.
					ShowEquipErrorMessage();
				}
			}
		}
		else if( BaseObjectScript.theHudScript.IsASkillHighlighted() )
		{
			if( BaseObjectScript.thePlayerScript.IsSkillActive( highlightedOption.type ) )
			{
				result = BaseObjectScript.thePlayerScript.RemoveActiveSkill( highlightedOption.type );
				if( result >= 0 )
				{
					equippedObjs[ result ].type = (int)skillTypeEnum.NONE;
					equippedObjs[ result ].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForSkillType( equippedObjs[ result ].type );
					equippedObjs[ result ].sprite.color = BaseObjectScript.miscFuncs.GetColorForSkillType( equippedObjs[ result ].type );
					highlightedEquipmentSlot = null;
				}
			}
			else if( BaseObjectScript.thePlayerScript.IsSkillOwned( highlightedOption.type ) )
			{
				result = BaseObjectScript.thePlayerScript.GetEmptySkillSlot();
				if( result >= 0 )
				{
					BaseObjectScript.thePlayerScript.SetSkillActive( highlightedOption.type, result );
					equippedObjs[ result ].MoveSpriteFromSuppliedPositionToHome( highlightedOption.transform.position );
					BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.SKILL_ACTIVATED, false );
				}
				else
				{
					ShowEquipErrorMessage();
				}
			}
		}

		// Refreshing the grid also calls SetupEquippedItemsButtons, which brings the rest of the
		// equipped row up to date.
		SetupEquipButton();
		
		StartCoroutine( "SetupItemSelectorObjects", 0.0f );
	}
	
	
	/// <summary>
	/// Same floating-text style as the RAM error in UpgradeButtonPressed, but the text rises more
	/// slowly (0.4 instead of 0.75).
	/// </summary>
	private void ShowEquipErrorMessage()
	{
		BaseObjectScript.theHudScript.AddFloatingText( "Too many items equipped\nUnequip an item first", Vector3.down, 12, 0.425f );
		BaseObjectScript.theHudScript.SetLastFloatingTextGradients( Color.red, new Color( 1.0f, 0.6f, 0.6f ) );
		BaseObjectScript.theHudScript.SetLastFloatingTextSpeed( new Vector2( 0.0f, 0.4f ) );
		BaseObjectScript.theHudScript.SetLastFloatingTextLifetime( 3.5f );	
		BaseObjectScript.theMainScript.PlayThisSound( (int)soundEnum.COMP_ERR, false );
	}
}
