/// <summary>
/// MenuSetScript_Stats_Manager_DR's names for soundEnum's values. The file is not named Sound.cs,
/// which would differ from SOUND.cs only in case.
/// </summary>
public enum Sound
{
	SystemURLBlock = soundEnum.COMP_ERR,
	SystemPowerUp = soundEnum.SHIELD_ACTIVATED,	// the level end plays it as an item is unlocked
	SystemModEquip = soundEnum.SKILL_ACTIVATED	// the item is made active in a slot
}
