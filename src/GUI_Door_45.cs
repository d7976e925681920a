/*
 * Lifts parentUP when the lever is clicked, then lets it fall back to its start height, carrying
 * Mass once Link reports TryEnd. Box plays its animation when it lies right of x -100 while
 * parentUP passes through a height band. up marks the rise, temp the pending lever reversal and
 * temp2 that the box has fired.
 */
using UnityEngine;

public class GUI_Door_45 : MonoBehaviour {
	
	public ObjectTapDrag Box;
	public GameObject Mass;
	public BaseButton Lever;
	private SpriteAnimation _lever;
	private float speed;
	private bool up = false;
	public GameObject parentUP;
	public DragLink Link;
	private bool temp = false, temp2 = false;
	private Vector2 start_pos_mass;

	void Start () {
		Lever.RegistrateClickListener(OnClickLever);
		_lever = Lever.GetComponent("SpriteAnimation") as SpriteAnimation;
		start_pos_mass.y = parentUP.transform.localPosition.y;
	}

	private void OnClickLever (BaseButton sender) {
		if(!_lever.Auto_Play) {
			_lever.Auto_Play = true;
			// speed counts the frames of the rise: 50 frames of 10 each lift parentUP by 500.
			speed = 50;
			up = true;
			temp = true;
		}
	}

	void Update () {
		if(Link.TryEnd) {
			Mass.transform.parent = parentUP.transform;
		}
		if(up) {
			parentUP.transform.localPosition = new Vector3(parentUP.transform.localPosition.x, parentUP.transform.localPosition.y + 10, parentUP.transform.localPosition.z); 
			speed -= 1;
			if(speed <= 0) {
				up = false;
			}
		}
	
		// Falls 30 per frame, clamped so it lands exactly on the start height. The lever is
		// reversed once, after its forward animation stops.
		if(parentUP.transform.localPosition.y > start_pos_mass.y && !up) {
			if(!_lever.Auto_Play && temp && !up) {
				_lever.ReversOn();
				temp = false;
			}
			parentUP.transform.localPosition = new Vector3(parentUP.transform.localPosition.x, Mathf.Max(parentUP.transform.localPosition.y - 30, start_pos_mass.y), parentUP.transform.localPosition.z); 
		}
		if(!temp2 && !up) {
			if(Box.transform.localPosition.x > -100) {
				// The band is 20 to 100, exclusive. From a start y of 0, the fall passes 110, 80,
				// 50 and 20, so only 80 and 50 trigger the box.
				if(parentUP.transform.localPosition.y < 100) {
					if(parentUP.transform.localPosition.y > 20) {
						Box.PlayAnimation();
						temp2 = true;
					}
				}
			}
		}
	}
}
