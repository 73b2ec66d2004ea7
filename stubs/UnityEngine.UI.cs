// Stand-in for the engine's UI: a Text holds its text, and nothing draws it.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
