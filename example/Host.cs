// The host's part that Unity plays: builds the scene as the editor would hold it, delivers the
// buttons, the taps and the Escape key, and prints what shows on screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's static constructor builds the editor scene once, and every Run call and every test
/// then shares that scene.
/// </summary>
public static class Host
{
	public static GameplayManager manager;
	/// <summary>
	/// Parent of every panel; Run reads the screen's texts only from Text components below it, so
	/// the parentless prefab labels never appear.
	/// </summary>
	static GameObject canvas = new GameObject("Canvas");
	static string[] buttons = { "OpenMainPanel", "OpenWorldSelectPanel", "OpenLevelSelectPanel", "PrepareGameStart", "GoNextLevel" };

	static Host()
	{
		manager = Make("GameplayManager", null).AddComponent<GameplayManager>();
		manager.prefabShapeStack = MakeShape("ShapeStack", null, false).gameObject;
		manager.worldItemPrefab = Label("WorldItem", null, "").gameObject;
		manager.worldItemPrefab.AddComponent<WorldItemPrefab>();
		manager.levelItemPrefab = Label("LevelItem", null, "").gameObject;
		// The lock label sits under the level item, so in the level list a locked level shows as
		// its number followed by "locked".
		manager.levelItemPrefab.AddComponent<LevelItemPrefab>().lockObject = Label("Lock", manager.levelItemPrefab, "locked").gameObject;

		manager.mainGamePanel = Make("mainGamePanel", canvas);
		manager.selectWorldPanel = Make("selectWorldPanel", canvas);
		manager.selectWorldContainer = Container("selectWorldContainer", manager.selectWorldPanel);
		manager.selectMatchPanel = Make("selectMatchPanel", canvas);
		manager.selectLevelContainer = Container("selectLevelContainer", manager.selectMatchPanel);
		manager.inGamePanel = Make("inGamePanel", canvas);
		manager.levelText = Label("levelText", manager.inGamePanel, "");
		manager.stackSizeText = Label("stackSizeText", manager.inGamePanel, "");
		manager.levelContainer = Container("levelContainer", manager.inGamePanel);
		manager.missionInfoPanel = Make("missionInfoPanel", manager.inGamePanel);
		manager.missionTexts = new[] { Label("missionText", manager.missionInfoPanel, ""), Label("missionText", manager.inGamePanel, "") };
		manager.startLevelPopup = Make("startLevelPopup", canvas);
		manager.gameCompletePanel = Make("gameCompletePanel", canvas);

		GameObject sound = Make("SoundManager", null);
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().finishSound = new AudioClip { name = "finish" };

		// Spring holds the square level, with no match in the stack and room for one, and the line
		// level, with one match, room for two and two accepted answers; Summer's single level
		// starts with an empty stack that holds two.
		Make("LevelManager", null).AddComponent<LevelManager>().worlds = new[]
		{
			World("Spring",
				Level("Mission.Square", 0, 1, "top+ left+ right+ middle+ bottom-", "top+ left+ right+ middle- bottom+"),
				Level("Mission.Line", 1, 2, "left+ center- right- spare+", "left+ center+ right-", "left+ center- right+")),
			World("Summer", Level("Mission.Empty", 0, 2, "left+ right+", "left- right-"))
		};
	}

	public static void Main()
	{
		Console.WriteLine(Run("OpenMainPanel"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Run(line));
		}
	}

	// Carries out one command and gives what shows on screen after it.
	public static string Run(string command)
	{
		// Only two-word commands such as "world 1" or "tap middle" can name a target; anything
		// else leaves it null and ends in "can't do" unless it is a button or Escape.
		string[] words = command.Trim().Split(' ');
		GameObject target = words.Length == 2 ? Target(words[0], words[1]) : null;
		// Buttons are checked first, against the untrimmed line, so only an exact button name is
		// sent to the manager as a message of that name.
		if (buttons.Contains(command))
			manager.gameObject.SendMessage(command);
		else if (command == "escape")
		{
			// The Escape key counts as released only during this one Update call; clearing it
			// afterwards keeps later Updates from seeing it again.
			Input.keyUp = "escape";
			manager.gameObject.SendMessage("Update");
			Input.keyUp = null;
		}
		else if (target != null)
			target.SendMessage(words[0] == "tap" ? "OnMouseDown" : "OnClick");
		else
			return "can't do: " + command;

		// Texts are joined with " | " in hierarchy order, e.g. "Level 1 | Stack : 0/1 | …" while
		// the square level is open.
		string screen = "state: " + manager.gameState + "\ntexts: " + string.Join(" | ", canvas.GetComponentsInChildren<Text>().Select(item => item.text));
		// While a level is open, each field place is listed by name with its match state, e.g.
		// "middle:match bottom:empty".
		LevelData level = CurrentLevel();
		if (level != null)
			screen += "\nfield: " + string.Join(" ", level.shapeGameField.Select(item => item.gameObject.name + (item.match.gameObject.activeSelf ? ":match" : ":empty")));
		return screen;
	}

	// the N-th item of the open world or level list, or the field's shape of that name
	static GameObject Target(string what, string argument)
	{
		// A list counts only while its panel, the list's parent, is shown; numbers are one-based,
		// so "level 2" is the second child and "level 0" finds nothing.
		RectTransform list = what == "world" ? manager.selectWorldContainer : what == "level" ? manager.selectLevelContainer : null;
		int number;
		if (list != null && list.parent.gameObject.activeSelf && int.TryParse(argument, out number) && number >= 1 && number <= list.childCount)
			return list.GetChild(number - 1).gameObject;
		LevelData level = CurrentLevel();
		// A tap finds the first field shape with exactly that name; an unknown name gives null and
		// so "can't do".
		if (what == "tap" && level != null)
			return level.shapeGameField.Where(item => item.gameObject.name == argument).Select(item => item.gameObject).FirstOrDefault();
		return null;
	}

	static LevelData CurrentLevel()
	{
		// The level is looked up only while the game panel is shown; on any menu there is no field
		// to list or tap.
		return manager.inGamePanel.activeSelf ? manager.levelContainer.GetComponentsInChildren<LevelData>().FirstOrDefault() : null;
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject item = new GameObject(name);
		if (parent != null)
			item.transform.SetParent(parent.transform, false);
		return item;
	}

	static RectTransform Container(string name, GameObject parent)
	{
		RectTransform container = new GameObject(name).AddComponent<RectTransform>();
		container.SetParent(parent.transform, false);
		return container;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Shape MakeShape(string name, GameObject parent, bool hasMatch)
	{
		Shape shape = Make(name, parent).AddComponent<Shape>();
		shape.match = Make("match", shape.gameObject).transform;
		// The match child's active state and HasMatchStick start out equal; the screen listing
		// reads the first, Shape's tap handling the second.
		shape.match.gameObject.SetActive(hasMatch);
		shape.HasMatchStick = hasMatch;
		return shape;
	}

	// Places are "name+" with a match and "name-" without; each solution is such a list.
	static GameObject Level(string missionText, int countMatchStack, int capacityStack, string field, params string[] solutions)
	{
		// The level object has no parent and is what LevelManager hands out as the level prefab;
		// its name is the mission key.
		LevelData level = Make(missionText, null).AddComponent<LevelData>();
		level.missionText = missionText;
		level.countMatchStack = countMatchStack;
		level.capacityStack = capacityStack;
		level.gameFieldShapeContainer = Places(field, level.gameObject, true);
		level.stackShapeContainer = Make("stack", level.gameObject);
		level.solutionShapeContainer = Make("solutions", level.gameObject);
		foreach (string solution in solutions)
		{
			// Each solution gets its own container marked with Solution, so one level can hold
			// several accepted answers.
			Places(solution, level.solutionShapeContainer, false).AddComponent<Solution>();
		}
		return level.gameObject;
	}

	static GameObject Places(string places, GameObject parent, bool canMoving)
	{
		GameObject container = Make("places", parent);
		foreach (string place in places.Split(' '))
		{
			// TrimEnd strips the marker: "bottom-" becomes a place named bottom without a match,
			// "middle+" one named middle holding a match.
			MakeShape(place.TrimEnd('+', '-'), container, place.EndsWith("+")).CanMoving = canMoving;
		}
		return container;
	}

	static LevelManager.World World(string name, params GameObject[] levels)
	{
		return new LevelManager.World { name = name, levels = levels };
	}
}
