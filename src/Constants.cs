/// <summary>
/// TileScript's names for tileTypeEnum's values.
/// </summary>
public static class Constants
{
	public const int TILE_TYPE_EMPTY = (int)tileTypeEnum.NONE;
	public const int TILE_TYPE_SPECIAL_ATTACK = (int)tileTypeEnum.MISSILE;
	public const int TILE_TYPE_SPECIAL_HEALTH = (int)tileTypeEnum.HEALTH;
	public const int TILE_TYPE_SPECIAL_DEFENSE = (int)tileTypeEnum.DEFENSE;
	public const int TILE_TYPE_SPECIAL_COIN = (int)tileTypeEnum.MONEY;
	public const int TILE_TYPE_CLUB = (int)tileTypeEnum.CLUB;
	public const int TILE_TYPE_DIAMOND = (int)tileTypeEnum.DIAMOND;
	public const int TILE_TYPE_HEART = (int)tileTypeEnum.HEART;
	public const int TILE_TYPE_SPADE = (int)tileTypeEnum.SPADE;
	public const int TILE_TYPE_X = (int)tileTypeEnum.X_TILE;
	public const int TILE_TYPE_O = (int)tileTypeEnum.O_TILE;
	public const int TILE_TYPE_POWER_UP_TOKEN = (int)tileTypeEnum.POWER_TOKEN;
	public const int TILE_TYPE_SPECIAL_MULTIPLIER = (int)tileTypeEnum.DOUBLER;
	public const int NUM_TILE_TYPES = (int)tileTypeEnum.MAX_OPTIONS;
}
