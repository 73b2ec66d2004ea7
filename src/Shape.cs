using UnityEngine;

// One place for a match: on the game field, in the stack or in a solution.
public class Shape : MonoBehaviour
{
	// the match, active while a match lies here
	public Transform match;
	public bool HasMatchStick;
	// whether the player may move it
	public bool CanMoving = true;

	// The colour doesn't matter, only whether both hold a match or both don't.
	public bool Equals(Shape other)
	{
		return HasMatchStick == other.HasMatchStick;
	}

	// A tap: a match goes into the stack, an empty place takes the stack's last match.
	void OnMouseDown()
	{
		if (GameplayManager.Instance.gameState != GameState.Play || !CanMoving)
			return;

		LevelData levelData = GetComponentInParent<LevelData>();
		if (HasMatchStick)
			levelData.AddMatchToStack(this, match);
		else
			levelData.RemoveMatchFromStack(this);
	}
}
