/*
 * Button that also invokes its click listeners on every frame it is held pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PressedButton : Button {
	public PressedButton () {

	}

	public void Update () {
		if (IsPressed ()) {
			onClick.Invoke();
		}
	}
}
