/*
 * Opens the door once through OpenButton and nudges the stone right on each click. Awake clears
 * the shared OpenDoor flag, and Start closes the door before the clicks are wired.
 */
using UnityEngine;

public class GUI_Door_5 : MonoBehaviour {
	
	public BaseButton Door, Stone, OpenButton;
	public GameObject _stone;

	void Awake () {
		LevelManager.Instance.OpenDoor = false;
	}

	void Start () {
		Door.ButtonOpen = false;
		
		Stone.RegistrateClickListener(OnClickStone);
		OpenButton.RegistrateClickListener(OnClickOpenButton);
	}

	private void OnClickStone(BaseButton sender) {
		// Each click moves the stone 10 to the right, and nothing limits how far it goes.
		Stone.gameObject.transform.localPosition = new Vector3(Stone.gameObject.transform.localPosition.x + 10, Stone.gameObject.transform.localPosition.y, Stone.gameObject.transform.localPosition.z);
	}

	private void OnClickOpenButton(BaseButton sender) {
		// The shared flag makes this run once; the button is disabled before the door opens.
		if(!LevelManager.Instance.OpenDoor) {
			LevelManager.Instance.OpenDoor = true;
			OpenButton.ButtonOpen = false;
			Door.OpenDoor();
			Door.ButtonOpen = true;
		}
	}



	void Update () {
	
	}
}
