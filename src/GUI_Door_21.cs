/*
 * Builds a door from two halves. Clicking left_ or right_ hides that button and puts the matching
 * key into the GUI_Ingame slot. Clicking Door while the action slot key code is "left" or "right"
 * shows that half. When both halves are showing, Update hides Door_temp and turns Door back into a
 * door-type button.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GUI_Door_21 : MonoBehaviour 
{
	public BaseButton Door;
	
	public GameObject Door_temp;
	
	
	public BaseButton left_;
	public BaseButton right_;
	
	public BaseButton left_key;
	public BaseButton right_key;
	
	public GameObject lefr_door;
	public GameObject right_door;
	// Use this for initialization
	void Start () 
	{
		Door.ButtonOpen = true;
		// Door begins as a plain button with OnClickDoor attached, so its clicks place key halves
		// instead of acting as a door.
		Door._buttonType = BaseButton.ButtonType.Default;
		Door.RegistrateClickListener(new ButtonClickEvent(OnClickDoor));
		
		left_.RegistrateClickListener(new ButtonClickEvent(OnClickLeft));
		  right_.RegistrateClickListener(new ButtonClickEvent(OnClickRight));
	}
	
	void OnClickLeft(BaseButton sender)
	{
		left_.gameObject.SetActive(false);
		
		GUI_Ingame.Instance.Slot_Add (left_key);
	}
	 void OnClickRight(BaseButton sender)
	 {
		 
		right_.gameObject.SetActive(false);
		 	GUI_Ingame.Instance.Slot_Add (right_key);
		
	 }
	

	void OnClickDoor(BaseButton sender)
	{
		Debug.Log ("Clickreload" );
		
		if (GUI_Ingame.Instance.ActionSlot_keyCode == "left")
		{
			lefr_door.SetActive(true);
		}
		
		if (GUI_Ingame.Instance.ActionSlot_keyCode == "right")
		{
			right_door.SetActive(true);
		}
		
	}
	// Update is called once per frame
	void Update () 
	{
		// Door_temp being active is the guard here: hiding it in this branch makes the branch run
		// once.
		if (lefr_door.activeInHierarchy && right_door.activeInHierarchy && Door_temp.activeInHierarchy)
		{
			Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			Door_temp.SetActive (false);
			
			Door._buttonType = BaseButton.ButtonType.Door;
			Door.RegistrateClickListener();
			Door.ButtonOpen = true;
		}
	}
}
