/*
 * Watches for this body touching layer 11 while both of the first two ChassisConnect parts under
 * its parent are off the ground. Once that has lasted over one second, it asks CamEffect to play
 * its black screen. A coroutine here also ramps a Grayscale effect's offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TracktorMenu : MonoBehaviour {

	public bool isFly;
	public ChassisConnect[] _chassis;

	bool _onGround;


	// Use this for initialization
	void Start () {
		// Needs at least two ChassisConnect components under the parent, since Update indexes 0
		// and 1.
		_chassis = gameObject.transform.parent.gameObject.GetComponentsInChildren<ChassisConnect> ();	
	}
	
	bool resp;
	float tmpTimer;
	// Update is called once per frame
	void Update () {
		if (_onGround == true && _chassis [0]._onGround == false && _chassis [1]._onGround == false) {
			isFly = true;
			tmpTimer += 1f * Time.deltaTime;
		} else {
			isFly = false;
			tmpTimer = 0f;
		}

		// resp limits this to one call per lifetime.
		if (isFly == true && tmpTimer > 1f && resp == false) {			
			FindObjectOfType<CamEffect> ().PlayScreenBlack (gameObject);
			resp = true;
		}
	}

	void OnCollisionEnter2D(Collision2D coll){if (coll.gameObject.layer == 11) {_onGround = true;}}
	void OnCollisionExit2D(Collision2D coll){if (coll.gameObject.layer == 11) {_onGround = false;}}



	void PlayScreenBlack()
	{
		StartCoroutine (ScreenBlack ());
	}
	IEnumerator ScreenBlack()
	{		
		Grayscale _gray = FindObjectOfType<Grayscale> ();
		for (float i = -1.1f; i < 1.1f; i += 0.1f) {
			// The offset goes from 0.1 at i = -1.1 down to about -1 near i = 0 and back, over
			// about 22 steps 0.01 s apart.
			_gray.rampOffset = (1f - Mathf.Abs (i)) * -1f;
			yield return new WaitForSeconds (0.01f);
		}
	}
	
}
