/*
 * Runs a star-tracing door. While the mouse is held, the pointer's world position is tested
 * against every star each frame; touching stars in sequence advances count and scrubs the Parts
 * animation. Btn raises Circle by count*60 when it is at or below its start height, and opens Door
 * when count is 8. Delayof samples clip "55_1" at a normalized time and disables it after the next
 * fixed update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUI_Door_70 : MonoBehaviour {
	//7 дверь
	public List<GameObject> stars = new List<GameObject>();
	
	public GameObject Parts;
	
	public BaseButton Door;
	
	public BaseButton Btn;
	public GameObject Circle;
	
	public int count;
	
	private Vector3 start_pos;
	
	public bool LoadLevel;
	
	float speed = 0;
	bool temp;
	Vector3 vec;
	public bool On;
	// Use this for initialization
	void Start () {
		Btn.RegistrateClickListener(ClickBtn);
		start_pos = Circle.transform.localPosition;
	}
	
	private void ClickBtn(BaseButton sender)
	{
		if (Circle.transform.localPosition.y <= start_pos.y)
		{
			// For example, count 8 raises Circle by 480 local units.
			Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y + count*60, Circle.transform.localPosition.z);
			if (count == 8 && !Door.ButtonOpen)
			{
				Door.ButtonOpen = true;
				Door.OpenDoor();
			}
			StartCoroutine(Delayof(0f));
		}
	}
	
	private IEnumerator Delayof(float i)
	{
		Parts.GetComponent<Animation>()["55_1"].enabled = true;
		Parts.GetComponent<Animation>()["55_1"].weight = 0.1F;
		Parts.GetComponent<Animation>()["55_1"].normalizedTime = i;
		Parts.GetComponent<Animation>().Sample();  
		yield return new WaitForFixedUpdate();
		Parts.GetComponent<Animation>()["55_1"].enabled = false;   
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (Input.GetMouseButtonDown(0) && !LoadLevel)
		{
			On = true;
		}
		
		if (On && !LoadLevel)
		{
			vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			for (int i = 0; i < stars.Count; i++)
			{
				// Coordinates are scaled by 1000 to integers, and a hit is within 100 on each
				// axis, which is ±0.1 world units. For example, a star at (1.25, 0.5) and a
				// pointer at (1.3, 0.45) give 1250/500 against 1300/450, which is a hit.
				int xx = (int)(stars[i].gameObject.transform.position.x*1000);
				int yy = (int)(stars[i].gameObject.transform.position.y*1000);
				int x = (int)(vec.x*1000);
				int y = (int)(vec.y*1000);
				
				if (x < (xx+100) && x > (xx-100) && y < (yy+100) && y > (yy-100))
				{
					if (count != -1)
					{
						// Jumping more than one star ahead resets the animation to 0 and leaves
						// count alone. A star at or before count+1 sets count to i+1: touching
						// star 2 with count 1 gives 3.
						if (i > count+1)
						{
							temp = false;
									
							StartCoroutine(Delayof(0f));
						}
						else
						{
							// Star i scrubs to i/10, so star 3 samples normalized time 0.3.
							StartCoroutine(Delayof(i/10f));
							count = i+1;
							temp = false;
						}
					}
					else
					{
						StartCoroutine(Delayof(i/10f));
						count++;
					}
					
					if (count == 8)
					{
						temp = true;
					}
				}
			}
		}
		
		if (Input.GetMouseButtonUp(0) && !LoadLevel)
		{
			On = false;
		}
	}
}
