using UnityEngine;

public static class Utils
{
	// Destroys every child of the container, the last first.
	public static void ClearChildTransforms(Transform container)
	{
		for (int i = container.childCount - 1; i >= 0; i--)
		{
			Object.DestroyImmediate(container.GetChild(i).gameObject);
		}
	}
}
