/*
 * Intro menu that runs the usual text reveal and then clears the loading text two seconds after
 * the show animation ends.
 */
using UnityEngine;
using System.Collections;

public class MenuSetScript_Intro_DR : MenuSetScript_DR
{
	public TextScript_DR text_loading;

	protected override void Start()
	{
		base.Start();
	}
	
	public override void ShowAnimFinished()
	{
		base.ShowAnimFinished();
		
		// Started by name, so it can also be stopped by that name.
		StartCoroutine( "ClearLoadingText" );
	}
	
	IEnumerator ClearLoadingText()
	{
		yield return new WaitForSeconds( 2.0f );
		
		// The null check lets this menu be used without a loading text assigned.
		if( text_loading != null )
		{
			text_loading.ClearVisibleText( false );
		}
	}
}
