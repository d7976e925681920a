/*
 * Lights a fire when the Fire object is moved into a fixed area. Once the fire animation is no
 * longer auto-playing, the key's collider is enabled and the key falls.
 */
using UnityEngine;

public class GUI_Door_39 : MonoBehaviour {
	
	public SpriteAnimation _animation;
	public UISprite static_animation;
	public GameObject Key, Fire, Det;


	void Start () {
		Key.GetComponent<BoxCollider>().enabled = false;
	}

	private void FireDetaction() {
		// The area is x from -50 to 50 and y from -150 to 0, with every bound inclusive.
		if(Fire.transform.localPosition.x >= -50) {
			if(Fire.transform.localPosition.x <= 50) {
				if(Fire.transform.localPosition.y >= -150) {
					if(Fire.transform.localPosition.y <= 0) {
						static_animation.gameObject.SetActive(false);
						_animation.gameObject.SetActive(true);
						_animation.Auto_Play = true;
					}
				}
			}
		}
	}

	void Update () {
		FireDetaction();

		// The collider, disabled in Start, acts as a one-shot latch: this branch runs once, after
		// the static sprite is hidden and the animation has stopped auto-playing.
		if(Key != null && !static_animation.gameObject.activeInHierarchy && !_animation.Auto_Play && !Key.GetComponent<BoxCollider>().enabled) {
			Key.GetComponent<BoxCollider>().enabled = true;
			_animation.gameObject.SetActive(false);

		}
		if(Key != null && Key.GetComponent<BoxCollider>().enabled) {
			if(Key.transform.localPosition.y > -250) {
				// Falls 15 per frame until y is at most -250; z is forced to 0.
				Key.transform.localPosition = new Vector3(Key.transform.localPosition.x, Key.transform.localPosition.y -15, 0); 
			}
		}
	}
}
