/// <summary>
/// Button phases NONE, NEWLYDOWN, HELD and NEWLYUP take values 0 to 3, and MAXOPTIONS is 4.
/// </summary>
public enum InputEnum
{
	NONE,
	NEWLYDOWN,
	HELD,
	NEWLYUP,
	MAXOPTIONS
}
