/*
 * Loads the build scene at sceneIndex when LoadLevel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lvlButton : MonoBehaviour {

	public Image[] starImages;
	public Image lockedImage;

	public int sceneIndex;

	public void LoadLevel() {
		SceneManager.LoadScene (sceneIndex);
	}
}
