/*
 * Snaps a dragged object to nearby targets once no touch is active. Targets are checked in order:
 * fixed intermediate positions, one-use slot objects, then end_position, which wins when in range
 * because it is checked last. If nothing is in range, the object goes back to start_position. A
 * registered EndEvent fires every frame the object rests exactly on end_position while dragging is
 * open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Drag_Object_Listner : MonoBehaviour
{
    protected EndEvent _endevent;

    public UIDragObject drag_script;

    public Vector2 start_position;
    public Vector2 end_position;

    /// <summary>
    /// Fixed snap points. Each one can be reused any number of times.
    /// </summary>
    public List<Vector2> temp_positions;
    public List<GameObject> tempGOs;
    /// <summary>
    /// Must have at least as many entries as tempGOs, and is read by the same index. A true entry
    /// means that slot is still free.
    /// </summary>
    public List<bool> tempGOs_bool;

    /// <summary>
    /// Half-width of the square capture area around each target. For example, with padding 20 and
    /// end (100, 0), an object at (110, -15) snaps to (100, 0).
    /// </summary>
    public int padingOfend;
    public int speed;

    public bool open_drag = false;
    public bool open_end = true;
    private bool temp = false;
	// Use this for initialization
	void Start () {
	
	}

    public void RegistracionEndEvent(EndEvent Listner)
    {
        _endevent = Listner;
    }

    /// <summary>
    /// temp2 records whether any target took the object in this call.
    /// </summary>
    private void Detaction(GameObject GO)
    {
        bool temp2 = false;

        for (int i = 0; i < temp_positions.Count; i++)
        {
            if (GO.transform.localPosition.x >= temp_positions[i].x - padingOfend)
            {
                if (GO.transform.localPosition.x <= temp_positions[i].x + padingOfend)
                {
                    if (GO.transform.localPosition.y >= temp_positions[i].y - padingOfend)
                    {
                        if (GO.transform.localPosition.y <= temp_positions[i].y + padingOfend)
                        {
                            temp2 = true;
                            GO.transform.localPosition = new Vector3(temp_positions[i].x, temp_positions[i].y, GO.transform.localPosition.z);
                            // Moving i past the end stops the loop at the first match.
                            i = temp_positions.Count;
                        }
                    }
                }
            }
        }

        if(tempGOs != null)
            {
        for (int i = 0; i < tempGOs.Count; i++)
        {
            if (GO.transform.localPosition.x >= tempGOs[i].transform.localPosition.x - padingOfend)
            {
                if (GO.transform.localPosition.x <= tempGOs[i].transform.localPosition.x + padingOfend)
                {
                    if (GO.transform.localPosition.y >= tempGOs[i].transform.localPosition.y - padingOfend)
                    {
                        if (GO.transform.localPosition.y <= tempGOs[i].transform.localPosition.y + padingOfend)
                        {
                            // Taking a slot marks it as used, so each slot accepts the object only
                            // once.
                            if (tempGOs_bool[i])
                            {
                                GO.transform.localPosition = new Vector3(tempGOs[i].transform.localPosition.x, tempGOs[i].transform.localPosition.y, GO.transform.localPosition.z);
                                tempGOs_bool[i] = false;
                                temp = true;
                                i = tempGOs.Count;
                            }
                            // temp is a field and not a local, so after any slot has been taken it
                            // stays true. Landing near a used slot then also counts as a hit, and
                            // the object is left where it is.
                            if (temp)
                            {
                                temp2 = true;
                            }
                        }
                    }
                }
            }
        }
        }

        if (GO.transform.localPosition.x >= end_position.x - padingOfend)
        {
            if (GO.transform.localPosition.x <= end_position.x + padingOfend)
            {
                if (GO.transform.localPosition.y >= end_position.y - padingOfend)
                {
                    // end_position takes the object only while open_end is true.
                    if (GO.transform.localPosition.y <= end_position.y + padingOfend && open_end)
                    {
                        temp2 = true;
                        GO.transform.localPosition = new Vector3(end_position.x, end_position.y, GO.transform.localPosition.z);
                    }
                }
            }
        }
        if (!temp2)
        {
            GO.transform.localPosition = new Vector3(start_position.x, start_position.y, GO.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Exact float comparison. It works because Detaction assigns the target coordinates directly.
    /// StartOn works the same way.
    /// </summary>
    public bool EndOn()
    {
        return (transform.localPosition.x == end_position.x && transform.localPosition.y == end_position.y);
    }

    public bool StartOn()
    {
        return (transform.localPosition.x == start_position.x && transform.localPosition.y == start_position.y);
    }

	// Update is called once per frame
    void Update()
    {
        // Dragging is enabled or disabled to match open_drag every frame.
        drag_script.enabled = open_drag;
        // Snapping runs on every frame with no active touch, not just once per release.
        if (open_drag && Input.touchCount < 1)
        {
            Detaction(gameObject);
        }

        if (transform.localPosition.x == end_position.x)
        {
            if (transform.localPosition.y == end_position.y )
            {
                if (open_drag && _endevent != null)
                    _endevent(this);
            }
        }
    }
}

/// <summary>
/// Callback type for the end event. It receives the listener that reached its end position.
/// </summary>
public delegate void EndEvent(Drag_Object_Listner sender);
