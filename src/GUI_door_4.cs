/*
 * Marks the level's door open on wake; clicking Image plays its animation and clears its
 * ButtonOpen flag.
 */
using UnityEngine;

public class GUI_door_4 : MonoBehaviour {
	public BaseButton Image;



	void Awake()
	{
	LevelManager.Instance.OpenDoor=true;
		Image.RegistrateClickListener(OnClickImage);
	}
	

	void OnClickImage(BaseButton sender)
	{
		Image.gameObject.GetComponent<Animation>().Play();
		Image.ButtonOpen=false;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
