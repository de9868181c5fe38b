/*
 * An abstract MonoBehaviour base that adds the public play flag.
 */
using UnityEngine;

public abstract class IGameManager : MonoBehaviour {

	public bool play;
}
