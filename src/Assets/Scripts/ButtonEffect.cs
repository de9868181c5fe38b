/*
 * Gives a UI element press feedback by scaling its RectTransform to 95% on pointer down and back
 * to full size on pointer up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour {

	RectTransform r_tform;
	Button button;

	// Use this for initialization
	void Start () {
		r_tform = GetComponent<RectTransform>();
	}

	public void onPointerDown() {
		// The RectTransform is cached in Start, so these handlers rely on Start having run.
		r_tform.localScale = Vector3.one * 0.95f;
	}
	public void onPointerUp() {
		r_tform.localScale = Vector3.one;
	}
}
