/*
 * Lights three colour pairs of draggable pieces and opens a door once every pair sits on a
 * matching pair of slots. Start takes the slot coordinates from Red1. Each Update works out the
 * three per-colour flags from scratch, so a piece moved off its slot loses its glow on the next
 * frame. Each colour is tested against slot pairs (2,4), (0,3) and (1,5), in either order, using
 * exact float equality of local x and y. The sprites are then set to their glow or plain variants,
 * and the door opens on the first frame all three flags hold.
 */
using UnityEngine;
using System.Collections.Generic;


public class GUI_Door_26 : MonoBehaviour 
{

    /// <summary>
    /// Two pieces per colour; the two pieces of one colour are interchangeable, since each test
    /// accepts either piece on either slot of a pair.
    /// </summary>
    public Drag_Object_Listner Red1;
    public Drag_Object_Listner Red2;
    public Drag_Object_Listner Blue1;
    public Drag_Object_Listner Blue2;
    public Drag_Object_Listner Yellow1;
    public Drag_Object_Listner Yellow2;
    /// <summary>
    /// Slot coordinates taken from Red1 in Start; the checks read indexes 0 to 5, so the list needs
    /// at least six entries or Update throws an out-of-range error.
    /// </summary>
    public List<Vector2> temp_position;
    public BaseButton Door;
    public bool ok;
    /// <summary>
    /// Per-frame results, cleared at the top of every Update so they only reflect current
    /// positions.
    /// </summary>
    private bool red_ok;
    private bool blue_ok;
    private bool yellow_ok;
    /// <summary>
    /// Base slot of the pair under test: 2, then 0, then 1, with the partner slot at i+2, i+3 and
    /// i+4 respectively.
    /// </summary>
    private int i;
    // Use this for initialization

    private void Start () 
    {
        // Starting closed lets the final check in Update trigger the opening.
        Door.ButtonOpen = false;
        // Every colour is measured against Red1's slots; the other five pieces' own slot lists are
        // never read.
        temp_position = Red1.temp_positions;
	}
	
	// Update is called once per frame
    private void Update()
    {
        red_ok = false;
        blue_ok = false;
        yellow_ok = false;
        // First pair: slots 2 and 4.
        i = 2;
        // Because && binds tighter than ||, this reads as (Red1 on slot i and Red2 on slot i+2) or
        // (Red2 on slot i and Red1 on slot i+2), so either piece may take either slot. Positions
        // are compared with ==, so a piece slightly off, such as x 120.001 against a slot at 120,
        // does not count.
        if (((Red1.transform.localPosition.x == temp_position[i].x && Red1.transform.localPosition.y == temp_position[i].y)
            && (Red2.transform.localPosition.x == temp_position[i + 2].x && Red2.transform.localPosition.y == temp_position[i + 2].y))
            || (Red2.transform.localPosition.x == temp_position[i].x && Red2.transform.localPosition.y == temp_position[i].y)
            && Red1.transform.localPosition.x == temp_position[i + 2].x && Red1.transform.localPosition.y == temp_position[i + 2].y)
        {       
                red_ok = true;
        }        
        // Same two-way test for the blue pair on slots 2 and 4.
        if (((Blue1.transform.localPosition.x == temp_position[i].x && Blue1.transform.localPosition.y == temp_position[i].y)
            && (Blue2.transform.localPosition.x == temp_position[i + 2].x && Blue2.transform.localPosition.y == temp_position[i + 2].y))
            || (Blue2.transform.localPosition.x == temp_position[i].x && Blue2.transform.localPosition.y == temp_position[i].y)
            && Blue1.transform.localPosition.x == temp_position[i + 2].x && Blue1.transform.localPosition.y == temp_position[i + 2].y)
        {       
                blue_ok = true;
        }       
        // Same two-way test for the yellow pair on slots 2 and 4.
        if (((Yellow1.transform.localPosition.x == temp_position[i].x && Yellow1.transform.localPosition.y == temp_position[i].y)
            && (Yellow2.transform.localPosition.x == temp_position[i + 2].x && Yellow2.transform.localPosition.y == temp_position[i + 2].y))
            || (Yellow2.transform.localPosition.x == temp_position[i].x && Yellow2.transform.localPosition.y == temp_position[i].y)
            && Yellow1.transform.localPosition.x == temp_position[i + 2].x && Yellow1.transform.localPosition.y == temp_position[i + 2].y)
        {        
                yellow_ok = true;
        }

        // Second pair: slots 0 and 3. Colours already matched are skipped, so a colour counts as
        // placed if it fills any one of the three pairs.
        i = 0;
        if (!red_ok)
        {
            if (((Red1.transform.localPosition.x == temp_position[i].x && Red1.transform.localPosition.y == temp_position[i].y)
               && (Red2.transform.localPosition.x == temp_position[i + 3].x && Red2.transform.localPosition.y == temp_position[i + 3].y))
               || (Red2.transform.localPosition.x == temp_position[i].x && Red2.transform.localPosition.y == temp_position[i].y)
               && Red1.transform.localPosition.x == temp_position[i + 3].x && Red1.transform.localPosition.y == temp_position[i + 3].y)
            {
                red_ok = true;
            }
        }
        if (!blue_ok)
        {
            if (((Blue1.transform.localPosition.x == temp_position[i].x && Blue1.transform.localPosition.y == temp_position[i].y)
               && (Blue2.transform.localPosition.x == temp_position[i + 3].x && Blue2.transform.localPosition.y == temp_position[i + 3].y))
               || (Blue2.transform.localPosition.x == temp_position[i].x && Blue2.transform.localPosition.y == temp_position[i].y)
               && Blue1.transform.localPosition.x == temp_position[i + 3].x && Blue1.transform.localPosition.y == temp_position[i + 3].y)
            {
                blue_ok = true;
            }
        }
        if (!yellow_ok)
        {
            if (((Yellow1.transform.localPosition.x == temp_position[i].x && Yellow1.transform.localPosition.y == temp_position[i].y)
               && (Yellow2.transform.localPosition.x == temp_position[i + 3].x && Yellow2.transform.localPosition.y == temp_position[i + 3].y))
               || (Yellow2.transform.localPosition.x == temp_position[i].x && Yellow2.transform.localPosition.y == temp_position[i].y)
               && Yellow1.transform.localPosition.x == temp_position[i + 3].x && Yellow1.transform.localPosition.y == temp_position[i + 3].y)
            {
                yellow_ok = true;
            }
        }

        // Third pair: slots 1 and 5. Index 5 is the highest read, hence the six-entry minimum.
        i = 1;
        if (!red_ok)
        {
            if (((Red1.transform.localPosition.x == temp_position[i].x && Red1.transform.localPosition.y == temp_position[i].y)
              && (Red2.transform.localPosition.x == temp_position[i + 4].x && Red2.transform.localPosition.y == temp_position[i + 4].y))
              || (Red2.transform.localPosition.x == temp_position[i].x && Red2.transform.localPosition.y == temp_position[i].y)
              && Red1.transform.localPosition.x == temp_position[i + 4].x && Red1.transform.localPosition.y == temp_position[i + 4].y)
            {
                red_ok = true;
            }
        }
        if (!blue_ok)
        {
            if (((Blue1.transform.localPosition.x == temp_position[i].x && Blue1.transform.localPosition.y == temp_position[i].y)
               && (Blue2.transform.localPosition.x == temp_position[i + 4].x && Blue2.transform.localPosition.y == temp_position[i + 4].y))
               || (Blue2.transform.localPosition.x == temp_position[i].x && Blue2.transform.localPosition.y == temp_position[i].y)
               && Blue1.transform.localPosition.x == temp_position[i + 4].x && Blue1.transform.localPosition.y == temp_position[i + 4].y)
            {
                blue_ok = true;
            }
        }
        if (!yellow_ok)
        {
            if (((Yellow1.transform.localPosition.x == temp_position[i].x && Yellow1.transform.localPosition.y == temp_position[i].y)
               && (Yellow2.transform.localPosition.x == temp_position[i + 4].x && Yellow2.transform.localPosition.y == temp_position[i + 4].y))
               || (Yellow2.transform.localPosition.x == temp_position[i].x && Yellow2.transform.localPosition.y == temp_position[i].y)
               && Yellow1.transform.localPosition.x == temp_position[i + 4].x && Yellow1.transform.localPosition.y == temp_position[i + 4].y)
            {
                yellow_ok = true;
            }
        }

        // Sprites are reassigned every frame in both branches, so a pair returns to its plain
        // sprite as soon as either piece leaves its slot; MakePixelPerfect is re-run after each
        // swap.
        if (blue_ok)
        {
            Blue1.gameObject.GetComponent<UISprite>().spriteName = "blue_glow";
            Blue1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Blue2.gameObject.GetComponent<UISprite>().spriteName = "blue_glow";
            Blue2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            Blue1.gameObject.GetComponent<UISprite>().spriteName = "blue";
            Blue1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Blue2.gameObject.GetComponent<UISprite>().spriteName = "blue";
            Blue2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        // Same glow-or-plain switch for the red pair.
        if (red_ok)
        {
            Red1.gameObject.GetComponent<UISprite>().spriteName = "red_glow";
            Red1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Red2.gameObject.GetComponent<UISprite>().spriteName = "red_glow";
            Red2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            Red1.gameObject.GetComponent<UISprite>().spriteName = "red";
            Red1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Red2.gameObject.GetComponent<UISprite>().spriteName = "red";
            Red2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        // Same glow-or-plain switch for the yellow pair.
        if (yellow_ok)
        {
            Yellow1.gameObject.GetComponent<UISprite>().spriteName = "yellow_glow";
            Yellow1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Yellow2.gameObject.GetComponent<UISprite>().spriteName = "yellow_glow";
            Yellow2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            Yellow1.gameObject.GetComponent<UISprite>().spriteName = "yellow";
            Yellow1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            Yellow2.gameObject.GetComponent<UISprite>().spriteName = "yellow";
            Yellow2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        // The !Door.ButtonOpen guard, together with setting ButtonOpen before OpenDoor, stops
        // OpenDoor from being called again on later frames while all pairs stay placed. Moving a
        // piece afterwards only drops its glow and does not close the door.
        if (blue_ok && red_ok && yellow_ok && !Door.ButtonOpen)
        {
            Door.ButtonOpen = true;
            Door.OpenDoor();
        }
    }
}
