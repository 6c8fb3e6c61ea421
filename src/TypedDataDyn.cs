/// <summary>
/// HUDScript_DR's name for the skillTypeEnum value whose sprite stands for an offensive tactic.
/// </summary>
public static class TypedDataDyn
{
	public enum TacticType
	{
		OffensiveTactic = skillTypeEnum.DIRECT_DAMAGE_BOMBER	// the "Bomber", also the sprite of the DAMAGE item
	}
}
