/*
 * Feeds three woods, one at a time, into a fire. The current piece, ActionWood, is frozen while
 * held and falls when released. Released inside its tag detector, it snaps to det's x and y and
 * starts its burn animation if the fire is lit. When that animation stops, the piece is destroyed
 * and the next wood becomes current. Each frame every dets entry follows its wood, and the door
 * opens once all three of their Drag components report OnEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Door_69 : MonoBehaviour {
	//6 дверь
	public GameObject det;
	public BaseButton Door;
	public List<GameObject> woods = new List<GameObject>();
	public List<DetactionOb> dets = new List<DetactionOb>();
	private GameObject ActionWood;
	public FireBig_ Fire;
	
	bool temp = true;
	bool temp2;
	
	SpriteAnimation anima;
	
	bool play_;
	/// <summary>
	/// Index into woods of the current piece; it reaches 3 after the last one has burned.
	/// </summary>
	int count;
	
	bool tem;
	
	// Use this for initialization
	void Start () {
		
		count = 0;
		// Needs woods to be non-empty, with a SpriteAnimation on child 0 of the first wood.
		ActionWood = woods[count];
		anima = (SpriteAnimation)ActionWood.transform.GetChild(0).gameObject.GetComponent("SpriteAnimation");
		((BaseButton)ActionWood.GetComponent("BaseButton")).RegistratePressListener(Press);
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
		

		if (count < 3)
		{
			if (!temp && temp2)
			{
				((Rigidbody)ActionWood.gameObject.GetComponent("Rigidbody")).isKinematic = true;
				((Rigidbody)ActionWood.gameObject.GetComponent("Rigidbody")).useGravity = false;
			}
			
			if (!((DetactionOb)ActionWood.GetComponent("DetactionOb")).enter_tag && !temp2)
			{
				((Rigidbody)ActionWood.gameObject.GetComponent("Rigidbody")).isKinematic = false;
				((Rigidbody)ActionWood.gameObject.GetComponent("Rigidbody")).useGravity = true;
			}
			
			if (((DetactionOb)ActionWood.GetComponent("DetactionOb")).enter_tag && !temp2)
			{
				ActionWood.transform.localPosition = new Vector3(det.transform.localPosition.x,det.transform.localPosition.y,ActionWood.transform.localPosition.z);
				// play_ makes the animation start only once per piece, and it never starts while
				// the fire is off.
				if (!Fire.off_fire && !play_)
				{
					anima.Auto_Play = true;
					play_ = true;
				}
			}
		}
		
		// play_ set with Auto_Play cleared means the current burn has finished.
		if (play_ && !anima.Auto_Play)
		{
			// After the third piece play_ stays true, so this block runs on later frames and count
			// keeps climbing; the guard keeps woods from being indexed past its end.
			if (count <= 2)
			{
				Destroy(woods[count]);
			}
			count++;
			if (count < 3)
			{
				ActionWood = woods[count];
				anima = (SpriteAnimation)ActionWood.transform.GetChild(0).gameObject.GetComponent("SpriteAnimation");
				((UIDragObject)ActionWood.GetComponent("UIDragObject")).enabled = true;
				((BaseButton)ActionWood.GetComponent("BaseButton")).RegistratePressListener(Press);
				
				// The next piece gets drag and a press listener, and play_ is reset so its own
				// burn can start.
				tem = true;
				play_ = false;
			}
		}
		
		// Relights the fire when its detector reports a tag while it is off.
		if (((DetactionOb)Fire.gameObject.GetComponent("DetactionOb")).enter_tag && Fire.off_fire )
		{
			Fire.OnFire();
		}
		
		// While woods[0] remains, dets[0] tracks its x and y with its own z kept; after that its
		// Drag is set Free until it reports OnEnd.
		if (woods[0].gameObject != null)
		{
			dets[0].gameObject.transform.localPosition = new Vector3(woods[0].gameObject.transform.localPosition.x,woods[0].gameObject.transform.localPosition.y,dets[0].gameObject.transform.localPosition.z);
		}
		else if (!((Drag)dets[0].gameObject.GetComponent("Drag")).OnEnd)
		{
			((Drag)dets[0].gameObject.GetComponent("Drag")).Free = true;
		}
		
		if (woods[1].gameObject != null)
		{
			dets[1].gameObject.transform.localPosition = new Vector3(woods[1].gameObject.transform.localPosition.x,woods[1].gameObject.transform.localPosition.y,dets[1].gameObject.transform.localPosition.z);
		}
		else if (!((Drag)dets[1].gameObject.GetComponent("Drag")).OnEnd)
		{
			((Drag)dets[1].gameObject.GetComponent("Drag")).Free = true;
		}
		
		if (woods[2].gameObject != null)
		{
			dets[2].gameObject.transform.localPosition = new Vector3(woods[2].gameObject.transform.localPosition.x,woods[2].gameObject.transform.localPosition.y,dets[2].gameObject.transform.localPosition.z);
		}
		else if (!((Drag)dets[2].gameObject.GetComponent("Drag")).OnEnd)
		{
			((Drag)dets[2].gameObject.GetComponent("Drag")).Free = true;
		}
		
		
		// Opens the door once, guarded by ButtonOpen, and needs exactly three entries in both dets
		// and woods.
		if (((Drag)dets[0].gameObject.GetComponent("Drag")).OnEnd && ((Drag)dets[1].gameObject.GetComponent("Drag")).OnEnd && ((Drag)dets[2].gameObject.GetComponent("Drag")).OnEnd
		    && !Door.ButtonOpen)
		{
			Door.OpenDoor();
			Door.ButtonOpen = true;
		}
		
	}
}
