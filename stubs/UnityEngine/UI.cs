// Stand-in for Unity's UI: the parts of buttons and texts that the game's scripts set. Nothing is drawn.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Image image;
	}

	public class Text : Behaviour {
		public string text;
	}
}
