/*
 * Runs an idol puzzle: once Ice is inactive, the idol's Rigidbody gets gravity and tilting rolls
 * it sideways within ±400. While this door is LevelManager.Instance.DoorsAction, pushing the
 * spring button Btn1 down to End_pos pauses its spring and starts del. After 1.5 seconds, del
 * lifts Btn1 10 units and resumes the spring. If the idol is within 50 units of End_pos
 * horizontally during that pause, it is frozen and carried 30 units above Btn1. The door then
 * opens once the spring reports its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUI_Door_76 : MonoBehaviour {

	public BaseButton Door;
	public GameObject Idol;
	public GameObject Ice;
	private bool round =false;
	public GameObject End_pos;
	public float Speed;
	private bool	mouseHeld;
	private bool	stop_;
	public BaseButton Btn1;
	private bool	press	=	false;
	private Spring spring_1;
	private bool	ok	=	false;
	// Use this for initialization
	void Start () {
		Btn1.RegistratePressListener(PressBnt1);
		spring_1	=	(Spring) Btn1.gameObject.GetComponent("Spring");
	}
	
	void PressBnt1(BaseButton sender)
	{
		spring_1.activ=false;
		press=true;
	}


	/// <summary>
	/// Clearing stop_ at the end lets the next press bottom out and start another pause.
	/// </summary>
	IEnumerator del()
	{
		Debug.Log("!!!");
		yield return new WaitForSeconds(1.5f);
		Btn1.gameObject.transform.localPosition =new Vector3(Btn1.gameObject.transform.localPosition.x,Btn1.gameObject.transform.localPosition.y+10,Btn1.gameObject.transform.localPosition.z);
		spring_1.activ=true;
		stop_	=	false;
	}

	// Update is called once per frame
	void Update () {
		

		
		if(LevelManager.Instance.DoorsAction==gameObject)
		{

			// Only the capture below sets ok, so the spring reaching its end cannot open the door
			// by itself.
			if(spring_1.OnEnd()==true)
		{
			if(ok==true)
			{
				if(Door.ButtonOpen==false)
				{
					Door.OpenDoor();
					Door.ButtonOpen=true;
				}
			}
		}
			if(stop_==true)
			{
				// The capture window is End_pos.x ± 50, and it is checked only during the
				// 1.5-second pause.
				if(Idol.transform.localPosition.x<End_pos.transform.localPosition.x+50)
		   {
			if(Idol.transform.localPosition.x>(End_pos.transform.localPosition.x-50))
			{
				round=false;
					ok=true;
					((Rigidbody) Idol.gameObject.GetComponent("Rigidbody")).isKinematic=true;
					((Rigidbody) Idol.gameObject.GetComponent("Rigidbody")).useGravity=false;
			}
		}
			}
		if(ok==true)
		{
			Idol.transform.localPosition=new Vector3(Btn1.gameObject.transform.localPosition.x,Btn1.gameObject.transform.localPosition.y+30,Btn1.gameObject.transform.localPosition.z);
		}

		// Btn1 may not go below End_pos; crossing it snaps Btn1 fully onto End_pos's position.
		if(Btn1.gameObject.transform.localPosition.y<End_pos.transform.localPosition.y)
			{
				Btn1.gameObject.transform.localPosition=End_pos.transform.localPosition;
			}
		
			{
				if (Input.GetMouseButtonDown(0))
				{
					mouseHeld=true;
				}
				if (Input.GetMouseButtonUp(0))
				{
					mouseHeld=false;
					if(press==true)
					{
						if(spring_1.OnEnd()==false)
						{
							// The spring is not resumed during a pause, because del does that.
							if(stop_==false)
							{
							spring_1.activ=true;
							}
						}
					}
				}
			}


		
			
		
			if(Btn1.gameObject.transform.localPosition.y<=End_pos.transform.localPosition.y)
			{
				if(stop_==false)
				{
					stop_	=	true;
					spring_1.activ=false;
					StartCoroutine(del());
				}
			}
		
		
		}
		{
		// This runs even when the door is not active, so Ice can be removed at any time. It runs
		// once, and not after the idol is captured.
		if(round!=true && ok==false)
		{
		if(Ice.activeInHierarchy==false)
		{
			round=true;
			((Rigidbody) Idol.gameObject.GetComponent("Rigidbody")).isKinematic=false;
			((Rigidbody) Idol.gameObject.GetComponent("Rigidbody")).useGravity=true;
		}
		}
		}
		// Rolling sits outside the DoorsAction check, so it applies whenever round is true; the
		// capture clears round, which stops it.
		Speed=(10*Input.acceleration.x);
				
				
				
				
				if(Idol.gameObject.transform.localPosition.x+Speed<400)
		{
					if(Idol.gameObject.transform.localPosition.x+Speed>-400)
					{	
			if(round==true)					
			{
				Idol.gameObject.transform.localPosition =new Vector3(Idol.gameObject.transform.localPosition.x+Speed,Idol.gameObject.transform.localPosition.y,Idol.gameObject.transform.localPosition.z);
				
			Idol.gameObject.transform.localEulerAngles = new Vector3(Idol.transform.localEulerAngles.x,Idol.transform.localEulerAngles.y,Idol.transform.localEulerAngles.z+(-Speed));
					}
			}
			}		
}
}
