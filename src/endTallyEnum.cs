/// <summary>
/// Eleven values numbered 0 to 10, with START first, END_TALLY last and six awards between.
/// </summary>
public enum endTallyEnum
{
	START,
	AWARD_A,
	AWARD_B,
	AWARD_C,
	AWARD_D,
	AWARD_E,
	AWARD_F,
	BONUS_SCORE,
	FINAL_SCORE,
	SPECIAL_MESSAGE,
	END_TALLY
}
