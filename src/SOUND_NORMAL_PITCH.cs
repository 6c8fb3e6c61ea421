/// <summary>
/// BoardScript's names for soundEnum_B's values, indices into MainParentScript.audioClips_normalPitch.
/// </summary>
public enum SOUND_NORMAL_PITCH
{
	ENEMY_TILE_MONEY_UPGRADE = soundEnum_B.SIREN,	// the warning as the enemy powers up a tile
	BIOHAZARD = soundEnum_B.SIREN_B,	// SkillScript plays 1 for the virus
	POWERUP_SPAWNED = soundEnum_B.SPAWN_POWERUP
}
