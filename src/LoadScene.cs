/*
 * Loads the named scene through SceneManager in single mode, which unloads the scenes currently
 * open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {
	public void LoadSceneName(string sceneName){
		SceneManager.LoadScene(sceneName);
	}
}
