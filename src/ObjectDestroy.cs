/*
 * Breaks an object apart over several calls. Each click on Wood, or each call to Next, shows one
 * more hidden part. The first call after all parts are shown plays the Animation on every part,
 * hides the main body and increments GUI_Ingame's PublicCount. With NeedDestory set, this object
 * then deactivates itself once no part animation is still playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectDestroy : MonoBehaviour
{

    public BaseButton Wood;

    public GameObject Main_parts;
    public List<GameObject> Parts;

    public bool NeedDestory;
    private int count;

	// Use this for initialization
    void Start()
    {
        for (int i = 0; i < Parts.Count; i++)
        {
            Parts[i].gameObject.SetActive(false);
        }
        if (Wood != null)
        {
            // Wood is optional. Without it, only Next advances the sequence.
            Wood.RegistrateClickListener(OnClickWood);
        }
        count = 0;
        // Resets the shared counter that each finished object adds one to.
        GUI_Ingame.Instance.PublicCount = 0;
    }

    void OnClickWood(BaseButton sender)
    {
        // With three parts, calls one to three reveal parts and call four finishes. Any later call
        // repeats the finishing branch and adds to PublicCount again.
        if (count < Parts.Count)
        {
            Parts[count].gameObject.SetActive(true);
            count++;
        }
        else
        {
            for (int i = 0; i < Parts.Count; i++)
            {
                // Every part needs an Animation component.
                Parts[i].GetComponent<Animation>().Play();
            }
            if (Main_parts != null)
            {
                Main_parts.SetActive(false);
            }
            Wood.gameObject.SetActive(false);
            GUI_Ingame.Instance.PublicCount++;
            Debug.Log("l" + GUI_Ingame.Instance.PublicCount);
        }
    }

    public void Next()
    {
        if (count < Parts.Count)
        {
            Parts[count].gameObject.SetActive(true);
            count++;
        }
        else
        {
            if (Wood != null)
            {
                Wood.gameObject.SetActive(false);
            }
            if (Main_parts != null)
            {
                Main_parts.SetActive(false);
            }

            for (int i = 0; i < Parts.Count; i++)
            {
                Parts[i].GetComponent<Animation>().Play();
            }
            GUI_Ingame.Instance.PublicCount++;
            Debug.Log("l" + GUI_Ingame.Instance.PublicCount);
        }
    }
	// Update is called once per frame
	void Update ()
	{
	    // Main_parts must be set whenever NeedDestory is true, because it is read here every
	    // frame.
	    if (NeedDestory && !Main_parts.activeInHierarchy)
	    {
	        var test = true;
	        for (int i = 0; i < Parts.Count; i++)
	        {
                if(Parts[i].GetComponent<Animation>().isPlaying)
                    test = false;
	        }

	        if (test)
	            gameObject.SetActive(false);
	    }

	}
}
