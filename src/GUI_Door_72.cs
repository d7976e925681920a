/*
 * Pressing Lever plays its animation and activates the Box spring. When Boom's detector reports a
 * tag, the boom animation plays once. After it stops, the door opens if the animation object's own
 * detector reports a tag.
 */
using UnityEngine;

public class GUI_Door_72 : MonoBehaviour {

	public BaseButton Door;
	public BaseButton Lever;
	public Spring Box;
	public DetactionOb Boom;
	public SpriteAnimation boom_animation;
	bool temp;
	bool temp2;
	// Use this for initialization
	void Start () {
		Lever.RegistratePressListener(PressLever);
	}
	
	private void PressLever(BaseButton sender)
	{
		
		((SpriteAnimation)Lever.gameObject.GetComponent("SpriteAnimation")).Auto_Play = true;
	
		Box.activ = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Boom.enter_tag && !temp)
		{
			temp = true;
			boom_animation.Auto_Play = true;
			
		}
		
		if (temp && !boom_animation.Auto_Play)
		{
			
			if (((DetactionOb)boom_animation.gameObject.GetComponent("DetactionOb")).enter_tag)
			{
				temp2 = true;
				Door.OpenDoor();
				
				Door.ButtonOpen = true;
			}
			temp = false;
		}
		
	}
}
