/*
 * Switches this object between being held, falling under physics and resting snapped onto
 * DetactionObject, based on the left mouse button, a press on this object's BaseButton and the
 * DetactionOb flag enter_tag. Update checks the held state first, then the falling and snapping
 * states, so a single frame can change the Rigidbody more than once.
 */
using UnityEngine;

public class Drag : MonoBehaviour
{
    public bool NeedOffDrag;
    public GameObject DetactionObject;
    public bool OnEnd;
    public bool Free = true;
    private bool temp = true;
    private BaseButton BB;
    private DetactionOb detaction;
    public bool temp2;
	
    // Use this for initialization
    void Start()
    {
        // BaseButton and DetactionOb are both fetched from this same GameObject, and Update reads
        // detaction every frame.
        BB = (BaseButton)gameObject.GetComponent("BaseButton");
        BB.RegistratePressListener(Press1);
        detaction = (DetactionOb)gameObject.GetComponent("DetactionOb");
    }

    /// <summary>
    /// temp2 means the current press started on this object. A mouse release in Update clears it.
    /// </summary>
    private void Press1(BaseButton sender)
    {
        temp2 = true;
    }

    /// <summary>
    /// Undoes the lock that Update sets when NeedOffDrag is true, so dragging works again and the
    /// falling branch can run again.
    /// </summary>
    public void OnFree()
    {
        ((UIDragObject)gameObject.GetComponent("UIDragObject")).enabled = true;
        Free = true;
    }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            temp = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            temp = true;
            temp2 = false;
        }

        // The button is down and the press began here, so physics is turned off while the object
        // is being moved.
        if (!temp && temp2)
        {
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).isKinematic = true;
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).useGravity = false;
        }

        // Released outside the detection zone, the object falls under gravity. This does not
        // happen while Free is false.
        if (!detaction.enter_tag && !temp2 && Free)
        {
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).isKinematic = false;
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).useGravity = true;
            OnEnd = false;
        }

        if (detaction.enter_tag && !temp2)
        {
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).isKinematic = true;
            ((Rigidbody)gameObject.GetComponent("Rigidbody")).useGravity = false;
            // Only x and y are taken from the target. For example, a target at (100, 50) with this
            // object at (120, 40, -1) gives (100, 50, -1).
            transform.localPosition = new Vector3(DetactionObject.transform.localPosition.x, DetactionObject.transform.localPosition.y, transform.localPosition.z);
            if (NeedOffDrag)
            {
                ((UIDragObject)gameObject.GetComponent("UIDragObject")).enabled = false;
                Free = false;
            }
            OnEnd = true;
        }
    }
}
