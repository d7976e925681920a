/*
 * Runs a color-slot puzzle. Clicking a slot paints it with the color that matches the selected
 * action slot's key code. When the slots read red, violet and yellow in that order, the key object
 * appears and plays its animation once. Clicking TempDoor with key37 selected opens the door and
 * hides TempDoor and all three slots.
 */
using UnityEngine;

public class GUI_Door_37 : MonoBehaviour {
	
	public BaseButton Door;
	
	public BaseButton Slot1;
	public BaseButton Slot2;
	public BaseButton Slot3;
	
	public GameObject Key;
	
	public BaseButton TempDoor;
	
	void Start () 
	{
			Slot1.RegistrateClickListener(OnClickSlot1);
			Slot2.RegistrateClickListener(OnClickSlot2);
			Slot3.RegistrateClickListener(OnClickSlot3);
			TempDoor.RegistrateClickListener(OnClickTDoor);
	}
	private bool temp = false;
	
	void OnClickTDoor(BaseButton sender){
		if(GUI_Ingame.Instance.ActionSlot_keyCode == "key37"){
			Door.ButtonOpen = true; 
			TempDoor.gameObject.SetActive(false);
			Slot1.gameObject.SetActive(false);
			Slot2.gameObject.SetActive(false);
			Slot3.gameObject.SetActive(false);
		}
	}
	
	void OnClickSlot1(BaseButton sender){
		this.OnClickSpots(Slot1.gameObject);
	}
	
	void OnClickSlot2(BaseButton sender){
		this.OnClickSpots(Slot2.gameObject);
	}
	
	void OnClickSlot3(BaseButton sender){
		this.OnClickSpots(Slot3.gameObject);
	}
	
	void OnClickSpots(GameObject go){
		
		
		// Any other key code leaves the slot unchanged, and a painted slot can be repainted at any
		// time.
		switch(GUI_Ingame.Instance.ActionSlot_keyCode){
		
		case "key37_r":
		((UISprite)go.GetComponent("UISprite")).spriteName = "red_spot";
		break;
		
		case "key37_v":
		((UISprite)go.GetComponent("UISprite")).spriteName = "violet_spot";
		break;
		
		case "key37_y":
		((UISprite)go.GetComponent("UISprite")).spriteName = "yellow_spot";
		break;
		
		}
	}
	
	private void DetactionColor(){
		// temp makes the key appear only once, and the check stops once the door is open.
		if(!Door.ButtonOpen && ((UISprite)Slot1.GetComponent("UISprite")).spriteName == "red_spot" &&
		((UISprite)Slot2.GetComponent("UISprite")).spriteName == "violet_spot" && 
		((UISprite)Slot3.GetComponent("UISprite")).spriteName == "yellow_spot" && !temp)
		{
			temp = true;
			Key.gameObject.SetActive(true);
			Key.gameObject.GetComponent<Animation>().Play();
		}
	}
	
	void Update () 
	{
		this.DetactionColor();
	}
}
