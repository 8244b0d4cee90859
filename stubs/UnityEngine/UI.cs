// Stand-in for Unity's UI components: plain holders of what the scripts set, nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
		public bool raycastTarget = true;
	}

	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}
}
