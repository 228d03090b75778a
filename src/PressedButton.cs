using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PressedButton : Button {
	/// <summary>
	/// Fires once per frame while held, so repeat rate follows frame rate.
	/// </summary>
	public PressedButton () {

	}

	public void Update () {
		if (IsPressed ()) {
			onClick.Invoke();
		}
	}
}
