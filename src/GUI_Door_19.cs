/*
 * Keeps the draggable Wood within a vertical band: every frame its local y is clamped to between
 * -270 and -65, and x and z are left as they are.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GUI_Door_19 : MonoBehaviour 
{
	public UIDragObject Wood;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (Wood.transform.localPosition.y > -65)
        {
            Wood.transform.localPosition = new Vector3(Wood.transform.localPosition.x, -65, Wood.transform.localPosition.z);
        }
        if (Wood.transform.localPosition.y < -270)
        {
            Wood.transform.localPosition = new Vector3(Wood.transform.localPosition.x, -270, Wood.transform.localPosition.z);
		}
}
}
