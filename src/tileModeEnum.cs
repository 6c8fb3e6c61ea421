/// <summary>
/// Three implicit values: REGULAR is 0, CARD is 1 and TIC_TAC_TOE is 2.
/// </summary>
public enum tileModeEnum
{
	REGULAR,
	CARD,
	TIC_TAC_TOE
}
