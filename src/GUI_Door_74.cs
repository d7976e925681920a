/*
 * Runs a tilt-and-drag puzzle whose per-frame logic acts only while
 * LevelManager.Instance.DoorsAction is this object. A circle starts in a slot. Clicking it while
 * the spring button Btn1 is active kicks it upward, and it sinks back 2 units a frame while it
 * sits at its start x. Tilting moves and spins it sideways only after a strong tilt has been seen
 * and while it stays in a 190–230 height band. Once it passes x = -200 it leaves the slot, becomes
 * draggable and falls when released. Resting within 50 units of Stone_circle while Btn1's spring
 * is active opens the door once.
 */
using UnityEngine;

public class GUI_Door_74 : MonoBehaviour {

	public BaseButton Door;
	public BaseButton	Circle_btn;
	public GameObject Circle;
	public GameObject Stone_circle;
	public GameObject end;
	private bool temp=true;
	public BaseButton Btn1;
	private bool	press	=	false;
	private Spring spring_1;
	private bool firstUpdate=true;
	private bool blockF = true;
	public bool block = true;
	private int speed_y;
	private float speed_x;
	private Vector3 startposition_circle;
	private Vector3 startposition_line;
	public bool slot_position=true;
	private UISprite _sprite;
	private UIDragObject _drag;

	private bool OpenDragCircle=false;

	private bool	mouseHeld;
	// Use this for initialization
	void Start () {
		
		Btn1.RegistratePressListener(PressBnt1);
		spring_1	=	(Spring) Btn1.gameObject.GetComponent("Spring");
		Circle_btn.RegistrateClickListener(OnClickCircle_btn);
		startposition_circle=Circle.transform.localPosition;
	}
	
	void PressBnt1(BaseButton sender)
	{
		spring_1.activ=false;
		press=true;
	}

	void OnClickCircle_btn(BaseButton sender)
	{
		if(slot_position==true && spring_1.activ==true)
		{
			// The slot branch below consumes this kick once: it adds the value to the circle's
			// height and then sets it back to zero.
			speed_y=70;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(LevelManager.Instance.DoorsAction==gameObject)
		{

			if (Input.GetMouseButtonDown(0))
			{
				mouseHeld=true;
			}
			if (Input.GetMouseButtonUp(0))
			{
				mouseHeld=false;
				// Releasing the mouse resumes Btn1's spring only after it has been pressed, and
				// only while the spring does not report its end.
				if(press==true)
				{
					if(spring_1.OnEnd()!=true)
					{
				spring_1.activ=true;
					}
				}
			}

			speed_x=(10*Input.acceleration.x);
			// A tilt reading above 0.5 gives speed_x above 5, which clears blockF for good, since
			// this class never sets it back to true.
			if(speed_x>5)
			{
							blockF=false;
			}
				if(Circle.transform.localPosition.x+speed_x<400)
				{
					if(Circle.transform.localPosition.x+speed_x>-400)
					{
			if(block==true)					
			{

				if(mouseHeld!=true)
				{
				if(blockF!=true)
				{
		
				
			Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x+speed_x,Circle.transform.localPosition.y,Circle.transform.localPosition.z);
			
		Circle.transform.localEulerAngles = new Vector3(Circle.transform.localEulerAngles.x,Circle.transform.localEulerAngles.y,Circle.transform.localEulerAngles.z+(-speed_x));
				}
			}
			}
			}
			}

			if(spring_1.activ!=true)
			{
		// While Btn1's spring is paused, its height is held between end and Stone_circle.
		if(Btn1.transform.localPosition.y>Stone_circle.transform.localPosition.y)
			{
				Btn1.transform.localPosition =new Vector3(Btn1.transform.localPosition.x,Stone_circle.transform.localPosition.y,Btn1.transform.localPosition.z);
			}
			if(Btn1.transform.localPosition.y<end.transform.localPosition.y)
			{
				Btn1.transform.localPosition =new Vector3(Btn1.transform.localPosition.x,end.transform.localPosition.y,Btn1.transform.localPosition.z);
			}

			}

			if(slot_position==true)
			{
			if(Circle.transform.localPosition.y>190)
			{
				if(Circle.transform.localPosition.y<230)
				{
					block=true;
				}
			}
			// A height of exactly 190 or 230 matches neither test, so block keeps its value from
			// the previous frame.
			if(Circle.transform.localPosition.y<190 || Circle.transform.localPosition.y>230)
			{
				block=false;
			}
			// The height is clamped before speed_y is added, so a kick starts from the resting
			// height; the 320 cap after it bounds the kick.
			if(Circle.transform.localPosition.y<startposition_circle.y)
			{
				Circle.transform.localPosition=startposition_circle;
			}
			{
			Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x,Circle.transform.localPosition.y+speed_y,Circle.transform.localPosition.z);
			}
				speed_y=0;
				if(Circle.transform.localPosition.y>(startposition_circle.y+320))
				{
					Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x,startposition_circle.y+320,Circle.transform.localPosition.z);
				}
				if(Circle.transform.localPosition.y>startposition_circle.y)
				{
					if(Circle.transform.localPosition.x==startposition_circle.x)
					{
					Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x,Circle.transform.localPosition.y-2,Circle.transform.localPosition.z);
					}
				}

				// Movement to the left of the start x is always undone. Movement to the right is
				// undone unless blockF is false or block is true.
				if(Circle.transform.localPosition.x<startposition_circle.x)
				{
					{
					Circle.transform.localPosition =new Vector3(startposition_circle.x,Circle.transform.localPosition.y,Circle.transform.localPosition.z);
					}
				}
				
				if(Circle.transform.localPosition.x>startposition_circle.x)
			{
					if(blockF==true)
					{
				if(block!=true)
				{
					Circle.transform.localPosition =new Vector3(startposition_circle.x,Circle.transform.localPosition.y,Circle.transform.localPosition.z);
				}
					}
			}
				// Once the circle is right of -200, the slot phase ends, because this class never
				// sets slot_position back to true. From then on UIDragObject moves the circle.
				if(Circle.transform.localPosition.x>-200)
				{
					slot_position=false;
					OpenDragCircle=true;
					_drag=(UIDragObject) Circle.GetComponent("UIDragObject");
					_drag.enabled=true;
					
				}

			}

			if(OpenDragCircle==true)
			{
				// While not held and higher than 50 units below Circle_btn, the circle drops 5
				// units a frame.
				if(Circle.transform.localPosition.y>(Circle_btn.gameObject.transform.localPosition.y-50))
				{


				if(mouseHeld!=true)
				{
				{
					Circle.transform.localPosition =new Vector3(Circle.transform.localPosition.x,Circle.transform.localPosition.y-5,Circle.transform.localPosition.z);
				}
				}
				}
				
				// This is a 100-by-100 box centred on Stone_circle. Inside it, with the spring
				// active, the circle snaps to the stone and spins 5 degrees a frame.
				if(Circle.transform.localPosition.x>=(Stone_circle.transform.localPosition.x-50))
					{
						if(Circle.transform.localPosition.x<=(Stone_circle.transform.localPosition.x+50))
						{
							if(Circle.transform.localPosition.y>=(Stone_circle.transform.localPosition.y-50))
							{
								if(Circle.transform.localPosition.y<=(Stone_circle.transform.localPosition.y+50))
								{
					if(spring_1.activ==true)
							{

						        // ButtonOpen guards OpenDoor so the door opens only once.
						        if(!Door.ButtonOpen)
							    {
							       Door.OpenDoor();
							       Door.ButtonOpen=true;
							    }
								Circle.transform.localPosition =Stone_circle.transform.localPosition;
								Circle.transform.localEulerAngles = new Vector3(Circle.transform.localEulerAngles.x,Circle.transform.localEulerAngles.y,Circle.transform.localEulerAngles.z+5);
							}
								}
							}
						}
					}

			}


		}
	}
}
