/*
 * A one-shot trigger that reveals a hidden target when a layer 9 collider enters it, optionally
 * replacing the target with a new enemy.
 */
using UnityEngine;

public class TriggerAddEnemy : MonoBehaviour {

	public GameObject _target;
	float timer01;
	bool off;
	public bool _on_start_trigger;
	public bool _is_instantiate;
	[SerializeField]
	GameObject _enemy;
	bool isActivateTrigger;
	Transform[] t;
	BoxCollider2D _box2d;

	void Awake()
	{
		// The target is hidden in Awake or in Start, depending on _on_start_trigger.
		if (_on_start_trigger == false) {
			_target.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		if (_on_start_trigger == true) {
			_target.SetActive(false);
		}
	}

	void OnChildren(bool _on)
	{		
		for (int i = 0; i < t.Length; i++) {
			if (t [i].transform != _target.transform && t[i].GetComponent<Rigidbody2D> () != null) {
				t [i].GetComponent<Rigidbody2D> ().simulated = _on;
			}				
		}
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.layer == 9) {		
			// Fires once; if _target is null, nothing happens and the trigger stays armed.
			if (isActivateTrigger == true) {
				return;
			}
			if (_target != null) {
				_target.SetActive (true);
				isActivateTrigger = true;

				if (_is_instantiate == true) {
					GameObject _newE = Instantiate (_enemy);
					_newE.transform.position = _target.transform.position;
					// Random.Range with ints excludes 360, so the rotation is 0 to 359 degrees.
					_newE.transform.Rotate (0f, 0f, Random.Range (0, 360));
					Destroy (_target.gameObject);
				}

				Destroy (_box2d);
				// Removing this component ends all further trigger handling.
				Destroy (this);
			}
		}
	}
}
