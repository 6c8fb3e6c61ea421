/// <summary>
/// After NONE and TUTORIAL_A, each of five worlds takes eight values (A, B, C, CARDS, D, E, F,
/// END), so ONE_A is 2, TWO_A is 10, and MAX_REGULAR_LEVELS is 43.
/// </summary>
public enum levelEnum
{
	NONE,
	TUTORIAL_A,
	ONE_A,
	ONE_B,
	ONE_C,
	ONE_CARDS,
	ONE_D,
	ONE_E,
	ONE_F,
	ONE_END,
	TWO_A,
	TWO_B,
	TWO_C,
	TWO_CARDS,
	TWO_D,
	TWO_E,
	TWO_F,
	TWO_END,
	THREE_A,
	THREE_B,
	THREE_C,
	THREE_CARDS,
	THREE_D,
	THREE_E,
	THREE_F,
	THREE_END,
	FOUR_A,
	FOUR_B,
	FOUR_C,
	FOUR_CARDS,
	FOUR_D,
	FOUR_E,
	FOUR_F,
	FOUR_END,
	FIVE_A,
	FIVE_B,
	FIVE_C,
	FIVE_CARDS,
	FIVE_D,
	FIVE_E,
	FIVE_F,
	FIVE_END,
	FINALE_A,
	MAX_REGULAR_LEVELS,
	ENDLESS_POINTS,
	ENDLESS_POINTS_NO_EQUIPMENT,
	MAX_OPTIONS
}
