using UnityEngine;

public class CamEffect : MonoBehaviour {

	// the black-screen fade of the Grayscale beside it, as the vehicle's ScreenBlack plays it
	public void PlayScreenBlack(GameObject _vehicle)
	{
		// Every component on _vehicle with a PlayScreenBlack method runs it.
		_vehicle.SendMessage ("PlayScreenBlack");
	}
}
