// Stand-in for Unity's UI and scene management: not Unity, only the members that src/ calls. Nothing is
// drawn; the host reads these to print what a player would see.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

		/// <summary>
		/// Takes effect at the end of the frame; statics survive.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadAtEndOfFrame(sceneBuildIndex);
	}
}
