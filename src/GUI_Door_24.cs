/*
 * Runs a tap-to-raise puzzle: Circle sits 160 units below Stone, each click on Circle_btn lifts it
 * 70 units on the next Update, and it sinks back 3 units per frame toward its resting height.
 * Reaching 320 units above rest opens Door once and turns off the anchors on Stone and Circle_btn.
 * The first Update in which this level is LevelManager.Instance.DoorsAction turns those anchors on
 * and records both resting positions. Until then the climb code does not run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GUI_Door_24 : MonoBehaviour 
{
	
	public BaseButton Door;
	public BaseButton Circle_btn;
	
	public GameObject Circle;
	public GameObject Stone;
	
	
	private UIAnchor _ancor;
	
	
	private int speed;
	
	
	private Vector3 startposition_circle;
	private Vector3 startposition_line;
	
	private UISprite _sprite;
	
	bool firstUpdate = true;
	// Use this for initialization
	void Start () 
	{
		Door.ButtonOpen = false;
		Circle_btn.ButtonOpen = true;
		Circle_btn.RegistrateClickListener(new ButtonClickEvent(OnClickCircle_btn));
	}
	
	
	void OnClickCircle_btn(BaseButton sender)
	{
		// The lift is applied and cleared within one Update, so several clicks in the same frame
		// do not add up.
		speed = 70;
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Whenever Stone's x differs from the recorded value, Circle is placed 160 below Stone
		// again and both rest positions are recorded anew. This also drops any climb in progress.
		if (Stone.transform.localPosition.x != startposition_line.x)
		{
			Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x, Stone.transform.localPosition.y-160, Stone.transform.localPosition.z);
			startposition_circle = Circle.transform.localPosition;
			startposition_line = Stone.transform.localPosition;
			
			_sprite = (UISprite)Circle.GetComponent("UISprite");
            _sprite.MakePixelPerfect();
		}
		
		if (firstUpdate == false)
		{
			if (Circle.transform.localPosition.y > startposition_circle.y)
			{
				Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y -3, Circle.transform.localPosition.z);
			}
			if (Circle.transform.localPosition.y < startposition_circle.y)
			{
				Circle.transform.localPosition = startposition_circle;
			}
			
			// Example: five clicks on consecutive frames give heights of 70, 137, 204, 271 and 338
			// above rest, because each frame first sinks 3. The fifth passes 320 and is clamped.
			Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y + speed, Circle.transform.localPosition.z);
			speed = 0;
			if (Circle.transform.localPosition.y > startposition_circle.y + 320)
			{
				Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, startposition_circle.y + 320, Circle.transform.localPosition.z);
				
				if (!Door.ButtonOpen)
				{
					Door.OpenDoor();
                    Door.ButtonOpen = true;
					
					_ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
					_ancor.enabled = false;
					
					_ancor = (UIAnchor)Circle_btn.GetComponent("UIAnchor");
					_ancor.enabled = false;
				}
			}
		}
		
		
		if (LevelManager.Instance.DoorsAction == gameObject)
		{
			// This is one-time setup the first time the level is active. firstUpdate then stays false.
			if (firstUpdate == true)
			{
				_ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
				_ancor.enabled = true;
				
				_ancor = (UIAnchor)Circle_btn.GetComponent("UIAnchor");
				_ancor.enabled = true;
				
				
				_sprite = (UISprite)Stone.GetComponent("UISprite");
				_sprite.MakePixelPerfect();
				
				Stone.transform.localPosition = new Vector3(Stone.transform.localPosition.x, Stone.transform.localPosition.y, 0);
				startposition_line = Stone.transform.localPosition;
				Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x, Stone.transform.localPosition.y -160, 0);
				startposition_circle = Circle.transform.localPosition;
				_sprite = (UISprite)Circle.GetComponent("UISprite");
				_sprite.MakePixelPerfect();
				
				firstUpdate = false;
			}
			
		}
	}
}
