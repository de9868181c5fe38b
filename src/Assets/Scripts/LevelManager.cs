/*
 * Spawns the level prefab at the saved index and remembers the choice.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject[] levels;
	GameObject _level;
	public int curLevel;
	// Use this for initialization
	void Start () {
	}
	void Awake()
	{
		// Without a saved key, curLevel keeps its Inspector value.
		if (PlayerPrefs.HasKey ("curLevel")) {
			curLevel = PlayerPrefs.GetInt ("curLevel");
		}
		AddLevel (curLevel);
	}

	public void AddLevel(int _count)
	{		
		// Only one level instance exists: the previous one is destroyed first, and _count must be
		// a valid index into levels.
		if (_level != null) {
			Destroy (_level.gameObject);
		}		
		_level = Instantiate (levels[_count]);	
		_level.transform.position = new Vector3 (0f, 0f, 0f);
		PlayerPrefs.SetInt ("curLevel", _count);
	}

	// Update is called once per frame
	void Update () {
	}
}
