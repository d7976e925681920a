/*
 * Opens a box when Fire is moved within 50 of the origin on both axes. After the box animation
 * stops auto-playing, it opens the key and lets it fall.
 */
using UnityEngine;

public class GUI_Door_47 : MonoBehaviour {
	
	public SpriteAnimation Box;
	public BaseButton Key;
	public GameObject Fire;
	private bool open = false;

	void Start () {
	
	}

	void Update () {
		if(Fire.transform.localPosition.x >= -50) {
			if(Fire.transform.localPosition.x <= 50) {
				if(Fire.transform.localPosition.y >= -50) {
					if(Fire.transform.localPosition.y <= 50) {
						open = true;
						Box.Auto_Play = true;
					}
				}
			}
		}

		// open is never cleared, so the key opens as soon as Box's Auto_Play is false after the
		// fire was placed.
		if(open) {
			if(!Box.Auto_Play && !Key.ButtonOpen) {
				Key.ButtonOpen = true;
			}
		}

		if(Key != null) {
			// Falls 15 per frame until y is at most -150.
			if(Key.gameObject.transform.localPosition.y > -150 && Key.ButtonOpen) {
				Key.gameObject.transform.localPosition = new Vector3(Key.gameObject.transform.localPosition.x, Key.gameObject.transform.localPosition.y -15, Key.gameObject.transform.localPosition.z); 
			}
		}
	}
}
