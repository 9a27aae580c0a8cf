// Stand-in for the Unity engine's UI components: no rendering, only the members that the game's
// scripts call.
namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float alpha = 1;

		// Nothing is drawn, so the fade ends at once at the alpha that it fades to.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			this.alpha = alpha;
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
