// Stand-in for Unity's UI (UnityEngine.UI): Text, Image and InputField hold what the scripts set; nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite overrideSprite;
	}

	public class InputField : Behaviour {
		public string text { set => GetComponentInChildren<Text>().text = value; }
		public void Select() { }
	}
}
