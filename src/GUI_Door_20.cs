/*
 * Opens Door once every listener in puzzls reports EndOn as true. Until then Update rechecks all
 * of them each frame. On success it hides tempDoor and every puzzle object, sets
 * LevelManager.Instance.OpenDoor and marks Door open, so the check stops.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GUI_Door_20 : MonoBehaviour 
{
	public BaseButton Door;
	
	public GameObject tempDoor;
	
	public int count_full;
	
	public bool flag;
	
	public List<Drag_Object_Listner> puzzls = new List<Drag_Object_Listner>();
	
	// Use this for initialization
	void Start () 
	{
		Door.ButtonOpen = false;
		flag = false;
		for (int i = 0; i < puzzls.Count; i++)
		{
			puzzls[i].RegistracionEndEvent(new EndEvent(OnPassPuzzle));
		}
	}
	
	void OnPassPuzzle(Drag_Object_Listner sender)
	{

	}
	
	void Update()
	{
		
		if (!Door.ButtonOpen)
		{
			// The flag starts true and is cleared by any unfinished piece, so an empty puzzls list
			// opens the door on the first frame.
			flag = true;
			for (int i = 0; i < puzzls.Count; i++)
			{
				if (!puzzls[i].EndOn())
				{
					flag = false;
				}
			}
			
			if (flag)
			{
				tempDoor.SetActive(false);
				for (int i = 0; i < puzzls.Count; i++)
				{
					puzzls[i].gameObject.SetActive(false);
				}
				LevelManager.Instance.OpenDoor = true;
				Door.ButtonOpen = true;
			}

		}
	}
	
}
