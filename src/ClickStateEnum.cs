/// <summary>
/// Three pointer interaction states; MAX_OPTIONS, placed after them, equals their count, 3.
/// </summary>
internal enum ClickStateEnum
{
	NONE,
	INPUT_HOVER,
	INPUT_HELD_DOWN,
	MAX_OPTIONS
};
