// Stand-in for prime31's P31Prefs plug-in (a key store kept on the device): here its keys are kept
// in a file of the host's data folder; a missing key reads 0.
using UnityEngine;

public static class P31Prefs
{
	static readonly PrefsFile file = new PrefsFile("P31Prefs.txt");

	public static int getInt(string key) { return (int)file.Get(key); }
	public static void setInt(string key, int value) { file.Set(key, value); }
	public static float getFloat(string key) { return (float)file.Get(key); }
	public static void setFloat(string key, float value) { file.Set(key, value); }
	public static void removeObjectForKey(string key) { file.Remove(key); }
}
