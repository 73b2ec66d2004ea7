/*
 * Drives the host through menus, level loading, match moves and wins, checking the printed screen
 * and which panels are shown. Every test starts from a cleared save on the main menu and sends
 * command strings that Host.Run carries out one by one on the shared scene. Level1 opens the
 * square level; Level2 wins it and moves on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the one scene of the example is shared in order.
public class GameTests
{
	public GameTests()
	{
		// xUnit builds a new instance for each test, so each one starts with no unlocks or
		// selection, on the main menu.
		PlayerPrefs.DeleteAll();
		Host.Run("OpenMainPanel");
	}

	const string Level1 = "OpenWorldSelectPanel,world 1,level 1";
	/// <summary>
	/// Tapping middle, then bottom moves the square's one movable match into the gap, which matches
	/// its solution.
	/// </summary>
	const string Level2 = Level1 + ",PrepareGameStart,tap middle,tap bottom,GoNextLevel";

	// commands separated by commas; gives the screen after the last
	static string Run(string commands)
	{
		// Each command's screen replaces the previous one, so only the last is returned.
		return commands.Split(',').Aggregate("", (screen, command) => Host.Run(command));
	}

	static string Shown()
	{
		GameplayManager manager = Host.manager;
		GameObject[] panels = { manager.mainGamePanel, manager.selectWorldPanel, manager.selectMatchPanel, manager.inGamePanel, manager.gameCompletePanel };
		return string.Join(" ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name));
	}

	[Fact]
	public void MenuNavigation()
	{
		Assert.StartsWith("state: MainMenu", Run("escape"));
		Assert.Equal("mainGamePanel", Shown());
		Assert.StartsWith("state: SelectWorld", Run("OpenWorldSelectPanel"));
		Assert.Equal("selectWorldPanel", Shown());
		Assert.StartsWith("state: MainMenu", Run("escape"));
		Assert.StartsWith("state: SelectLevel", Run("OpenLevelSelectPanel"));
		Assert.Equal("selectMatchPanel", Shown());
		Assert.StartsWith("state: SelectWorld", Run("escape"));
		// From the level list, a loaded level, play or a won level, Escape leads back to the world
		// list.
		Assert.StartsWith("state: SelectWorld", Run("world 1,level 1,escape"));
		Assert.StartsWith("state: SelectWorld", Run("world 1,level 1,PrepareGameStart,escape"));
		Assert.StartsWith("state: SelectWorld", Run("world 1,level 1,PrepareGameStart,tap middle,tap bottom,escape"));
		Assert.Equal("selectWorldPanel", Shown());
	}

	[Fact]
	public void WorldListOpensTheChosenWorld()
	{
		Assert.Contains("texts: Spring | Summer", Run("OpenWorldSelectPanel"));
		Assert.Equal("state: SelectLevel\ntexts: 1", Run("world 2"));
	}

	[Fact]
	public void LockedLevelCantBeOpened()
	{
		Assert.Equal("state: SelectLevel\ntexts: 1 | 2 | locked", Run("OpenWorldSelectPanel,world 1,level 2"));
	}

	[Fact]
	public void LoadingLevel()
	{
		string screen = Run(Level1);
		Assert.StartsWith("state: PrepareGame\ntexts: Level 1 | Stack : 0/1 | Move one match to close the square", screen);
		Assert.Equal("inGamePanel", Shown());
		Assert.StartsWith("state: Play", Run("PrepareGameStart"));
	}

	[Fact]
	public void MovingMatches()
	{
		Assert.EndsWith("middle:match bottom:empty", Run(Level1 + ",tap middle"));
		// A tap before the start is ignored, and an empty place takes nothing from an empty stack.
		string start = Run("PrepareGameStart,tap bottom");
		Assert.Contains("Stack : 0/1", start);
		Assert.EndsWith("top:match left:match right:match middle:match bottom:empty", start);
		// With the stack at its capacity of one, tapping top leaves that match on the field.
		string full = Run("tap middle,tap top");
		Assert.Contains("Stack : 1/1", full);
		Assert.EndsWith("top:match left:match right:match middle:empty bottom:empty", full);
		Assert.EndsWith("middle:match bottom:empty", Run("tap middle"));
	}

	[Fact]
	public void WinningUnlocksNextLevel()
	{
		Assert.StartsWith("state: Win", Run(Level1 + ",PrepareGameStart,tap middle,tap bottom"));
		Assert.Equal("inGamePanel gameCompletePanel", Shown());
		Assert.Equal("state: SelectLevel\ntexts: 1 | 2", Run("OpenLevelSelectPanel"));
	}

	[Fact]
	public void GoNextLevelLoadsNextWorldAfterLastLevel()
	{
		Assert.Contains("Level 2 | Stack : 1/2", Run(Level2));
		Assert.Contains("texts: Level 1 | Stack : 0/2 | Take every match off the field", Run("PrepareGameStart,tap center,GoNextLevel"));
		// after the last world's last level the same level loads again
		Assert.Contains("Take every match off the field", Run("PrepareGameStart,tap left,tap right,GoNextLevel"));
	}

	[Fact]
	public void EitherSolutionWinsAndUnnamedShapeIsNotChecked()
	{
		Assert.StartsWith("state: Win", Run(Level2 + ",PrepareGameStart,tap right"));
		Assert.StartsWith("state: Win", Run(Level2 + ",PrepareGameStart,tap center"));
		// Tapping left fills the stack to 2/2 and empties the field, which matches no answer;
		// spare appears in no answer, so moving its match doesn't block a win.
		Assert.StartsWith("state: Play", Run(Level2 + ",PrepareGameStart,tap left"));
		Assert.StartsWith("state: Win", Run(Level2 + ",PrepareGameStart,tap spare,tap center"));
	}
}
