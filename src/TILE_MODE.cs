/// <summary>
/// BoardScript's name for tileModeEnum.
/// </summary>
public enum TILE_MODE
{
	REGULAR = tileModeEnum.REGULAR,
	CARD = tileModeEnum.CARD,
	TIC_TAC_TOE = tileModeEnum.TIC_TAC_TOE
}
