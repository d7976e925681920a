/*
 * Opens a door when tilting the device raises a circle out of its slot. The circle starts 160
 * units below the slot, moves by 30 times the y tilt, and never moves below its start height. At a
 * height of 260 or more it locks in place and the door opens once.
 */
using UnityEngine;

public class GUI_Door_8 : MonoBehaviour {

	public BaseButton Door;
	public GameObject Slot;
	public GameObject Circle;
	private Vector3 StartPosition;
	private float Speed;
	private UISprite _sprite;
	private bool block;
	private bool firstUpdate=true;

	// Use this for initialization
	void Start () {
		block=false;
		Door.ButtonOpen=false;
		_sprite = (UISprite) Slot.GetComponent("UISprite");
		_sprite.MakePixelPerfect();

		Circle.transform.localPosition=new Vector3(Slot.transform.localPosition.x-45,Slot.transform.localPosition.y-160,Slot.transform.localPosition.z);
		_sprite = (UISprite) Circle.GetComponent("UISprite");
		_sprite.MakePixelPerfect();
		StartPosition=Circle.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {

		Speed=(30*Input.acceleration.y);

		if(Circle.transform.localPosition.y+Speed>StartPosition.y)
		{
			if(block!=true)
			{
			{
				Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x,Circle.transform.localPosition.y+Speed,Circle.transform.localPosition.z);
			}
			}
		}
		if(Circle.transform.localPosition.y>=260)
		{
			if(block!=true)
			{
				block=true;
				Door.OpenDoor();
				Door.ButtonOpen=true;
			}
		}
		// Start offsets the circle's x by -45; this first frame moves it onto the slot's x. Only
		// the y of StartPosition is used afterwards.
		if(firstUpdate==true)
		{
			Circle.transform.localPosition =new Vector3(Slot.transform.localPosition.x,Circle.transform.localPosition.y,Circle.transform.localPosition.z);
			_sprite = (UISprite) Circle.GetComponent("UISprite");
			_sprite.MakePixelPerfect();
			firstUpdate=false;
		}
	}
}
