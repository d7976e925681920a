/*
 * Breaks a box open when it is clicked while the action slot holds key_handler: its sprite is
 * hidden, and every part is shown and animated.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Door_43 : MonoBehaviour {
	
	public BaseButton Door, Box;
	public List<GameObject> Parts = new List<GameObject>();
	public GameObject _sprite;

	void Start () {
		Box.RegistrateClickListener(OnClickBox);
	}

	private void OnClickBox(BaseButton sender) {
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key_handler") {
			_sprite.SetActive(false);
			for(int a =0; a < Parts.Count; a ++) {
				Parts[a].SetActive(true);
				Parts[a].GetComponent<Animation>().Play();
				// The collider is disabled inside the loop, so an empty Parts list leaves the box
				// clickable.
				Box.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	void Update () {
	
	}
}
