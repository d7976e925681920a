/*
 * Runs a climb puzzle: Circle is dragged upward, and whenever no finger touches the screen Update
 * pulls it down 10 units per frame, never below y -162. When Circle reaches y 156 it is pinned
 * there and each object in parts plays its numbered animation once, which sets OpenParts. Only
 * after that does a click on OpenButton open Door, and it does so just one time. Stone moves 10
 * units left on every click.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GUI_Door_17 : MonoBehaviour 
{
	public BaseButton Door;
	public BaseButton Stone;
	public BaseButton OpenButton;

    public UIDragObject Circle;
	
    public List<GameObject> parts;
	
	private bool OpenParts;
	// Use this for initialization
	void Start () 
	{
		OpenParts = false;
		OpenButton.RegistrateClickListener(new ButtonClickEvent(OnClickOpenButton));
		Door.ButtonOpen = false;
		Stone.RegistrateClickListener(new ButtonClickEvent(OnClickStone));
	}

	void OnClickOpenButton(BaseButton sender)
	{
		if (OpenParts)
		{
			if (!Door.ButtonOpen)
			{
				Door.OpenDoor();
				Door.ButtonOpen = true;
			}
		}
	}
	

	void OnClickStone(BaseButton sender)
	{
		// Each click subtracts 10 from local x and the clicks add up, so five clicks move Stone 50
		// units left.
		Stone.gameObject.transform.localPosition = new Vector3(Stone.gameObject.transform.localPosition.x - 10, Stone.gameObject.transform.localPosition.y, Stone.gameObject.transform.localPosition.z);
		
	}
	
	// Update is called once per frame
	void Update() 
	{
        if (Input.touchCount < 1)
        {
			// Example: released at y -155, Circle drops to -165 here, and the clamp below sets it
			// to -162 in the same frame.
			if (Circle.transform.localPosition.y > -162)
			{
			   Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y - 10, Circle.transform.localPosition.z);
			}
        }

        if (Circle.transform.localPosition.y < -162)
        {
            Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, -162, Circle.transform.localPosition.z);
        }

        if (Circle.transform.localPosition.y >= 156)
        {
            Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, 156, Circle.transform.localPosition.z);

	 
          
            if (OpenParts == false)
            {
                for (int i = 0; i < parts.Count; i++)
                {
					// Animation names are 1-based: parts[0] plays "Door17_1" and parts[1] plays
					// "Door17_2". Each object needs an Animation component holding its clip.
					parts[i].GetComponent<Animation>().Play("Door17_" + (i + 1));
                }
                // Setting the flag stops the animations from restarting while Circle stays pinned
                // at 156, and it unlocks OnClickOpenButton.
                OpenParts = true;
            }
        }
	}
}
