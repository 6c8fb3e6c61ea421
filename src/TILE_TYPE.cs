/// <summary>
/// BoardScript's names for tileTypeEnum's values.
/// </summary>
public enum TILE_TYPE
{
	EMPTY = tileTypeEnum.NONE,
	MISSILE = tileTypeEnum.MISSILE,
	HEALTH = tileTypeEnum.HEALTH,
	XP_DEFENSE = tileTypeEnum.DEFENSE,
	MONEY = tileTypeEnum.MONEY,
	SUIT_CLUB = tileTypeEnum.CLUB,
	SUIT_DIAMOND = tileTypeEnum.DIAMOND,
	SUIT_HEART = tileTypeEnum.HEART,
	SUIT_SPADE = tileTypeEnum.SPADE,
	TICTACTOE_X = tileTypeEnum.X_TILE,
	TICTACTOE_O = tileTypeEnum.O_TILE,
	POWERTOKEN = tileTypeEnum.POWER_TOKEN,
	MULTIPLIER_X2 = tileTypeEnum.DOUBLER,
	ENEMY_BIOHAZARD = tileTypeEnum.POWERUP_BIOHAZARD,
	ENEMY_DIRECT_DAMAGE = tileTypeEnum.POWERUP_BOMBER,
	SUPER_MISSILE = tileTypeEnum.POWERUP_DESTROY_3_X_3,
	SUPER_MISSILE_SMALL = tileTypeEnum.POWERUP_DESTROY_ROW
}
