/*
 * Forwards the title intro's completion to a handler whose body is empty.
 */
using UnityEngine;

public class TitleAnimationScript_DR : BaseObjectScript
{
	private void TitleIntroDone()
	{
		TitleDoneShowing();
	}
	
	private void TitleDoneShowing()
	{
	}
}
