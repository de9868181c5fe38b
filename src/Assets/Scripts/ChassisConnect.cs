/*
 * Sets _onGround while a collision with a layer-11 object lasts, and clears it on exit.
 */
using UnityEngine;

public class ChassisConnect : MonoBehaviour {

	public bool _onGround;

	void OnCollisionEnter2D(Collision2D coll){if (coll.gameObject.layer == 11) {_onGround = true;}}
	void OnCollisionExit2D(Collision2D coll){if (coll.gameObject.layer == 11) {_onGround = false;}}
}
