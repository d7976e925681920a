/*
 * Runs a door puzzle in which two dragged links must both be pulled low enough to lock. Once both
 * are locked, a board detection pins the door sprite to parent2, reverses the lever and starts
 * parent1 and parent2 sliding apart. A link's disabled UIDragObject is the only record that it has
 * locked, and DetactionBoard reads that flag.
 */
using UnityEngine;

public class GUI_Door_38 : MonoBehaviour {
	
	public BaseButton Door;
	public GameObject Door_sprite;
	public GameObject link1, link2;
	public GameObject parent1, parent2;
	public GameObject Board;
	public SpriteAnimation Lever;

	private bool ok = false;
	public float speed;
	private DetactionOb board_detaction;

	void Start () {
		board_detaction = Board.GetComponent<DetactionOb>();
		board_detaction.RegistracionEvent(DetactionBoard);
	}

	private void DetactionBoard(DetactionOb sender) {
		if(!ok) {
			// The door sprite joins parent2 and the lever reverses only when both links are
			// already locked in; a board detection before that does nothing.
			if(!link2.GetComponent<UIDragObject>().enabled && !link1.GetComponent<UIDragObject>().enabled) {
				Door_sprite.transform.parent = parent2.transform;
				// Latched then, so later detections do nothing and the slide in Update starts once.
				ok = true;
			} 
			if(!link2.GetComponent<UIDragObject>().enabled && !link1.GetComponent<UIDragObject>().enabled) {
				Lever.ReversOn();
			} 
		} 
	}

	void Update () {
		if(ok) {
			// Moves once per frame, not scaled by time: parent1 drops and parent2 rises by speed
			// until parent1 reaches -350. For example, with speed 10 and parent1 starting at y 0,
			// the slide stops after 35 frames.
			if(parent1.transform.localPosition.y > -350) {
				parent1.transform.localPosition = new Vector3(parent1.transform.localPosition.x, parent1.transform.localPosition.y - speed, parent1.transform.localPosition.z);
				parent2.transform.localPosition = new Vector3(parent2.transform.localPosition.x, parent2.transform.localPosition.y + speed, parent2.transform.localPosition.z);
			}
		}
		// Checked every frame whatever the drag state. Below 498, link1 is snapped to exactly 498,
		// locked by disabling its drag, and both links are reparented to the sliding parents so
		// they travel with them.
		if(link1.transform.localPosition.y < 498) {
			link1.transform.localPosition = new Vector3(link1.transform.localPosition.x, 498, link1.transform.localPosition.z);
			link1.GetComponent<UIDragObject>().enabled = false;
			link1.transform.parent = parent1.transform;
			link2.transform.parent = parent2.transform;
		}
		// An unlocked link left below 650 springs back up by 10 per frame; for example, link1 at
		// 600 reaches 650 in five frames.
		if(link1.transform.localPosition.y < 650 && link1.GetComponent<UIDragObject>().enabled) {
			link1.transform.localPosition = new Vector3(link1.transform.localPosition.x, link1.transform.localPosition.y + 10, link1.transform.localPosition.z);
		}
		// link2 locks at 525 instead and is not reparented here.
		if(link2.transform.localPosition.y < 525 && link2.GetComponent<UIDragObject>().enabled) {
			link2.transform.localPosition = new Vector3(link2.transform.localPosition.x, 525, link2.transform.localPosition.z);
			link2.GetComponent<UIDragObject>().enabled = false;
		}
		if(link2.transform.localPosition.y < 650 && link2.GetComponent<UIDragObject>().enabled) {
			link2.transform.localPosition = new Vector3(link2.transform.localPosition.x, link2.transform.localPosition.y + 10, link2.transform.localPosition.z);
		}
	}
}
