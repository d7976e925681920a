/*
 * Opens the door once both rubies report EndOn, giving each ruby a glowing sprite while it does.
 * Every frame it also clamps the two wooden bars to x -350..-240 and 260..350.
 */
using UnityEngine;

public class GUI_Door_36 : MonoBehaviour {	
	
	public BaseButton Door;
	
	public Drag_Object_Listner rub1;
	public Drag_Object_Listner rub2;
	
	public UIDragObject Wood1;
	public UIDragObject Wood2;
	
	void Start () 
	{
		
	}
	
	private void rub_end(Drag_Object_Listner _GO){
		if(_GO.EndOn()){
			((UISprite)_GO.GetComponent("UISprite")).spriteName = "red_glow";
			((UISprite)_GO.GetComponent("UISprite")).MakePixelPerfect();
		}else{
			((UISprite)_GO.GetComponent("UISprite")).spriteName = "red";
			((UISprite)_GO.GetComponent("UISprite")).MakePixelPerfect();
		}
	}
	
	void Update () 
	{
		// The sprites are reset every frame, so a ruby that leaves its end spot loses the glow.
		rub_end(rub1);
		rub_end(rub2);
		
		if(Wood1.transform.localPosition.x> -240){Wood1.transform.localPosition = new Vector3(-240,Wood1.transform.localPosition.y,0);}
		if(Wood1.transform.localPosition.x< -350){Wood1.transform.localPosition = new Vector3(-350,Wood1.transform.localPosition.y,0);}
		if(Wood2.transform.localPosition.x> 350){Wood2.transform.localPosition = new Vector3(350,Wood2.transform.localPosition.y,0);}
		if(Wood2.transform.localPosition.x< 260){Wood2.transform.localPosition = new Vector3(260,Wood2.transform.localPosition.y,0);}
		
		
		// The ButtonOpen guard makes OpenDoor run only once.
		if(rub1.EndOn() && rub2.EndOn() && !Door.ButtonOpen){
			Door.ButtonOpen = true;
			Door.OpenDoor();
		}
		
	}
}
