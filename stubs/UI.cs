// Stand-in for Unity's UI and event types: a button that holds its pressed state and its click listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}
}

namespace UnityEngine.UI {
	public class Button : MonoBehaviour {
		bool pressed;
		public UnityEvent onClick = new UnityEvent ();

		/// True between OnPointerDown and OnPointerUp.
		protected bool IsPressed () => pressed;
		public virtual void OnPointerDown (PointerEventData eventData) => pressed = true;
		public virtual void OnPointerUp (PointerEventData eventData) => pressed = false;
	}
}
