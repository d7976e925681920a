/*
 * Runs a three-stage tilt puzzle, and all of it runs only while this level is
 * LevelManager.Instance.DoorsAction. First, clicks on Circle_btn lift Circle above Stone, and
 * while Circle's height is between 190 and 230 a device tilt moves it sideways. Past x -200 Circle
 * leaves this slot stage and becomes draggable, and it sinks 5 units per frame whenever the mouse
 * button is up. Dropping it within 50 units of Stone_circle opens Door once and parks Circle
 * there, spinning. The last block does the first-frame setup of anchors and rest positions.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GUI_Door_25 : MonoBehaviour 
{
	public BaseButton Door;
	public BaseButton Circle_btn;
	
	public GameObject Circle;
	public GameObject Stone;
	public GameObject Stone_circle;
	
	private UIAnchor _ancor;
	
	
	private int speed_y;
	private float speed_x;
	
	public bool block = true;
	
	public bool slot_position = true;
	
	
	private Vector3 startposition_circle;
	private Vector3 startposition_line;
	
	private UISprite _sprite;

	
	bool firstUpdate = true;
	
	private bool blockF = true;
	
	
	private UIDragObject _drag;
	private bool OpenDragCircle;
	// Use this for initialization
	void Start () 
	{
		Door.ButtonOpen = false;
		Circle_btn.ButtonOpen = true;
		Circle_btn.RegistrateClickListener(new ButtonClickEvent(OnClickCircle_btn));
	}
	
	
	/// <summary>
	/// Clicks count only during the slot stage; once slot_position is cleared, the button does
	/// nothing here.
	/// </summary>
	void OnClickCircle_btn(BaseButton sender)
	{
		if (slot_position == true)
		{
			speed_y = 70;
		}
	}
	private bool mouseHeld;
	
	// Update is called once per frame
	void Update() 
	{
		if (LevelManager.Instance.DoorsAction == gameObject)
		{
			
			
			// mouseHeld pauses both the tilt movement and the drag-stage sink while mouse button 0
			// is down.
			if (Input.GetMouseButtonDown(0))
			{
				mouseHeld = true;
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				mouseHeld = false;
			}
			
		speed_x = 10 * Input.acceleration.x;
		// Example: acceleration.x 0.6 gives speed_x 6, which clears blockF for good. A tilt of 0.4
		// (speed_x 4) moves Circle only if blockF was already cleared.
		if (speed_x > 5)
		{
			blockF = false;
		}
		
		// A step is taken only if it keeps Circle between Circle_btn.x - 100 and Stone_circle.x +
		// 100. Each step also rotates Circle by -speed_x degrees about z.
		if (Circle.transform.localPosition.x + speed_x < Stone_circle.transform.localPosition.x + 100)
		{
			if (Circle.transform.localPosition.x + speed_x > Circle_btn.transform.localPosition.x - 100 )
			{
				if (block == true)
				{
					if (mouseHeld == false)
					{
						if(blockF == false)
						{
							Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x + speed_x, Circle.transform.localPosition.y, Circle.transform.localPosition.z);
							Circle.transform.localEulerAngles = new Vector3(Circle.transform.localEulerAngles.x, Circle.transform.localEulerAngles.y, Circle.transform.localEulerAngles.z + -speed_x);
						}
					}
				}
			}
		}
		if (slot_position == true)
		{
				if (firstUpdate == false)
				{
				
					// The bounds are strict: at exactly 190 or 230 neither test matches, so block
					// keeps its earlier value.
					if (Circle.transform.localPosition.y > 190 && Circle.transform.localPosition.y < 230)
					{
						block = true;
					}
					if (Circle.transform.localPosition.y < 190 || Circle.transform.localPosition.y > 230)
					{
						block = false;
					}
					
					if (Circle.transform.localPosition.y < startposition_circle.y)
					{
						Circle.transform.localPosition = startposition_circle;
					}
					Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y + speed_y, Circle.transform.localPosition.z);
					speed_y = 0;
					if (Circle.transform.localPosition.y > startposition_circle.y + 320)
					{
						Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, startposition_circle.y + 320, Circle.transform.localPosition.z);
						 
					}
					// Circle sinks 2 units per frame only while its x is still exactly at rest.
					// Once it has moved sideways, it keeps its height.
					if (Circle.transform.localPosition.y > startposition_circle.y) 
					{
						if (Circle.transform.localPosition.x == startposition_circle.x)
						{
							Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y - 2, Circle.transform.localPosition.z);
						}
					 }
			
						if (Circle.transform.localPosition.x < startposition_circle.x)
							{
								Circle.transform.localPosition = new Vector3(startposition_circle.x, Circle.transform.localPosition.y, Circle.transform.localPosition.z);
							}
			
						// Moves to the left of rest are always undone. Moves to the right are
						// undone only while blockF is true and Circle is outside the 190–230 band.
						if (Circle.transform.localPosition.x > startposition_circle.x)
						{
							if (blockF == true)
							{
								if (block == false)
								{
									Circle.transform.localPosition = new Vector3(startposition_circle.x, Circle.transform.localPosition.y, Circle.transform.localPosition.z);
								}
							}
						}
				
				// The -200 threshold is an absolute local x, not an offset from rest. Crossing it
				// ends the slot stage for good and enables the UIDragObject on Circle.
				if (Circle.transform.localPosition.x > -200)
				{
					slot_position =false;
					OpenDragCircle = true;
					_drag = (UIDragObject)Circle.GetComponent("UIDragObject");
					_drag.enabled = true;
				}
			}
		}
		
		if (OpenDragCircle == true)
		{
			if (firstUpdate == false)
			{
				// When released, Circle falls 5 units per frame until it is 50 units below
				// Circle_btn.
				if (Circle.transform.localPosition.y > Circle_btn.gameObject.transform.localPosition.y - 50)
				{
					if (mouseHeld == false)
					{
						Circle.transform.localPosition = new Vector3 (Circle.transform.localPosition.x, Circle.transform.localPosition.y - 5, Circle.transform.localPosition.z);
					} 
					
				} 
				
				
				// The target is a 100 by 100 box centred on Stone_circle.
				if (Circle.transform.localPosition.x >= Stone_circle.transform.localPosition.x - 50)
				{
					if (Circle.transform.localPosition.x <= Stone_circle.transform.localPosition.x + 50)
					{
						if (Circle.transform.localPosition.y >= Stone_circle.transform.localPosition.y - 50)
						{
							if (Circle.transform.localPosition.y <= Stone_circle.transform.localPosition.y + 50)
							{
								if (!Door.ButtonOpen)
								{
									Door.OpenDoor();
                                    Door.ButtonOpen = true;
									
								    _ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
				                    _ancor.enabled = false;
									
									_ancor = (UIAnchor)Circle_btn.GetComponent("UIAnchor");
				                    _ancor.enabled = false;
									
									_ancor = (UIAnchor)Stone_circle.GetComponent("UIAnchor");
				                    _ancor.enabled = false;
								}
								// Snapping back here every frame holds Circle on Stone_circle
								// against the 5-unit fall above, and it turns Circle 5 degrees per
								// frame.
								Circle.transform.localPosition = Stone_circle.transform.localPosition;
								Circle.transform.localEulerAngles = new Vector3(Circle.transform.localEulerAngles.x, Circle.transform.localEulerAngles.y, Circle.transform.localEulerAngles.z + 5);
							 }
						}
					}
				}
			}
		}
		  
		  
		  if (firstUpdate == false)
		  {
			  // This realignment runs only after setup. It places Circle 160 below Stone again and
			  // records fresh rest positions.
			  if (Stone.transform.localPosition.x != startposition_line.x)
				{
					Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x, Stone.transform.localPosition.y-160, Stone.transform.localPosition.z);
					startposition_circle = Circle.transform.localPosition;
					startposition_line = Stone.transform.localPosition;
				  
					_sprite = (UISprite)Circle.GetComponent("UISprite");
				    _sprite.MakePixelPerfect();
				}
		  }
		  
		  
		if (LevelManager.Instance.DoorsAction == gameObject)
		{
			// Circle takes Stone's z here, and Stone_circle's anchor is turned on along with the
			// other two. All three anchors are turned off when the door opens.
			if (firstUpdate == true)
			{
				_ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
				_ancor.enabled = true;
				
				_ancor = (UIAnchor)Circle_btn.GetComponent("UIAnchor");
				_ancor.enabled = true;
				
				_ancor = (UIAnchor)Stone_circle.GetComponent("UIAnchor");
				_ancor.enabled = true;
				
				
				_sprite = (UISprite)Stone.GetComponent("UISprite");
				_sprite.MakePixelPerfect();
				
				Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x, Stone.transform.localPosition.y -160, Stone.transform.localPosition.z);
               
				startposition_circle = Circle.transform.localPosition;
				startposition_line = Stone.transform.localPosition;
				
				_sprite = (UISprite)Circle.GetComponent("UISprite");
				_sprite.MakePixelPerfect();
				
				firstUpdate = false;
			}
			
		}
		
		 }
	}
}
