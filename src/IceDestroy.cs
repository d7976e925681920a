/*
 * Melts the ice sprite while Des sits inside a box around it and Destoy_object is active. Each hit
 * lowers the ice's alpha by 0.1 and its scale by 10, then waits 0.5 s before the next hit can
 * count. When alpha reaches zero or below, both the ice and this object are deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceDestroy : MonoBehaviour {
    public UISprite ice;
    public SpriteAnimation Destoy_object;
    public GameObject Des;

    public Vector2 Padding;
    private Vector2 usePading;
    public bool UsingDefaulPadding = true;

    private bool lock_alfa = true;
	// Use this for initialization
	void Start () {
        // Half-size of the capture box. It defaults to 100 by 100 unless custom Padding is chosen.
        if(UsingDefaulPadding)
            usePading = new Vector2(100, 100);
        else
        {
            usePading = Padding;
        }
	}

    private void DetactionLock(GameObject GO, UISprite ice_)
    {
        if (GO.transform.localPosition.x >= ice_.gameObject.transform.localPosition.x - usePading.x)
        {
            if (GO.transform.localPosition.x <= ice_.gameObject.transform.localPosition.x + usePading.x)
            {
                if (GO.transform.localPosition.y >= ice_.gameObject.transform.localPosition.y - usePading.y)
                {
                    if (GO.transform.localPosition.y <= ice_.gameObject.transform.localPosition.y + usePading.y && Destoy_object.gameObject.activeInHierarchy && lock_alfa)
                    {
                        ice_.alpha = ice_.alpha - 0.1f;
                        // The z scale is set to 0 on every hit.
                        ice_.transform.localScale = new Vector3(ice_.transform.localScale.x - 10, ice_.transform.localScale.y - 10, 0);
                        if (ice_.alpha <= 0)
                        {
                            ice_.gameObject.SetActive(false);
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            // Starting from alpha 1, melting takes about ten hits, so at least 4.5
                            // s of contact, because each hit closes this lock for 0.5 s.
                            lock_alfa = false;
                            StartCoroutine(delta1());
                        }
                    }
                }
            }
        }
    }

    private IEnumerator delta1()
    {
        yield return new WaitForSeconds(0.5f);
        lock_alfa = true;
    }
	// Update is called once per frame
	void Update ()
	{
	    DetactionLock(Des, ice);
	}
}
