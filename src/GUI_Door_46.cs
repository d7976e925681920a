/*
 * Swings parent1 with the device tilt and calls Box.Next each time the swing reaches either end.
 * Once Main_part is inactive, it drops the key and hides Box after the box's pieces stop
 * animating. temp rearms Next only after the swing returns toward the centre, and Destoy_Box
 * latches the key release.
 */
using UnityEngine;

public class GUI_Door_46 : MonoBehaviour {
	private float Speed;
	public GameObject parent1, key, Main_part;
	public ObjectDestroy Box;
	private bool Destoy_Box = false;
	private bool temp = false;
	private float _x;

	void Start () {
	
	}

	void Update () {
		// Tilt maps to Speed clamped to ±30: acceleration 0.3 gives 18, and 0.7 gives 42, which is
		// clamped to 30.
		Speed = 60 * Input.acceleration.x;
		if(Speed > 30) {Speed = 30;}
		if(Speed < -30) {Speed = -30;}
		if(parent1.transform.localPosition.x < 301 ) {
			if(parent1.transform.localPosition.x > -301) {
				// Tilts whose Speed is within ±12 leave the pose alone. Otherwise x is Speed × 10,
				// y is |Speed| × 2 and the roll is Speed degrees, so full tilt puts x at ±300 and
				// y at 60.
				if(Speed > 12 || Speed < -12) {
					parent1.transform.localPosition = new Vector3(Speed * 10, Mathf.Abs(Speed) * 2 , parent1.transform.localPosition.z);
					parent1.transform.localEulerAngles = new Vector3(0, 0, Speed);
				}
			}
		}
		if(parent1.transform.localPosition.x >= 300 || parent1.transform.localPosition.x <= -300 ) {
			if(!temp) {
				temp = true;
				Box.Next();
			}
		}
		// Next is rearmed only once x is back inside ±200, so holding full tilt calls it once.
		if(parent1.transform.localPosition.x < 200 ) {
			if(parent1.transform.localPosition.x > -200) {
				temp = false;
			}
		}
		// Runs once: the key moves under this object with its rotation cleared.
		if(!Main_part.activeInHierarchy && !Destoy_Box) {
			Destoy_Box = true;
			key.transform.parent = transform;
			key.transform.localEulerAngles = new Vector3(0, 0, 0);
		} 
		if(Destoy_Box) {
			if(key != null) {
				if(key.transform.localPosition.y > -150) {
					// Each frame the key drops 20 and steps 10 toward x 0, until y is at most
					// -150.
					if(key.transform.localPosition.x >= 0) {
						_x = -10;
					} else {
						_x = 10;
					}
					key.transform.localPosition = new Vector3(key.transform.localPosition.x + _x, key.transform.localPosition.y - 20, key.transform.localPosition.z); 
				}
			}
			if(Box.gameObject.activeInHierarchy) {
				bool temp2 = true;
				for(int a = 0; a < Box.transform.GetChildCount(); a ++) {
					// Every child other than Main_part needs an Animation component; Box is hidden
					// only when none of them is playing.
					if(Box.transform.GetChild(a).gameObject != Main_part.gameObject) {
						if(Box.transform.GetChild(a).gameObject.GetComponent<Animation>().isPlaying) {
							temp2 = false;
						}
					}
				}
				if(temp2) {
					Box.gameObject.SetActive(false);
				}
			}
		}
	}
}
