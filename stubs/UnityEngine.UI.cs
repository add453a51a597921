// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the parts of them
// that the game's scripts call.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text; }
	public class Image : Graphic { }
	public class Slider : Behaviour { public float value; }

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}
