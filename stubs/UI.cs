// Stand-in for Unity's UI (UnityEngine.UI, with Canvas): the components the scripts read and set. Nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour { }
	public class ScrollRect : Behaviour { }
}
