/*
 * Offers a row of instant-use items and tracks which one the player has highlighted. On start,
 * sets named MenuSet_Offense or MenuSet_Defense give each option a distinct random item type and
 * matching sprite, while other sets leave every option at NONE. Highlighting an option types out
 * that item's description, and Update pulses its scale and colour each frame. The accept queries
 * report its type and world position.
 */
using UnityEngine;

public class MenuSetScript_Upgrades_DR : MenuSetScript_DR
{
	public MenuOptionScript_DR[] menuOptionObjs;

	public TextScript_DR windowTextScript;

	/// <summary>
	/// Scale of the first option's sprite at start. It is the base for the pulse on whichever
	/// option is highlighted.
	/// </summary>
	private Vector3 originalItemScale;

	protected override void Start()
	{
		base.Start();

		//choose the items randomly
		if (menuOptionObjs != null && menuOptionObjs.Length > 0)
		{
			for (int i = 0; i < menuOptionObjs.Length; i++)
			{
				menuOptionObjs[i].type = (int)instantUseItemEnum.NONE;
				if (name == "MenuSet_Offense" || name == "MenuSet_Defense")
				{
					// Draws until the slot holds a type that no earlier slot uses. A repeat is
					// reset to NONE, which sends the loop round again. For example, if slot 0
					// holds type X and slot 1 draws X, slot 1 draws again.
					while (menuOptionObjs[i].type == (int)instantUseItemEnum.NONE)
					{
						menuOptionObjs[i].type = BaseObjectScript.theBoardScript.GetInstantUseItemType();
						//make sure hasn't been chosen already
						for (int j = 0; j < i; j++)
							if (menuOptionObjs[i].type == menuOptionObjs[j].type)
						{
							menuOptionObjs[i].type = (int)instantUseItemEnum.NONE;
						}
					}
					menuOptionObjs[i].sprite.spriteId = BaseObjectScript.miscFuncs.GetSpriteIDForInstantUseItemType(menuOptionObjs[i].type);
					menuOptionObjs[i].SetHighlighted(false);
				}
			}
		}
		originalItemScale = menuOptionObjs[0].sprite.scale;
	}

	public override void ShowAnimFinished()
	{
		base.ShowAnimFinished();

		windowTextScript.SetFullText("Choose 1 Item To Use Instantly");
		windowTextScript.StartCoroutine("RevealText_TypingStyle");
	}

	protected override void Update ()
	{
		if (highlightedOption != null)
		{
			float curveVal = BaseObjectScript.theHudScript.curve_zeroOneZero.Evaluate(BaseObjectScript.theHudScript.halfSecondCurveTimer);
			
			// The scale factor is 0.9 at curveVal 0 and 1.1 at curveVal 1.
			highlightedOption.sprite.scale = (0.9f + 0.2f * curveVal) * originalItemScale;
			
			Color col = BaseObjectScript.miscFuncs.GetColorForInstantItemType(highlightedOption.type);
			Color brightColor = Color.white;
			// Each channel gains curveVal times its distance to 0.95, moving toward 0.95 as
			// curveVal grows. For example, red 0.5 becomes 0.725 at curveVal 0.5 and 0.95 at
			// curveVal 1.
			brightColor.r = 0.95f - col.r;
			brightColor.g = 0.95f - col.g;
			brightColor.b = 0.95f - col.b;
			col = col + (brightColor * curveVal);
			highlightedOption.sprite.color = col;
		}
	}

	public override int GetAcceptedMenuOptionType()
	{
		int type = (int)instantUseItemEnum.NONE;
		// No type is returned while the show or hide animation plays, so accepting mid-animation
		// selects nothing.
		if (animation.isPlaying)
			return type;
		
		if (menuOptionObjs != null && menuOptionObjs.Length > 0 && highlightedOption != null)
		{
			type = highlightedOption.type;
		}
		return type;
	}

	/// <summary>
	/// Returns the world position of the highlighted option, or the origin when none is
	/// highlighted.
	/// </summary>
	public override Vector3 GetAcceptedMenuOptionPosition()
	{
		if (menuOptionObjs != null && menuOptionObjs.Length > 0 && highlightedOption != null)
		{
			return highlightedOption.transform.position;
		}
		return new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Finds the option by reference. The match becomes highlighted and its description is typed
	/// into the window text, every other option is unhighlighted, and the accept button text is
	/// typed out again.
	/// </summary>
	public override void HighlightOption(Clickable option)
	{
		if (option == null)
			return;

		if (menuOptionObjs == null)
		{
			Debug.LogWarning("Need to assign menuOptionObjs for GUI element");
			return;
		}
		
		for (int i = 0; i < menuOptionObjs.Length; i++)
		{
			if (menuOptionObjs[i] != null && menuOptionObjs[i] == option)
			{
				highlightedOption = menuOptionObjs[i].GetComponent<MenuOptionScript_DR>();
				menuOptionObjs[i].SetHighlighted(true);

				if (acceptButton != null && acceptButton.textScript != null)
				{
					StartCoroutine(acceptButton.textScript.RevealText_TypingStyle());
				}
				
				if (windowTextScript != null)
				{
					windowTextScript.SetFullText(BaseObjectScript.miscFuncs.GetInstantUseItemText(highlightedOption.type));
					windowTextScript.StartCoroutine("RevealText_TypingStyle");
				}				
			}
			else
				menuOptionObjs[i].SetHighlighted(false);
		}		
	}
}
