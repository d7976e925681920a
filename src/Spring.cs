/*
 * Moves this object by power times vector every frame while activ is true. The detaction event
 * stops it and records its position when the detector's name equals NameDet. Update starts it
 * again once the detector is no longer entered, name_old is "det" and plus is true.
 */
using UnityEngine;

public class Spring : MonoBehaviour
{
    public DetactionOb detaction;

    public int power;

    public Vector3 vector;
    public Vector3 start_pos;

    public bool activ = true;
    public bool plus = true;

    public string NameDet = "det";

	// Use this for initialization
	void Start () {
	    detaction.RegistracionEvent(EventDetaction);
	}

    void EventDetaction(DetactionOb sender)
    {
        if (detaction.name == NameDet)
        {
            activ = false;
            start_pos = gameObject.transform.localPosition;
            Debug.Log("" + start_pos);
        }

    }

    public bool OnEnd()
    {
        // Compares against the literal "det", not NameDet.
        return (detaction.enter && detaction.name == "det");
    }

	// Update is called once per frame
	void Update () {
	    if (!detaction.enter && (detaction.name_old == "det") && plus)
	    {
	        activ = true;
	    }

	    if (activ)
	    {
	        // For example, power 2 and vector (0, 1, 0) move the object 2 units up each frame.
	        transform.localPosition = new Vector3(transform.localPosition.x + power*vector.x, transform.localPosition.y + power * vector.y, transform.localPosition.z + power * vector.z);
	    }
	}
}
