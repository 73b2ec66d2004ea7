/// <summary>
/// Phases of the game, from the main menu to a won level.
/// </summary>
public enum GameState
{
	MainMenu,
	SelectWorld,
	SelectLevel,
	PrepareGame,
	Play,
	Win
}
