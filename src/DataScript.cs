/// <summary>
/// SkillScript's names for skillTypeEnum's values.
/// </summary>
public static class DataScript
{
	public const int SKILL_NOTHING = (int)skillTypeEnum.NONE;
	public const int SKILL_COUNTER_INTEL = (int)skillTypeEnum.PEACE;
	public const int SKILL_NUKE = (int)skillTypeEnum.DIRECT_DAMAGE_BOMBER;
	public const int SKILL_BONUS = (int)skillTypeEnum.COLLECT_MISSILE_TILES;
	public const int SKILL_COVERT_OPS = (int)skillTypeEnum.COLLECT_HEALTH_TILES;
	public const int SKILL_MANDATE = (int)skillTypeEnum.COLLECT_DEFENSE_TILES;
	public const int SKILL_SEIZURE = (int)skillTypeEnum.COLLECT_MONEY_TILES;
	public const int SKILL_AIRSTRIKE = (int)skillTypeEnum.DESTROY_3_X_3;
	public const int SKILL_MISSILE_SPREAD = (int)skillTypeEnum.DESTROY_ROW;
	public const int SKILL_ADD_BONDS = (int)skillTypeEnum.RADAR_TO_HEALTH;
	public const int SKILL_MOVE_AROUND_MONEY = (int)skillTypeEnum.MONEY_TO_MISSILE;
	public const int SKILL_VIRUS = (int)skillTypeEnum.BIOHAZARD;
	public const int SKILL_FRICTION = (int)skillTypeEnum.CLEAR_ALL_TILES;
	public const int SKILL_REMOVE_BONDS = (int)skillTypeEnum.RANDOM_MISSILES;
}
