using UnityEngine;

// Keeps "selectedWorld", "selectedLevel" and the unlocked levels.
public static class PlayerPrefX
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
