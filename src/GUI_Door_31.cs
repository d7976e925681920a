/*
 * Runs a lever puzzle. While this door is the level's active door, each frame pushes three
 * draggable links upward by 10 units. A link dragged below 252 is snapped to y 252, loses its
 * drag, is reparented under parent and adds 1 to count. Once count reaches 3, a lever click starts
 * its sprite animation and sets on. That lifts parent by 10 per frame until it reaches y 300,
 * where it is pinned, on is cleared and Next is opened. The stone only shifts 10 units left per
 * click and plays no part in the count.
 */
using UnityEngine;

public class GUI_Door_31 : MonoBehaviour {
	
	public BaseButton Next;
	
	public BaseButton Lever;
	
	public GameObject link1;
	public GameObject link2;
	public GameObject link3;
	public BaseButton Stone;
	
	public GameObject parent;
	
	/// <summary>
	/// Set only by a lever click after all three links are locked; while true, Update raises parent
	/// each frame.
	/// </summary>
	private bool on=false;
	
	/// <summary>
	/// Each link adds to this at most once, because its snap branch disables the drag component
	/// that its own condition requires to be enabled.
	/// </summary>
	public int count = 0;
	
	void Start () 
	{
		// Next stays closed until parent has been lifted to y 300 in Update.
		Next.ButtonOpen = false;
		
		Stone.RegistrateClickListener(OnClickStone);
		
		Lever.RegistrateClickListener(OnClickLever);
	}

	private void OnClickStone(BaseButton sender){
		
		Stone.gameObject.transform.localPosition = new Vector3(
		Stone.gameObject.transform.localPosition.x - 10,
		Stone.gameObject.transform.localPosition.y,
		Stone.gameObject.transform.localPosition.z);
		
	}
	
	private void OnClickLever(BaseButton sender){
		// Clicks before all three links are locked do nothing, so on cannot be set early.
		if (count == 3){
			((SpriteAnimation)Lever.gameObject.GetComponent("SpriteAnimation")).Auto_Play = true;
			on = true;
		}
	}
	
	void Update () 
	{
		
		// All puzzle motion runs only while the level manager points at this door's object.
		if(LevelManager.Instance.DoorsAction==this.gameObject)
		{
			
	
			// A link below 252 is snapped to exactly 252 and reparented, so it later rises
			// together with parent.
			if(link1.transform.localPosition.y < 252 && ((UIDragObject)(link1.GetComponent("UIDragObject"))).enabled)
			{
				link1.transform.localPosition = new Vector3(
				link1.transform.localPosition.x, 
				252,
				link1.transform.localPosition.z
				);
				((UIDragObject)(link1.GetComponent("UIDragObject"))).enabled = false;
				count ++;
				link1.transform.parent = parent.transform;
			}
			// Links that can still be dragged drift up 10 per frame while below 500; e.g. a link
			// at y 260 reaches 500 after 24 frames and stops rising there.
			if(link1.transform.localPosition.y < 500 && ((UIDragObject)(link1.GetComponent("UIDragObject"))).enabled){
					link1.transform.localPosition = new Vector3(
					link1.transform.localPosition.x, 
					link1.transform.localPosition.y+10,
					link1.transform.localPosition.z
					);
			}
			
			
			if(link2.transform.localPosition.y < 252 && ((UIDragObject)(link2.GetComponent("UIDragObject"))).enabled)
			{
				link2.transform.localPosition = new Vector3(
				link2.transform.localPosition.x, 
				252,
				link2.transform.localPosition.z
				);
				
				((UIDragObject)(link2.GetComponent("UIDragObject"))).enabled = false;
				count ++;
				link2.transform.parent = parent.transform;
			}
			if(link2.transform.localPosition.y < 500 && ((UIDragObject)(link2.GetComponent("UIDragObject"))).enabled){
					link2.transform.localPosition = new Vector3(
					link2.transform.localPosition.x, 
					link2.transform.localPosition.y+10,
					link2.transform.localPosition.z
					);
			}
			
			if(link3.transform.localPosition.y < 252 && ((UIDragObject)(link3.GetComponent("UIDragObject"))).enabled)
			{
				link3.transform.localPosition = new Vector3(
				link3.transform.localPosition.x, 
				252,
				link3.transform.localPosition.z
				);
				
				((UIDragObject)(link3.GetComponent("UIDragObject"))).enabled = false;
				count ++;
				link3.transform.parent = parent.transform;
			}
			if(link3.transform.localPosition.y < 500 && ((UIDragObject)(link3.GetComponent("UIDragObject"))).enabled){
					link3.transform.localPosition = new Vector3(
					link3.transform.localPosition.x, 
					link3.transform.localPosition.y+10,
					link3.transform.localPosition.z
					);
			}
			
				// The z coordinate is forced to 0 on every step.
				if(on){
					parent.transform.localPosition = new Vector3(
					parent.transform.localPosition.x,
					parent.transform.localPosition.y+10,
					0
					);
				}
			
				// This check runs every frame, not only while on. E.g. parent at 295 rises to 305,
				// is clamped back to 300, and Next opens.
				if(parent.transform.localPosition.y>=300){
				parent.transform.localPosition = new Vector3(
					parent.transform.localPosition.x,
					300,
					0
					);
					
					on = false;
					
					Next.ButtonOpen = true;
				
			}
			
		}	
	}
}
