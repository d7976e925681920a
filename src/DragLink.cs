/*
 * Slides this object up by speed each frame until it reaches Start_pos.y. If it is dragged below
 * End_pos.y, it is clamped there, dragging is disabled, TryEnd is set, and it is moved under
 * parent when one is set.
 */
using UnityEngine;

public class DragLink : MonoBehaviour
{
    public Vector2 End_pos;
    public Vector2 Start_pos;
    public float speed;
    public GameObject parent;
    public bool TryEnd;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
    void Update()
    {
        if (transform.localPosition.y < End_pos.y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, End_pos.y, transform.localPosition.z);
            ((UIDragObject)GetComponent("UIDragObject")).enabled = false;
            TryEnd = true;
            if (parent != null)
            {
                transform.parent = parent.transform;
            }
        }
        // The upward return stops once UIDragObject has been disabled by the clamp above.
        if (transform.localPosition.y < Start_pos.y && ((UIDragObject)GetComponent("UIDragObject")).enabled)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
        }
    }
}
