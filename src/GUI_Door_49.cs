/*
 * While this is the active door, it lights the holder's looping flame when the holder comes near
 * det, and it keeps Wood's y inside a fixed range.
 */
using UnityEngine;

public class GUI_Door_49 : MonoBehaviour {
	
	public Drag_Object_Listner Fire_hold1;
	public SpriteAnimation _animation1;
	public GameObject det;
	public UIDragObject Wood;
	
	
	void Start () {
		
	}
	
	private void Detaction(GameObject GO, SpriteAnimation animat) {
		// The area is relative to det: x within ±100, and y from 200 below to 50 above.
		if(GO.transform.localPosition.x >= det.transform.localPosition.x - 100) {
			if(GO.transform.localPosition.x <= det.transform.localPosition.x + 100) {
				if(GO.transform.localPosition.y >= det.transform.localPosition.y - 200) {
					if(GO.transform.localPosition.y <= det.transform.localPosition.y + 50) {
						animat.gameObject.SetActive(true);
						animat.Auto_Play = true;
						animat.Repeat = true;
					}
				}
			}
		}
	}
	
	void Update () {
		if(LevelManager.Instance.DoorsAction == gameObject) {
			Detaction(Fire_hold1.gameObject, _animation1);

			// Clamps y to the range -270 to -65: a drag to -20 snaps back to -65, and a drag to
			// -300 snaps to -270.
			if(Wood.transform.localPosition.y > -65) {
				Wood.transform.localPosition = new Vector3(Wood.transform.localPosition.x, -65, Wood.transform.localPosition.z);
			}
			if(Wood.transform.localPosition.y < -270) {
				Wood.transform.localPosition = new Vector3(Wood.transform.localPosition.x, -270, Wood.transform.localPosition.z);
			}
		}
	}
}
