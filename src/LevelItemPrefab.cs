using UnityEngine;
using UnityEngine.UI;

public class LevelItemPrefab : MonoBehaviour
{
	// shown while the level is locked
	public GameObject lockObject;

	int numberWorld;
	int numberLevel;

	public void UpdateInfo(int world, int level)
	{
		numberWorld = world;
		numberLevel = level;
		// the index starts at zero, the shown number at one
		GetComponent<Text>().text = (level + 1).ToString();
		lockObject.SetActive(!LevelManager.Instance.IsLevelUnlocked(world, level));
	}

	// called by the item's button; a locked level does nothing
	public void OnClick()
	{
		if (LevelManager.Instance.IsLevelUnlocked(numberWorld, numberLevel))
		{
			PlayerPrefX.SetInt("selectedLevel", numberLevel);
			GameplayManager.Instance.LoadSelectedLevel();
		}
	}
}
