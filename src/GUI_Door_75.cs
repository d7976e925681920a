/*
 * Opens a door after two draggable pieces are revealed and settled. Tapping any of the three herbs
 * plays all their animations and adds a tap, which UpTap removes 1.2 seconds later. Three taps
 * within that window reveal Red, and a further burst of three reveals Blue. Ending a drag on a
 * piece locks it to vertical dragging and hands it to its Spring and DetactionOb. Update then
 * keeps the piece below its start point until it drops past its end point, where it is pinned and
 * disabled. Once both springs and both colliders are off, the door opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUI_Door_75 : MonoBehaviour {
	public BaseButton herb1;
	public BaseButton herb2;
	public BaseButton herb3;
	private	bool Drag;
	private	bool Open	=	false;
	public BaseButton Door;
	public Drag_Object_Listner	Red;
	public GameObject start_p1;
	public GameObject end_p1;
	public Drag_Object_Listner Blue;
	public GameObject start_p2;
	public GameObject end_p2;
	public GameObject Start_pos;
	public int CountTap;
	private bool	r	=	false;
	private bool	b	=	false;
	private UISprite sprite;
	// Use this for initialization
	void Start () {
		Open	=	false;
		Drag=true;
		Red.enabled=false;
		Blue.enabled=false;
		Red.RegistracionEndEvent(RedEvent);
		Blue.RegistracionEndEvent(BlueEvent);
				herb1.RegistrateClickListener(onClickHerb);
		herb2.RegistrateClickListener(onClickHerb);
		herb3.RegistrateClickListener(onClickHerb);
	}


	/// <summary>
	/// Setting x and z of the drag scale to zero keeps only the vertical part of the drag delta.
	/// </summary>
	void RedEvent(Drag_Object_Listner sender)
	{
		Red.enabled=false;
		((UIDragObject) Red.gameObject.GetComponent("UIDragObject")).scale=new Vector3(0,1,0);
		((Spring)Red.gameObject.GetComponent("Spring")).enabled=true;
		((DetactionOb)Red.gameObject.GetComponent("DetactionOb")).enabled=true;
	}
	void BlueEvent(Drag_Object_Listner sender)
	{
		Blue.enabled=false;
		((UIDragObject) Blue.gameObject.GetComponent("UIDragObject")).scale=new Vector3(0,1,0);
		((Spring)Blue.gameObject.GetComponent("Spring")).enabled=true;
		((DetactionOb)Blue.gameObject.GetComponent("DetactionOb")).enabled=true;
	}



	void onClickHerb(BaseButton sender)
	{	
		CountTap++;
		herb1.GetComponent<Animation>().Play();
		herb2.GetComponent<Animation>().Play();
		herb3.GetComponent<Animation>().Play();
		StartCoroutine (UpTap ());
	}	

	IEnumerator UpTap()
	{
		yield return new WaitForSeconds(1.2f);
		// This guard stops delayed decrements from going negative after Update has reset CountTap
		// to 0.
		if(CountTap>0)
		CountTap--;
	}

	// Update is called once per frame
	void Update () {
		if(CountTap<0)
		{CountTap=0;}

		if(CountTap>2)
		{if(r==false)
			{ if(!Door.ButtonOpen)
		
			{r	=	true;
			Red.enabled=true;
				Red.gameObject.GetComponent<Animation>().Play();
				// Resetting here means the Blue check below sees 0 in the same frame, so Blue
				// needs its own three-tap burst.
				CountTap=0;
			}}
		}
		if(CountTap>2)
		{if(r==true)
			{if(b==false)
				{if(!Door.ButtonOpen)
						{
						b	=	true;
						Blue.enabled=true;
						Blue.gameObject.GetComponent<Animation>().Play();
						}}}}



		// A piece above its start point is snapped back. Once it drops below its end point it is
		// pinned there, and its spring, collider, listener and drag are all turned off; the door
		// check below relies on this.
		if(((Spring)Blue.gameObject.GetComponent("Spring")).enabled==true)
		{
			if(Blue.gameObject.transform.localPosition.y>start_p2.transform.localPosition.y)
			{
				Blue.gameObject.transform.localPosition=start_p2.transform.localPosition;
			}
			if(Blue.gameObject.transform.localPosition.y<end_p2.transform.localPosition.y)
			{
				((Spring)Blue.gameObject.GetComponent("Spring")).enabled=false;
				((BoxCollider) Blue.gameObject.GetComponent("BoxCollider")).enabled=false;
				Blue.gameObject.transform.localPosition=end_p2.transform.localPosition;
				Blue.enabled=false;
				((UIDragObject) Blue.gameObject.GetComponent("UIDragObject")).enabled=false;
			}
		}
		if(((Spring)Red.gameObject.GetComponent("Spring")).enabled==true)
		{
			if(Red.gameObject.transform.localPosition.y>start_p1.transform.localPosition.y)
			{
				Red.gameObject.transform.localPosition=start_p1.transform.localPosition;
			}
			if(Red.gameObject.transform.localPosition.y<end_p1.transform.localPosition.y)
			{
				((Spring)Red.gameObject.GetComponent("Spring")).enabled=false;
				((BoxCollider) Red.gameObject.GetComponent("BoxCollider")).enabled=false;
				Red.gameObject.transform.localPosition=end_p1.transform.localPosition;
				Red.enabled=false;
				((UIDragObject) Red.gameObject.GetComponent("UIDragObject")).enabled=false;
			}
		}

		// All four components must be off, which is the state both settle steps above leave
		// behind.
		if(((Spring)Blue.gameObject.GetComponent("Spring")).enabled==false)
		{
			if(((Spring)Red.gameObject.GetComponent("Spring")).enabled==false)
			{
				if(((BoxCollider) Red.gameObject.GetComponent("BoxCollider")).enabled==false)
				{
					if(((BoxCollider) Blue.gameObject.GetComponent("BoxCollider")).enabled==false)
					{
						if(!Door.ButtonOpen)
					{
						Door.OpenDoor();
						Door.ButtonOpen=true;
					}
				}}}}

}
}
