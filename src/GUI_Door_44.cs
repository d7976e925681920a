/*
 * Drops Box by 20 per frame once its TryEnd is set, until y is at most -300, then plays its
 * animation once.
 */
using UnityEngine;

public class GUI_Door_44 : MonoBehaviour {
	
	public ObjectTapDrag Box;
	private bool temp = false;

	void Start () {
	
	}

	void Update () {
		if(Box.TryEnd) {
			if(Box.transform.localPosition.y > -300) {
				Box.transform.localPosition = new Vector3(Box.transform.localPosition.x, Box.transform.localPosition.y -20, Box.transform.localPosition.z);
			}
		}
	
		// temp latches, so PlayAnimation runs only on the first frame at or below -300.
		if(Box.transform.localPosition.y <= -300 && !temp) {
			temp = true;
			Box.PlayAnimation();
		}
	}
}
