/*
 * Drives the menu flow and level lifecycle. It records the current GameState, shows one panel
 * while hiding the others, builds the world and level lists from prefabs, and instantiates the
 * chosen level. The chosen world and level are read from PlayerPrefX keys "selectedWorld" and
 * "selectedLevel", which InitLevelItems and LoadSelectedLevel depend on. A loaded LevelData calls
 * back through OnChangeSizeStack, OnChangeNumberLevel, OnChangeMission and OnLevelCompleted to
 * update the texts and show the win popup. Escape steps back a screen based on gameState.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using DG.Tweening;

public class GameplayManager : Singleton<GameplayManager>
{

	[HideInInspector]
	public GameState gameState;
	//Prefabs
	public GameObject prefabShapeStack;
	public GameObject worldItemPrefab;
	public GameObject levelItemPrefab;

	//Menu GUI objects
	[Header("GUI")]
	[Space(5)]

	public GameObject mainGamePanel;
	public GameObject selectWorldPanel;
	public GameObject selectMatchPanel;
	public GameObject inGamePanel;
	public GameObject missionInfoPanel;
	public GameObject startLevelPopup;
	public GameObject gameCompletePanel;

	//Containers
	public RectTransform selectWorldContainer;
	public RectTransform selectLevelContainer;
	public RectTransform levelContainer;

	[Header("GUI/Texts")]
	public Text[] missionTexts;
	public Text stackSizeText;
	public Text levelText;

	public Color matchMovingColor = new Color(1f, 0.8352941f, 0.62352943f, 1f);
	public Color matchUnMovingColor = Color.white;
	void Update()
	{
		// Escape from PrepareGame, Play or Win skips the level list and goes straight to world
		// selection. On the main menu it does nothing.
		if (Input.GetKeyUp("escape"))
		{
			switch (gameState)
			{
				case GameState.MainMenu:
					break;
				case GameState.SelectWorld:
					OpenMainPanel();
					break;
				case GameState.SelectLevel:
					OpenWorldSelectPanel();
					break;
				case GameState.PrepareGame:
				case GameState.Play:
				case GameState.Win:
					OpenWorldSelectPanel();
					break;
				default:
					break;
			}
		}
	}

	public void OnChangeSizeStack(int newCount, int newCapacity)
	{
		// With newCount 3 and newCapacity 20, this shows the localized stack label followed by " :
		// 3/20".
		stackSizeText.text = LanguageManager.Instance.GetTextValue("GUI.Stack") + " : " + newCount + "/" + newCapacity;
	}
	public void OnChangeNumberLevel()
	{
		var selectedLevel = PlayerPrefX.GetInt("selectedLevel", 0);
		// The stored level index is zero-based, so index 0 is shown as level 1.
		levelText.text = LanguageManager.Instance.GetTextValue("GUI.Level") + " " + (selectedLevel + 1);
	}

	public void OnLevelCompleted()
	{
		gameState = GameState.Win;

		gameCompletePanel.SetActive(true);

		// Replays the tweens with id "WinPopUpIn" from the start, so the popup animates again on
		// every win.
		DOTween.Restart("WinPopUpIn", true);

		SingletonPrefab<SoundManager>.Instance.PlayFinishSound();

		LevelManager.Instance.UnlockNextLevel(false);
	}
	public void OnChangeMission(string missionInfoKey)
	{
		// Every mission text gets the same localized string for the given key.
		for (int i = 0; i < missionTexts.Length; i++)
		{
			missionTexts[i].text = LanguageManager.Instance.GetTextValue(missionInfoKey);
		}
	}
	public void OpenMainPanel()
	{
		// Each Open method sets the state, hides every other panel and then shows its own, so only
		// one screen stays visible.
		gameState = GameState.MainMenu;
		inGamePanel.SetActive(false);
		selectMatchPanel.SetActive(false);
		selectWorldPanel.SetActive(false);
		startLevelPopup.SetActive(false);
		gameCompletePanel.SetActive(false);

		mainGamePanel.SetActive(true);
	}
	public void OpenWorldSelectPanel()
	{
		gameState = GameState.SelectWorld;

		selectMatchPanel.SetActive(false);
		inGamePanel.SetActive(false);
		mainGamePanel.SetActive(false);
		startLevelPopup.SetActive(false);
		gameCompletePanel.SetActive(false);

		//init level select panel
		InitWorldItems();
		selectWorldPanel.SetActive(true);
	}

	public void OpenLevelSelectPanel()
	{
		gameState = GameState.SelectLevel;

		selectWorldPanel.SetActive(false);
		mainGamePanel.SetActive(false);
		inGamePanel.SetActive(false);
		startLevelPopup.SetActive(false);
		gameCompletePanel.SetActive(false);

		//init level container
		InitLevelItems();
		selectMatchPanel.SetActive(true);
	}

	public void InitWorldItems()
	{
		// Old entries are cleared first so reopening the panel does not duplicate worlds.
		Utils.ClearChildTransforms(selectWorldContainer);
		string[] worldNames = LevelManager.GetWorldNames();

		for (int i = 0; i < worldNames.Length; i++)
		{
			GameObject clone = Instantiate(worldItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position.
			clone.transform.SetParent(selectWorldContainer, false);

			WorldItemPrefab prefab = clone.GetComponent<WorldItemPrefab>();
			// Each item receives only its world index.
			prefab.UpdateInfo(i);
		}

	}
	public void InitLevelItems()
	{
		Utils.ClearChildTransforms(selectLevelContainer);

		int selectedWorld = PlayerPrefX.GetInt("selectedWorld", 0);

		// количество уровней
		int countLevels = LevelManager.Instance.GetCountLevels(selectedWorld);

		for (int i = 0; i < countLevels; i++)
		{
			GameObject clone = Instantiate(levelItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			clone.transform.SetParent(selectLevelContainer, false);

			LevelItemPrefab prefab = clone.GetComponent<LevelItemPrefab>();
			prefab.UpdateInfo(selectedWorld, i);
		}
		// Toggles the panels itself, so it also works when called without OpenLevelSelectPanel.
		selectWorldPanel.SetActive(false);
		selectMatchPanel.SetActive(true);
	}

	public void LoadSelectedLevel()
	{
		// Removes the previous level first, so GoNextLevel and replays replace the field rather
		// than stacking a second one.
		Utils.ClearChildTransforms(levelContainer);

		gameState = GameState.PrepareGame;
		gameCompletePanel.SetActive(false);

		var selectedWorld = PlayerPrefX.GetInt("selectedWorld", 0);
		var selectedLevel = PlayerPrefX.GetInt("selectedLevel", 0);

		// инстантиируем новый уровень
		GameObject clone = Instantiate(LevelManager.Instance.GetLevelPrefab(selectedWorld, selectedLevel),
			levelContainer.transform.localPosition, Quaternion.identity) as GameObject;
		clone.transform.SetParent(levelContainer, false);

		LevelData levelScript = clone.GetComponent<LevelData>();
		// Fills the level's field, stack and solution lists and pushes the stack, level and
		// mission texts back to this manager.
		levelScript.InitGameField();

		selectMatchPanel.SetActive(false);
		inGamePanel.SetActive(true);

		// показываем задание для такого типа уровня
		missionInfoPanel.SetActive(true);

		DOTween.Restart("StarLevelPopUpIn", true);

		// An ad request is made on every level load, including replays.
		AdManager.Instance.ShowVideoSkippableOrFull();

	}

	public void PrepareGameStart()
	{
		// Leaves PrepareGame once the mission info is dismissed.
		gameState = GameState.Play;
		missionInfoPanel.SetActive(false);
	}

	public void GoNextLevel()
	{
		// Runs before LoadSelectedLevel, which reads the selected world and level from PlayerPrefX
		// again.
		LevelManager.Instance.UnlockNextLevel(true);
		LoadSelectedLevel();
	}
}
