/*
 * Deactivates its own GameObject when HideGO is called.
 */
using UnityEngine;

public class TextRewVideo : MonoBehaviour {

	public void HideGO()
	{
		gameObject.SetActive (false);
	}
}
