/*
 * Drives a door that opens by shaking the device and dropping a stone. While this object is the
 * level's active door, each frame whose x acceleration truncates to 1 or -1 releases the next of
 * three woods. The stone is frozen while held and falls once released. When the stone's detector
 * reports the name "big_stone", a burst animation plays, and if the fire wood has been signalled
 * and all three woods are down, the fire is lit and Door opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Door_68 : MonoBehaviour {
	//5 дверь
	public BaseButton Door;
	public GameObject stone;
	public SpriteAnimation bum;
	public List<GameObject> woods = new List<GameObject>();
	public FireBig_ Fire;
	public DetactionOb fire_wood_det;
	bool temp = true;
	bool temp2;
	
	bool free;
	int count;
	
	public bool ok;
	
	// Use this for initialization
	void Start () {
		fire_wood_det.RegistracionEvent(EventFire);
		((BaseButton)stone.GetComponent("BaseButton")).RegistratePressListener(Press);
		((DetactionOb)stone.GetComponent("DetactionOb")).RegistracionEvent(DetStones);
	}
	
	private void EventFire(DetactionOb sender)
	{
		if (fire_wood_det.enter_tag)
		{
			ok = true;
		}
	}
	
	private void DetStones(DetactionOb sender)
	{
		if (((DetactionOb)stone.GetComponent("DetactionOb")).name == "big_stone")
		{
			bum.gameObject.SetActive(true);
			bum.UP();
			bum.Auto_Play = true;
			free = true;
			// count is raised only by Update, so the stone must land after all three woods have
			// dropped; a landing before that shows the burst but opens nothing.
			if (ok && count>=3 )
			{
				Fire.OnFire();
				Door.ButtonOpen = true;
				Door.OpenDoor();
			}
		}
	}
	
	private void Press(BaseButton sender)
	{
		temp2 = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown(0))
		{
			temp = false;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			temp = true;
			temp2 = false;
		}
		
		if (!temp && temp2)
		{
			((Rigidbody)stone.gameObject.GetComponent("Rigidbody")).isKinematic = true;
			((Rigidbody)stone.gameObject.GetComponent("Rigidbody")).useGravity = false;
		}
		
		// The stone falls only while its detector is not entered and it is not pressed.
		if (!((DetactionOb)stone.GetComponent("DetactionOb")).enter && !temp2)
		{
			((Rigidbody)stone.gameObject.GetComponent("Rigidbody")).isKinematic = false;
			((Rigidbody)stone.gameObject.GetComponent("Rigidbody")).useGravity = true;
		}
		
		if (LevelManager.Instance.DoorsAction == gameObject)
		{
			
			if (fire_wood_det.name == "big_stone")
			{
				ok = true;
			}
			
			
			// The cast truncates toward zero, so 0.9 gives 0, 1.3 gives 1 and -1.7 gives -1. Each
			// qualifying frame drops one wood, so a shake lasting three frames can drop all three.
			if ((int)Input.acceleration.x == 1 || (int)Input.acceleration.x == -1)
			{
				if (count < 3)
				{
					((Rigidbody)woods[count].GetComponent("Rigidbody")).isKinematic = false;
					((Rigidbody)woods[count].GetComponent("Rigidbody")).useGravity = true;
					count++;
				}
			}
			
			// Hides the burst once its Auto_Play has gone back to false after the stone landed.
			if (free && !bum.Auto_Play)
			{
				bum.gameObject.SetActive(false);
			}
		}
		
	}
}
