/*
 * Moves this object by speed toward the left or right on each click it receives, until it passes
 * End_position.x in that direction. Once that happens, TryEnd stays true and further clicks do
 * nothing. PlayAnimation can run only once. It hides ActivSprite, disables the collider, and
 * activates and plays the Animation on every other child.
 */
using UnityEngine;

public class ObjectTapDrag : MonoBehaviour
{
    public float speed;
    public Vector2 End_position;
    public bool Need_End_Position;
    public bool Left;
    public bool TryEnd;
    public GameObject ActivSprite;
    public GameObject Child;
    
	// Use this for initialization
	void Start () {
	   
	}

    public void PlayAnimation()
    {
        // On a second call ActivSprite is already inactive, so the call does nothing.
        if (ActivSprite.activeInHierarchy)
        {
            ActivSprite.SetActive(false);
            ((BoxCollider)GetComponent("BoxCollider")).enabled = false;
            for (int i = 0; i < transform.GetChildCount(); i++)
            {
                if (transform.GetChild(i).gameObject != ActivSprite)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                    // Each child other than ActivSprite must have an Animation component.
                    transform.GetChild(i).GetComponent<Animation>().Play();
                }
            }
        }
    }

    void OnClick()
    {
        if(TryEnd)
            return;
        if (Left)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - speed, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x + speed, transform.localPosition.y, transform.localPosition.z);
        }
    }
	// Update is called once per frame
	void Update () {
	    if (ActivSprite.activeInHierarchy)
	    {
	        // Child follows this object only while ActivSprite is shown.
	        Child.transform.localPosition = transform.localPosition;
	    }

	    if (Left && Need_End_Position)
	    {
	        // The check is inclusive and is never reset.
	        if (transform.localPosition.x <= End_position.x)
	        {
	            TryEnd = true;
	        }
	    }

        if (!Left && Need_End_Position)
        {
            if (transform.localPosition.x >= End_position.x)
            {
                TryEnd = true;
            }
        }
	}
}
