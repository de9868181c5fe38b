using UnityEngine;

public class PreLoader : MonoBehaviour {

	int zapusk;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("zapusk")) {
			zapusk = PlayerPrefs.GetInt ("zapusk");
			zapusk++;
			if (zapusk == 1) {
				PlayerPrefs.SetInt ("Blood", 1);
			}
			PlayerPrefs.SetInt ("zapusk", zapusk);

		} else {
			PlayerPrefs.SetInt ("zapusk", 0);
			PlayerPrefs.SetInt ("Blood", 0);
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
