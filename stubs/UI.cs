// Stand-in for Unity's UI (namespace UnityEngine.UI) and its event system's pointer handlers
// (namespace UnityEngine.EventSystems): nothing is drawn, the values are kept.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;

		public float fillAmount { get => fill; set => fill = Mathf.Clamp (value, 0, 1); }
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}
