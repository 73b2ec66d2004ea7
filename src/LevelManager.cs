using System;
using System.Linq;
using UnityEngine;

public class LevelManager : Singleton<LevelManager>
{
	[Serializable]
	public class World
	{
		public string name;
		public GameObject[] levels;
	}

	// set in the scene
	public World[] worlds;

	public static string[] GetWorldNames()
	{
		return Instance.worlds.Select(world => world.name).ToArray();
	}

	public int GetCountLevels(int world)
	{
		return worlds[world].levels.Length;
	}

	public GameObject GetLevelPrefab(int world, int level)
	{
		return worlds[world].levels[level];
	}

	// Unlocks the level after the selected one: the next in its world, or the next world's first.
	// With select it also becomes the selected level.
	public void UnlockNextLevel(bool select)
	{
		int world = PlayerPrefX.GetInt("selectedWorld", 0);
		int level = PlayerPrefX.GetInt("selectedLevel", 0) + 1;
		if (level == GetCountLevels(world))
		{
			world++;
			level = 0;
		}
		// after the last world's last level there is nothing to unlock
		if (world == worlds.Length)
			return;

		PlayerPrefX.SetInt("unlocked" + world + "_" + level, 1);
		if (select)
		{
			PlayerPrefX.SetInt("selectedWorld", world);
			PlayerPrefX.SetInt("selectedLevel", level);
		}
	}

	// A world's first level is always open.
	public bool IsLevelUnlocked(int world, int level)
	{
		return level == 0 || PlayerPrefX.GetInt("unlocked" + world + "_" + level, 0) == 1;
	}
}
