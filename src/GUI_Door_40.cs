/*
 * Combines a fire check like door 39 with a timed button. Lighting the fire lets Box slide down; a
 * button press while Box is down breaks box_boss into three animated pieces and enables the key's
 * collider. The press opens a 0.9 second window, held in dange and closed by the dec coroutine.
 */
using UnityEngine;
using System.Collections;

public class GUI_Door_40 : MonoBehaviour {
	
	public SpriteAnimation _animation;
	public UISprite static_animation;
	public GameObject Key, Box, box_boss, box_1, box_2, box_3;
	public GameObject Fire, Det;
	public BaseButton button;
	public SpriteAnimation _animation_down;

	private bool dange = false, open = false;

	void Start () {
		Key.GetComponent<BoxCollider>().enabled = false;
		button.RegistrateClickListener(OnClickButton);
	}

	private void OnClickButton(BaseButton sender) {
		_animation_down.Auto_Play = true;
		_animation_down.Revers = false;
		dange = true;
		// dange stays true for 0.9 s, after which dec reverses the down animation and closes the
		// window.
		StartCoroutine(dec());
	}

	private IEnumerator dec() {
		yield return new WaitForSeconds(0.9f);
		_animation_down.ReversOn();
		dange = false;
	}

	private void FireDetaction() {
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
		// open latches once, when the static sprite is hidden and the fire animation has stopped;
		// afterwards Box falls 15 per frame until y is at most -200.
		if(!static_animation.gameObject.activeInHierarchy && !_animation.Auto_Play && !open) {
			open = true;
			_animation.gameObject.SetActive(false);

		}
		if(open) {
			if(Box.transform.localPosition.y > -200) {
				Box.transform.localPosition = new Vector3(Box.transform.localPosition.x, Box.transform.localPosition.y -15, 0); 
			}
		}

		if(open) {
			// Needs Box down and a click within the last 0.9 s. Enabling the key collider makes
			// this branch run only once.
			if(Box.transform.localPosition.y <= -200 && dange && !Key.GetComponent<BoxCollider>().enabled) {
				box_boss.SetActive(false);
				box_1.SetActive(true);
				box_1.GetComponent<Animation>().Play();
				box_2.SetActive(true);
				box_2.GetComponent<Animation>().Play();
				box_3.SetActive(true);
				box_3.GetComponent<Animation>().Play();
				Key.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
}
