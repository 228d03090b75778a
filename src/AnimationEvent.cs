/*
 * Plays an optional pop-up sound when enabled; TapFish starts the PopOut animation and plays an
 * optional pop-out sound.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	public AudioClip PopUpSound;
	public AudioClip PopOutSound;

	void OnEnable() {
		if(PopUpSound != null) {
			this.GetComponent<AudioSource> ().PlayOneShot (PopUpSound);
		}
	}

	/// <summary>
	/// Destroys the whole game object, not just this component.
	/// </summary>
	public void DestroyeObject() {
		Destroy(this.gameObject);
	}

	public void TapFish() {
		this.GetComponent<Animator>().SetTrigger("PopOut");

		if(PopOutSound != null) {
			this.GetComponent<AudioSource> ().PlayOneShot (PopOutSound);
		}
	}
}
