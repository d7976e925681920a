using UnityEngine;

public class GUI_Door_9 : MonoBehaviour {

	public BaseButton Door;
	// Use this for initialization
	void Start () {
		Door.ButtonOpen=false;
	// Resets the shared counter the in-game GUI bumps. The door opens after more than 3.
	GUI_Ingame.Instance.PublicCount=0;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GUI_Ingame.Instance.PublicCount>3)
		{
			LevelManager.Instance.OpenDoor=true;
			Door.ButtonOpen=true;
		}
	}
}
