/*
 * Opens the door once four locks have each been clicked while the active slot holds their matching
 * key code. On a match, each handler plays that lock's animation, empties the slot and adds one to
 * count; Update watches count.
 */
using UnityEngine;

public class GUI_Door_41 : MonoBehaviour {
	
	public BaseButton Door, Lock1, Lock2, Lock3, Lock4;
	public int count = 0;

	void Start () {
		Lock1.RegistrateClickListener(OnLockRed);
		Lock2.RegistrateClickListener(OnLockGreen);
		Lock3.RegistrateClickListener(OnLock);
		Lock4.RegistrateClickListener(OnLockBlue);
	}

	private void OnLockRed (BaseButton sender) {
		Debug.Log(""+GUI_Ingame.Instance.ActionSlot_keyCode);
		// The match is an exact string comparison; any other key code only logs and leaves
		// everything unchanged.
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key_red") {
			Lock1.GetComponent<Animation>().Play();
			GUI_Ingame.Instance.ActivSlot.ResetSlot();
			count += 1;
		}
	}

	private void OnLockGreen (BaseButton sender) {
		Debug.Log(""+GUI_Ingame.Instance.ActionSlot_keyCode);
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key_green") {
			Lock2.GetComponent<Animation>().Play();
			GUI_Ingame.Instance.ActivSlot.ResetSlot();
			count += 1;
		}
	}

	private void OnLock (BaseButton sender) {
		Debug.Log(""+GUI_Ingame.Instance.ActionSlot_keyCode);
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key41") {
			Lock3.GetComponent<Animation>().Play();
			GUI_Ingame.Instance.ActivSlot.ResetSlot();
			count += 1;
		}
	}

	private void OnLockBlue (BaseButton sender) {
		Debug.Log(""+GUI_Ingame.Instance.ActionSlot_keyCode);
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key_blue") {
			Lock4.GetComponent<Animation>().Play();
			GUI_Ingame.Instance.ActivSlot.ResetSlot();
			count += 1;
		}
	}

	void Update () {
		// Only a count of exactly 4 opens the door, and ButtonOpen is then set again on every
		// frame.
		if(count == 4) {
			Door.ButtonOpen = true;
		}
	}
}
