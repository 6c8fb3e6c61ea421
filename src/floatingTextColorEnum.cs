/// <summary>
/// Six colors with implicit values, from RED 0 through YELLOW 5.
/// </summary>
public enum floatingTextColorEnum
{
	RED,
	WHITE,
	BLUE,
	CYAN,
	GRAY,
	YELLOW
}
