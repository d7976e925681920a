/*
 * Acts only while LevelManager reports this object as the active door. A positive PublicCount
 * starts the key's fall, and a full sideways tilt swaps the flame animation for the static fire
 * and opens the key.
 */
using UnityEngine;

public class GUI_Door_48 : MonoBehaviour {
	
	public UISprite Fire;
	public SpriteAnimation fire_animation;
	public BaseButton Key;
	private bool open = false;

	void Start () {
	
	}

	void Update () {
		if(LevelManager.Instance.DoorsAction == gameObject) {
			if(GUI_Ingame.Instance.PublicCount > 0) {
				open = true;
			}

			// The cast truncates, so only an x of at least 1 and below 2 in size counts: 0.99
			// gives 0, and 1.2 gives 1.
			if((int)Input.acceleration.x == 1 || (int)Input.acceleration.x == -1) {
				fire_animation.Auto_Play = false;
				fire_animation.gameObject.SetActive(false);
				Fire.gameObject.SetActive(true);
				Key.ButtonOpen = true;
			}

			if(Key != null) {
				// open stays latched, and the key falls 15 per frame down to -150.
				if(Key.gameObject.transform.localPosition.y > -150 && open) {
					Key.gameObject.transform.localPosition = new Vector3(Key.gameObject.transform.localPosition.x, Key.gameObject.transform.localPosition.y -15, Key.gameObject.transform.localPosition.z); 
				}
			}
		}
	}
}
