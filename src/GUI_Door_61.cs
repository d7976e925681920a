/*
 * Each door click advances the door sprite until the limit, then hides it and turns the button
 * into a next-level button. Clicking the ice lowers it 20 units a frame toward det, and reaching
 * det turns the fire off and opens the key.
 */
using UnityEngine;

public class GUI_Door_61 : MonoBehaviour
{

	public SpriteAnimation Door;
	public BaseButton _door;
	public GameObject det;
	public FireBig_ fire;
	public BaseButton Key;
	public BaseButton ices;
	bool temp;
	public int count = 1;

	void Awake()
	{
		// Overrides the field default, so clicks at count 2 to 4 advance the sprite and the fourth
		// click switches the button.
		count = 2;
		_door.RegistrateClickListener (OnClickDoor);
		ices.RegistrateClickListener (OnClickIce);
	}
     
	void OnClickIce(BaseButton sender)
	{
		temp = true;
	}

	void OnClickDoor(BaseButton sender)
	{
		if (count < 5) {
			Debug.Log ("count++" + count);
			Door.NextSprite ();
			count++;
		} else {
			Debug.Log ("Next");
			Door.gameObject.SetActive (false);
			_door._buttonType = BaseButton.ButtonType.nextLevel;
			_door.RegistrateClickListener ();
			_door.ButtonOpen = true;
		}
	}

	void Update()
	{
		if (temp) {
			if (ices.transform.localPosition.y > det.gameObject.transform.localPosition.y) {
				ices.transform.localPosition = new Vector3 (ices.transform.localPosition.x,
					ices.transform.localPosition.y - 20, ices.transform.localPosition.z);
			}
		}
		// This runs every frame even before the ice is clicked.
		if (ices.transform.localPosition.y <= det.gameObject.transform.localPosition.y) {
			fire.OffFire ();
			Key.ButtonOpen = true;
		}
	}
}
