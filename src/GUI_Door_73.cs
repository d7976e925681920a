/*
 * Runs a door with two spring buttons. Each button is dragged down to a "det_down" detector and
 * then sideways to a "det_end" detector. Pressing a button switches its spring off, and releasing
 * early lets it spring back. Reaching det_down records the position, clears f or f2 and limits
 * dragging to x; reaching det_end disables the drag. Positions are clamped every frame, and the
 * door opens once both drags are disabled.
 */
using UnityEngine;

public class GUI_Door_73 : MonoBehaviour {

	public BaseButton Door;
	
	//two button dor
	
	public BaseButton Btn1;
	
	Vector3 end_pos;
	
	private bool press;
	bool temp = true;
	
	private Spring spring_1;
	private DetactionOb Btn1_det;
	
	public BaseButton Btn2;
	
	Vector3 end_pos2;
	
	private bool press2;
	
	private Spring spring_2;
	private DetactionOb Btn2_det;
	
	bool f = true;
	bool f2 = true;
	
	// Use this for initialization
	void Start () {
		Btn1.RegistratePressListener(PressBnt1);
		spring_1 = (Spring)Btn1.gameObject.GetComponent("Spring");
		Btn1_det = (DetactionOb)Btn1.gameObject.GetComponent("DetactionOb");
		// Only Btn1 gets this event; Btn2 reaches its end state through the polling below.
		Btn1_det.RegistracionEvent(EventBtn1);
		
		Btn2.RegistratePressListener(PressBnt2);
		spring_2 = (Spring)Btn2.gameObject.GetComponent("Spring");
		Btn2_det = (DetactionOb)Btn2.gameObject.GetComponent("DetactionOb");
	}
	
	private void EventBtn1(DetactionOb sender)
	{
		if (Btn1_det.name == "det_end") 
		{
			((UIDragObject)Btn1.gameObject.GetComponent("UIDragObject")).enabled = false;
		}
	}
	
	private void PressBnt1(BaseButton sender)
	{
		spring_1.activ = false;
		press = true;
	}
	
	private void PressBnt2(BaseButton sender)
	{
		spring_2.activ = false;
		press2 = true;
	}
	// Update is called once per frame
	void Update () {
	
		if (Btn1_det.name == "det_down" && Btn1_det.enter && f) 
		{
			end_pos = Btn1.gameObject.transform.localPosition;
			f = false;
			((UIDragObject)Btn1.gameObject.GetComponent("UIDragObject")).scale = new Vector3(1f, 0, 0);
			
		}
		
		if (Btn2_det.name == "det_down" && Btn2_det.enter && f2) 
		{
			end_pos2 = Btn2.gameObject.transform.localPosition;
			f2 = false;
			((UIDragObject)Btn2.gameObject.GetComponent("UIDragObject")).scale = new Vector3(1f, 0, 0);
			
		}
		
		if (Btn1_det.name == "det_end" && Btn1_det.enter) 
		{
			((UIDragObject)Btn1.gameObject.GetComponent("UIDragObject")).enabled = false;
		}
		
		if (Btn2_det.name == "det_end" && Btn2_det.enter) 
		{
			((UIDragObject)Btn2.gameObject.GetComponent("UIDragObject")).enabled = false;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			temp = false;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			temp = true;
			// The spring restarts only for a pressed button that is not at its end and still in
			// its first, downward phase.
			if (press && !spring_1.OnEnd() && f)
			{
				spring_1.activ = true;
			}
			
			if (press2 && !spring_2.OnEnd() && f2)
			{
				spring_2.activ = true;
			}
			
			press2 = false;
		}
		
		// While the spring is off in the first phase, the button cannot rise above its start;
		// going past it snaps the button fully back to start.
		if (!spring_1.activ)
		{
			if (f)
			{
				if (Btn1.transform.localPosition.y > spring_1.start_pos.y)
				{
					Btn1.transform.localPosition = new Vector3(spring_1.start_pos.x, spring_1.start_pos.y, spring_1.start_pos.z);
				}
			}
			if (!f)
			{
				// In the second phase Btn1 cannot go left of its start x.
				if (Btn1.transform.localPosition.x < spring_1.start_pos.x)
				{
					Btn1.transform.localPosition = new Vector3(spring_1.start_pos.x, Btn1.transform.localPosition.y, spring_1.start_pos.z);
				}
			}
		}
		
		if (!spring_2.activ)
		{
			if (f2)
			{
				if (Btn2.transform.localPosition.y > spring_2.start_pos.y)
				{
					Btn2.transform.localPosition = new Vector3(spring_2.start_pos.x, spring_2.start_pos.y, spring_2.start_pos.z);
				}
			}
			if (!f2)
			{
				// Btn2 is mirrored and cannot go right of its start x.
				if (Btn2.transform.localPosition.x > spring_2.start_pos.x)
				{
					Btn2.transform.localPosition = new Vector3(spring_2.start_pos.x, Btn2.transform.localPosition.y, spring_2.start_pos.z);
				}
			}
		}
		
		if (!f)
		{
			// Once past det_down, a button cannot drop below the recorded position.
			if (Btn1.transform.localPosition.y < end_pos.y)
			{
				Btn1.transform.localPosition = new Vector3(Btn1.transform.localPosition.x, end_pos.y, spring_1.start_pos.z);
			}
		}
		
		if (!f2)
		{
			if (Btn2.transform.localPosition.y < end_pos2.y)
			{
				Btn2.transform.localPosition = new Vector3(Btn2.transform.localPosition.x, end_pos2.y, spring_2.start_pos.z);
			}
		}
		
		// The door opens once, guarded by ButtonOpen.
		if (!((UIDragObject)Btn1.gameObject.GetComponent("UIDragObject")).enabled && !((UIDragObject)Btn2.gameObject.GetComponent("UIDragObject")).enabled && !Door.ButtonOpen)
		{
			Door.ButtonOpen = true;
			
			Door.OpenDoor();
		}
	}
}
