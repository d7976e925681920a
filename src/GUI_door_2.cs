using UnityEngine;

/// <summary>
/// This door is open as soon as it starts.
/// </summary>
public class GUI_door_2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LevelManager.Instance.OpenDoor=true;
	}
}
