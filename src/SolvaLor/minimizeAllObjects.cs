/*
 * Lets a Fire1 press on the object named MoreObjectsGenerator play a sound, destroy this object
 * and deactivate every GameObject whose name contains HandLevel.
 */
using UnityEngine;

namespace SolvaLor
{
	public class minimizeAllObjects : MonoBehaviour
	{
		public GameObject particle;
		public GameObject explosion;
		public AudioClip bombSound1;
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
			if (Input.GetButtonDown ("Fire1")) {
				GameObject cam = GameObject.Find ("Main Camera");
				Ray ray = cam.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
				RaycastHit hit; 
				// A hit counts only within 8 units and on a collider with a rigidbody.
				if (Physics.Raycast (ray, out hit, 8.0f) && hit.rigidbody) {
					if (hit.collider.name == "MoreObjectsGenerator") {
						startGenerate ();
					}
				}
			}
		}
	 
		public void startGenerate ()
		{		
			GameObject cam = GameObject.Find ("Main Camera");
			cam.GetComponent<AudioSource> ().PlayOneShot (bombSound1);
			GetComponent<Rigidbody> ().position = new Vector3 (GetComponent<Rigidbody> ().position.x, GetComponent<Rigidbody> ().position.y, 0);
			// Destroy is deferred to the end of the frame, so the search below still runs.
			Destroy (this.gameObject);
			// This also returns inactive objects and loaded prefabs.
			Object[] obj = Resources.FindObjectsOfTypeAll (typeof(GameObject)); 
			foreach (GameObject go in obj) {
				if (go.name.Contains ("HandLevel")) {
					go.SetActive (false);        
				}        
			}
		}

	}
}
