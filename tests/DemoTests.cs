/*
 * Starts at the main menu, places the demo script objects, and sends them messages to check sound,
 * motion and turning. It then places a reload controller whose Reload brings back the intro with
 * the placed objects gone.
 */
using UnityEngine;
using Xunit;

public class DemoTests
{
	[Fact]
	public void DemoScriptsMoveTurnDrawPlayAndTheReloadBootsTheGameAgain()
	{
		Play play = new Play();
		// Set before any frame runs, so the one-shot sound is reported at volume 0.50.
		PlayerPrefs.SetFloat("soundVolume", 0.5f);
		play.Do("wait 3", "tap button_GoToMain", "wait 2", "place SquibScript", "place MoveSample", "place RotateSample", "place SampleInfo", "place tk2dDemoButtonController");
		string spun = play.Do("send tk2dDemoButtonController SpinLeft", "wait 1", "show");
		Assert.Contains("sound: 1 one-shot(s), volume 0.50, pitch 1.00; particles emitting", spun);
		// Precision 0 compares both values rounded to whole numbers, so x must round to 2.
		Assert.Equal(2f, GameObject.Find("MoveSample").transform.position.x, 0);
		// About a quarter turn about x: the quaternion's x is the sine of half the angle.
		Assert.Equal(0.71f, GameObject.Find("RotateSample").transform.localRotation.x, 1);
		Assert.Contains("placed tk2dDemoButtonController at (0.00, 0.00, 0.00) turned (0.00, 4.0", spun);
		Assert.Contains("gui: [http://itween.pixelplacement.com]", spun);
		Assert.DoesNotContain("opened", spun);

		play.Do("send tk2dDemoButtonController SpinRight", "wait 2", "send tk2dDemoButtonController StopSpinning", "wait 1");
		// SpinRight followed by StopSpinning brings MoveSample back to x 0.
		Assert.Equal(0f, GameObject.Find("MoveSample").transform.position.x, 0);
		// Euler angles are read within 0 to 360, so the rounded y is compared with 356.
		Assert.Equal(356f, GameObject.Find("tk2dDemoButtonController").transform.localRotation.eulerAngles.y, 0);

		string reloaded = play.Do("place tk2dDemoReloadController", "send tk2dDemoReloadController Reload", "wait 3", "show");
		Assert.Contains("menu MenuSet_Intro", reloaded);
		Assert.DoesNotContain("MenuSet_MainMenu", reloaded);
		// No "placed" line after the reload: the demo objects are gone.
		Assert.DoesNotContain("placed", reloaded);
	}
}
