using UnityEngine;
using System.Xml.Serialization;


public class AdsBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OprnUrl()
	{
		Application.OpenURL ("market://details?id=com.stickman.destruction.annihilation4");
	}

}
