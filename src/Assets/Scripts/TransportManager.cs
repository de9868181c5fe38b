/*
 * Spawns the selected vehicle prefab at the origin and saves the choice.
 */
using UnityEngine;

public class TransportManager : MonoBehaviour {
	public GameObject[] transport;
	[HideInInspector]
	public GameObject curCar;
	public int curPlayer;

	void Awake()
	{
		if (PlayerPrefs.HasKey ("curPlayer")) {
			curPlayer = PlayerPrefs.GetInt ("curPlayer");
		}
		// Creates the vehicle in Awake, using the saved "curPlayer" or else the Inspector value.
		if (curCar == null) {
			AddCar (curPlayer);
		}

	}
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void AddCar(int count)
	{		
		if (curCar != null) {
			Destroy (curCar.gameObject);
		}
		// AddCar resets "curPose" to 0; AddCarPose leaves it alone and also leaves the curPlayer
		// field unchanged, only saving the index.
		PlayerPrefs.SetInt ("curPose", 0);
		GameObject _car = Instantiate (transport[count]);	
		_car.transform.position = new Vector3 (0f, 0f, 0f);
		curCar = _car;
		PlayerPrefs.SetInt ("curPlayer", count);
		curPlayer = count;
	}

	public void AddCarPose(int count)
	{

		if (curCar != null) {
			Destroy (curCar.gameObject);
		}
		GameObject _car = Instantiate (transport [count]);		
		_car.transform.position = new Vector3 (0f, 0f, 0f);
		curCar = _car;
		PlayerPrefs.SetInt ("curPlayer", count);

	}
}
