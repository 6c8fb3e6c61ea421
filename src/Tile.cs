/// <summary>
/// CompetitorScript's names for tileTypeEnum's values.
/// </summary>
public static class Tile
{
	public static class Type
	{
		public const int HEALTH = (int)tileTypeEnum.HEALTH;
		public const int XP_RADAR = (int)tileTypeEnum.DEFENSE;
		public const int MONEY = (int)tileTypeEnum.MONEY;
	}
}
