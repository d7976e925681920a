/*
 * Runs a two-stone placement puzzle. Each herb click adds to CountTap and starts UpTap, which
 * removes that tap 1.2 seconds later, so CountTap counts the taps of the last 1.2 seconds. Three
 * such taps make Red draggable, and a further three make Blue draggable. While no finger touches
 * the screen, Detaction snaps each enabled stone into one of two slots or sends it home. Once Red
 * rests in the left slot and Blue in the right one, both glow, dragging ends and Door opens once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GUI_Door_18 : MonoBehaviour 
{
	public BaseButton herb1;
	public BaseButton herb2;
	public BaseButton herb3;
	public BaseButton Door;
	
	
	public UIDragObject Red;
    public UIDragObject Blue;

    public BaseButton Red_btn;
    public BaseButton Blue_btn;
	
	public int CountTap;
	
	
	private bool Drag = true;
	
	bool Open;
	
	private UISprite sprite;
	
	
	// Use this for initialization
	void Start () 
	{
		Open = false;
        Drag = true;
		// Both stones start out not draggable, and Update turns them on after the herb taps.
		Red.enabled = false;
		Blue.enabled = false;
		
		herb1.RegistrateClickListener(new ButtonClickEvent(onClickHerb));
		herb2.RegistrateClickListener(new ButtonClickEvent(onClickHerb));
		herb3.RegistrateClickListener(new ButtonClickEvent(onClickHerb));

        Red_btn.RegistrateClickListener(new ButtonClickEvent(OnClickRed));
        Blue_btn.RegistrateClickListener(new ButtonClickEvent(OnClickBlue));
	}

	void onClickHerb(BaseButton sender)
	{
		CountTap += 1;
		herb1.GetComponent<Animation>().Play();
		herb2.GetComponent<Animation>().Play();
		herb3.GetComponent<Animation>().Play();
		StartCoroutine(UpTap());
	}


	IEnumerator UpTap()
    {
        yield return new WaitForSeconds(1.2f);
		// The check keeps CountTap from going below zero when earlier taps expire after Update has
		// reset it to 0.
		if (CountTap > 0)
		{
			CountTap -= 1;
		}
    }

    void OnClickRed(BaseButton sender)
    {
    }
	
	void OnClickBlue(BaseButton sender)
	{
	}

    /// <summary>
    /// Slots in local units: the left one is x -210..-150 and the right one is x 140..227, both at
    /// y 20..100. Example: Red released at (-170, 50) snaps to (-180, 61, 0), while Red released at
    /// (0, 0) goes back to startPos. Either stone can land in either slot.
    /// </summary>
    void Detaction(GameObject GO, Vector3 startPos)
    {
        if (GO.transform.localPosition.x >= -210 && GO.transform.localPosition.x <= -150 && GO.transform.localPosition.y >= 20 && GO.transform.localPosition.y <= 100)
        {
            GO.transform.localPosition = new Vector3(-180, 61, 0);
        }
        else if (GO.transform.localPosition.x >= 140 && GO.transform.localPosition.x <= 227 && GO.transform.localPosition.y >= 20 && GO.transform.localPosition.y <= 100)
        {
            GO.transform.localPosition = new Vector3(184, 61, 0);
        }
        else
        {
            GO.transform.localPosition = startPos;
        } 
    }

    void Update()
	{
		if (CountTap < 0)
		{
			CountTap = 0;
		}
		
		if (CountTap > 2)
		{
			if (Red.enabled == false && !Door.ButtonOpen)
			{
				Red.enabled = true;
				Red.gameObject.GetComponent<Animation>().Play();
				Red_btn.enabled = false;
				// Resetting CountTap here means the Blue check below cannot pass in the same
				// frame, so Blue needs a fresh run of three taps.
				CountTap = 0;
			}
		}
		if (CountTap > 2)
		{
			if (Red.enabled == true && Blue.enabled == false && !Door.ButtonOpen)
			{
				Blue.enabled = true;
				Blue.gameObject.GetComponent<Animation>().Play();
				Blue_btn.enabled = false;
			}
		}
		
		
		if (Red.enabled && Input.touchCount < 1)
        {
            Detaction(Red.gameObject, new Vector3(80, -228, 0));
        }
		if (Blue.enabled && Input.touchCount < 1)
        {
            Detaction(Blue.gameObject, new Vector3(-80, -280, 0));
        }
		
		if (Drag == true)
		{
			// Exact float equality works because Detaction writes these exact values when it snaps
			// a stone into a slot.
			if (Red.transform.localPosition.x == -180 && Red.transform.localPosition.y == 61)
			{
				if (Blue.transform.localPosition.x == 184 && Blue.transform.localPosition.y == 61)
				{
					sprite = (UISprite)Red.gameObject.GetComponent("UISprite");
					sprite.spriteName = "red_glow";
					
					sprite = (UISprite)Blue.gameObject.GetComponent("UISprite");
					sprite.spriteName = "blue_glow";
					
					// Clearing Drag makes this win branch run only once.
					Drag = false;
					Door.OpenDoor();
                    Door.ButtonOpen = true;
					Red.enabled = false;
					Blue.enabled = false;
				}
			}
		}
	}

}
