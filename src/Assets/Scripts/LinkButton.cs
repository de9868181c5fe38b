/*
 * When clicked, opens the configured URL, whichever Types value is set.
 */
using UnityEngine;
using System.Xml.Serialization;


public class LinkButton : MonoBehaviour
{

	public string URL;
	public Types type;

	public enum Types {
		LikeButton = 0,
		FB_Button = 1,
		
	}

	void Awake()
	{

	}

	public void OnClick()
	{
		if (type == Types.LikeButton) {
		}
		Application.OpenURL (URL);
	}

}
