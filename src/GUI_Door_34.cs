/*
 * Runs a fire-and-ice puzzle using box distance checks each frame. Detaction lights the fire
 * object by swapping _fireOff1 for _animation1, but only while fire_animation is playing. Once it
 * is lit, DetactionLock and DetactionKey melt their ice sprites in 0.1 alpha, 10 scale steps,
 * spaced out by coroutines. Melting ice2 opens key_object and slides it down to y -250. Melting
 * ice sets lock_open, and the door opens while the selected action slot holds key34. Tilting the
 * device switches fire_animation off, which stops any further lighting.
 */
using UnityEngine;
using System.Collections;

public class GUI_Door_34 : MonoBehaviour {
	
	public UISprite Fire;
	
	public SpriteAnimation fire_animation;
	
	public GameObject det;
	public BaseButton key_object;
	public BaseButton Door;
	
	public UISprite ice;
	public UISprite ice2;
	
	public bool key_open = false;
	public bool lock_open = false;
	private bool temp = false;
	
	public Drag_Object_Listner fire;
	public UISprite _fireOff1;public SpriteAnimation _animation1;
	public bool lock_alfa = true;
	public bool lock_key = true;
	
	void Start () 
	{
		Door.ButtonOpen = false;
		Door.KeyCodeOpen = string.Empty;
		
		_fireOff1.enabled = true;
		_animation1.Repeat = false;
		_animation1.Auto_Play = false;
		
	}
	
	private void Detaction(GameObject GO,UISprite fireOFF,SpriteAnimation animat){
		// The box spans 50 either side of det in x, and from 200 below to 1 above det in y. E.g.
		// with det at (0,0) it accepts x -50..50 and y -200..1.
		if(GO.transform.localPosition.x >=  det.transform.localPosition.x -50){ 
			if(GO.transform.localPosition.x <=  det.transform.localPosition.x +50){ 
				if(GO.transform.localPosition.y >= det.transform.localPosition.y -200){ 
					if(GO.transform.localPosition.y <=  det.transform.localPosition.y +1)
					{
						// After tilting stops the source fire, no new lighting happens, but an
						// already lit _animation1 keeps playing.
						if(fire_animation.Auto_Play){
						fireOFF.gameObject.SetActive(false);
						animat.gameObject.SetActive(true);
						animat.Auto_Play = true;
						animat.Repeat = true;
						}
					}
				}}
		}
	}
	
	private void DetactionLock(GameObject GO,UISprite ice_){
		if(GO.transform.localPosition.x >=  ice_.gameObject.transform.localPosition.x -50){ 
			if(GO.transform.localPosition.x <=  ice_.gameObject.transform.localPosition.x +50){ 
				if(GO.transform.localPosition.y >= ice_.gameObject.transform.localPosition.y -50){ 
					if(GO.transform.localPosition.y <=  ice_.gameObject.transform.localPosition.y +50)
					{
						// Only a lit fire melts ice. lock_alfa blocks further steps until delta1
						// restores it 0.9 s later, so holding the fire on the ice melts it in
						// timed steps rather than one step per frame.
						if(_animation1.Auto_Play)
						if(lock_alfa){
						ice_.alpha -= 0.1f;
						ice_.transform.localScale = new Vector3(ice_.transform.localScale.x -10,ice_.transform.localScale.y -10,0);
							// Update reads the deactivated ice as the lock being open.
							if(ice_.alpha<=0) ice_.gameObject.SetActive(false);
						lock_alfa = false;
						StartCoroutine(delta1());
						}
					}
				}}
		}
	}
	
	private IEnumerator delta1(){
		yield return new WaitForSeconds(0.9f);
		lock_alfa = true;
	}
	
	private void DetactionKey(GameObject GO,UISprite ice_){
		if(GO.transform.localPosition.x >=  ice_.gameObject.transform.localPosition.x -50){ 
			if(GO.transform.localPosition.x <=  ice_.gameObject.transform.localPosition.x +50){ 
				if(GO.transform.localPosition.y >= ice_.gameObject.transform.localPosition.y -50){ 
					if(GO.transform.localPosition.y <=  ice_.gameObject.transform.localPosition.y +50)
					{
						// Works like the lock, but delta2 waits only 0.3 s, so ice2 melts three
						// times as often.
						if(_animation1.Auto_Play)
						if(lock_key){
						ice_.alpha -= 0.1f;
						ice_.transform.localScale = new Vector3(ice_.transform.localScale.x -10,ice_.transform.localScale.y -10,0);
							if(ice_.alpha<=0) ice_.gameObject.SetActive(false);
						lock_key = false;
						StartCoroutine(delta2());
						}
					}
				}
			}
		}
	}
	
	private IEnumerator delta2(){
		yield return new WaitForSeconds(0.3f);
		lock_key = true;
	}
	
	void Update () 
	{
		
		this.Detaction(fire.gameObject,_fireOff1,_animation1);
		this.DetactionLock(fire.gameObject,ice);
		this.DetactionKey(fire.gameObject,ice2);
		
		if(!ice.gameObject.activeInHierarchy){
				
			lock_open = true;
			
			
			// Checked each frame while the ice is gone.
			if(GUI_Ingame.Instance.ActionSlot_keyCode == "key34"){
				Door.ButtonOpen = true;
			}
		}
		if(!ice2.gameObject.activeInHierarchy){
			
			// key_open makes this block run once; temp then drives the key's slide.
			if(!key_open){
				key_open = true;
				key_object.ButtonOpen = true;
				temp = true;
			}
			
		}
		
		if(temp && key_open){
			// The key drops 10 per frame until y reaches -250 or less; e.g. from y 0 it takes 25
			// frames.
			if(key_object.gameObject.transform.localPosition.y >-250){
					key_object.gameObject.transform.localPosition = new Vector3(
						key_object.gameObject.transform.localPosition.x,
						key_object.gameObject.transform.localPosition.y-10,
						0
						);
						
					if(key_object.gameObject.transform.localPosition.y <= -250){
						temp = false;
					}
				}
		}
		
		// The cast truncates, so only readings with magnitude from 1 up to just under 2 count as a
		// tilt.
		if((int)Input.acceleration.x ==1 ||(int)Input.acceleration.x ==-1){
			fire_animation.Auto_Play = false;
			fire_animation.gameObject.SetActive(false);
			Fire.gameObject.SetActive(true);
		}
		
	}
}
