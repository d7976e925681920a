/*
 * Shows either a fire animation or a static sprite, and turns the fire off when the device is
 * tilted while LevelManager's DoorsAction is this object's Door.
 */
using UnityEngine;

public class FireBig_ : MonoBehaviour
{
    public UISprite Fire;
    public SpriteAnimation fire_animation;
    public bool off_fire;
    public GameObject Door;
    public bool startFireOn = true;

	// Use this for initialization
	void Start () {
	    if(startFireOn)
            OnFire();
        else
            OffFire();
	}

    public void OnFire()
    {
        fire_animation.Auto_Play = true;
        fire_animation.gameObject.SetActive(true);
        Fire.gameObject.SetActive(false);
        off_fire = false;
    }

    public void OffFire()
    {
        fire_animation.Auto_Play = false;
        fire_animation.gameObject.SetActive(false);
        Fire.gameObject.SetActive(true);
        off_fire = true;
    }
	// Update is called once per frame
    void Update()
    {
	    if(LevelManager.Instance.DoorsAction == Door)
	    {
	        // The cast truncates toward zero, so only an x acceleration with magnitude from 1 up
	        // to but not including 2 matches. For example, 1.7 becomes 1 and matches, 0.9 becomes
	        // 0 and does not. Nothing in this class turns the fire back on except OnFire.
	        if ((int) Input.acceleration.x == 1 || (int) Input.acceleration.x == -1)
	        {
	            OffFire();
	        }
	    }
    }
}
