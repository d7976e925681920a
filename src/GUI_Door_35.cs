/*
 * Runs a three-ruby puzzle on shared slots. Start makes rubin2 and rubin3 use rubin1's slot list
 * and slot flags, so all three listeners work on one set. Each frame, Update zeroes the color
 * counts and marks every slot with no ruby on it as free. It then recolors each ruby within 10
 * units of a colored cap and counts the resulting sprite names. The door opens once there is one
 * red, one blue and one yellow ruby, the first three flags are all false, and the mouse button is
 * not held.
 */
using UnityEngine;

public class GUI_Door_35 : MonoBehaviour {
	
	public BaseButton Door;
	
	/// <summary>
	/// Per-frame counts of rubies whose sprite is blue, yellow or red; zeroed at the start of every
	/// Update.
	/// </summary>
	private int b;private int y;private int r;
	
	public Drag_Object_Listner rubin1;
	public Drag_Object_Listner rubin2;
	public Drag_Object_Listner rubin3;
	
	public GameObject _object;
	
	public GameObject Red_cap;
	public GameObject Blue_cap;
	public GameObject Yellow_cap;
	
	
	public System.Collections.Generic.List<GameObject>_tempGOs;
	public System.Collections.Generic.List<bool>_tempGOs_bool;
	
	void Start () 
	{
		// The lists are shared by reference, so a flag changed through any ruby is seen by all
		// three.
		_tempGOs = rubin1.tempGOs;
		_tempGOs_bool = rubin1.tempGOs_bool;
		
		rubin2.tempGOs = _tempGOs;
		rubin2.tempGOs_bool = _tempGOs_bool;
		
		rubin3.tempGOs = _tempGOs;
		rubin3.tempGOs_bool = _tempGOs_bool;
		
			
		Door.ButtonOpen = false;
	}
	
	private void ClearSlot(){
					// A slot is freed once no ruby stands on it.
					for(int a = 0; a<_tempGOs_bool.Count;a++){
					// Positions are matched exactly on x and y, so a ruby only near a slot does
					// not keep it taken. This method sets flags to true and never clears one.
					if(_tempGOs[a].transform.localPosition.x!=rubin1.transform.localPosition.x || _tempGOs[a].transform.localPosition.y!=rubin1.transform.localPosition.y){ 
					if(_tempGOs[a].transform.localPosition.x!=rubin2.transform.localPosition.x || _tempGOs[a].transform.localPosition.y!=rubin2.transform.localPosition.y){ 
					if(_tempGOs[a].transform.localPosition.x!=rubin3.transform.localPosition.x || _tempGOs[a].transform.localPosition.y!=rubin3.transform.localPosition.y){ 
					_tempGOs_bool[a] = true;
					}}}
					}
		}
	
	private void Detaction(GameObject GO){
		if(GO.transform.localPosition.x >=  Red_cap.transform.localPosition.x -10){ 
			if(GO.transform.localPosition.x <=  Red_cap.transform.localPosition.x +10){ 
				if(GO.transform.localPosition.y >= Red_cap.transform.localPosition.y -10){ 
					if(GO.transform.localPosition.y <=  Red_cap.transform.localPosition.y +10){
						((UISprite)GO.GetComponent("UISprite")).spriteName = "red";
					}
				}}
		}
		if(GO.transform.localPosition.x >=  Blue_cap.transform.localPosition.x -10){ 
			if(GO.transform.localPosition.x <=  Blue_cap.transform.localPosition.x +10){ 
				if(GO.transform.localPosition.y >= Blue_cap.transform.localPosition.y -10){ 
					if(GO.transform.localPosition.y <=  Blue_cap.transform.localPosition.y +10){
						((UISprite)GO.GetComponent("UISprite")).spriteName = "blue";
					}
					}}
		}
		if(GO.transform.localPosition.x >=  Yellow_cap.transform.localPosition.x -10){ 
			if(GO.transform.localPosition.x <=  Yellow_cap.transform.localPosition.x +10){ 
				if(GO.transform.localPosition.y >= Yellow_cap.transform.localPosition.y -10){ 
					if(GO.transform.localPosition.y <=  Yellow_cap.transform.localPosition.y +10){
						((UISprite)GO.GetComponent("UISprite")).spriteName = "yellow";
					}}}
		}
		
		// Color sticks: a ruby keeps the last cap color it touched and is counted by its current
		// sprite even when it is away from every cap.
		if(((UISprite)GO.GetComponent("UISprite")).spriteName == "yellow"){ y++;}
		if(((UISprite)GO.GetComponent("UISprite")).spriteName == "blue"){ b++;}
		if(((UISprite)GO.GetComponent("UISprite")).spriteName == "red"){ r++;}
	}
	
	bool key = false;
	
	void Update () 
	{
		// key tracks whether the left button is held, so the door does not open in the middle of a
		// drag.
		if(Input.GetMouseButtonDown(0)){ key = true;}
		if(Input.GetMouseButtonUp(0)){ key = false;}
		 r= 0;y= 0;b= 0;
		
		ClearSlot ();
		this.Detaction(rubin1.gameObject);
		this.Detaction(rubin2.gameObject);
		this.Detaction(rubin3.gameObject);
		// Indexes 0 to 2 need at least three slots. E.g. red, blue and yellow rubies give r=b=y=1,
		// while two reds give r=2 and the door stays closed.
		if(r==1 && b==1 && y==1 && !_tempGOs_bool[0] && !_tempGOs_bool[1] && !_tempGOs_bool[2] && !Door.ButtonOpen && !key){ 
			
			Door.ButtonOpen = true;
			Door.OpenDoor();
			_object.GetComponent<Animation>().Play();
		}
		
	}
}
