/*
 * A world-list entry shows its world's name; clicking it stores that world as selected, then opens
 * its levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldItemPrefab : MonoBehaviour
{
	int numberWorld;

	public void UpdateInfo(int world)
	{
		numberWorld = world;
		GetComponent<Text>().text = LevelManager.GetWorldNames()[world];
	}

	// called by the item's button
	public void OnClick()
	{
		PlayerPrefX.SetInt("selectedWorld", numberWorld);
		GameplayManager.Instance.OpenLevelSelectPanel();
	}
}
