/*
 * Runs a two-stage drop-and-arrange puzzle. Clicking any herb sets open, which makes the current
 * pair (temp1, temp2) fall each frame. If the lean is right of -250, the pieces stop at their
 * start positions and become draggable. Otherwise they fall below -500 and are reset to fixed
 * spawn points, waiting for another herb click. The first landing switches to the second pair and
 * disables the lean; the second sets two_part, after which herb clicks are ignored. Separately,
 * each piece glows while it sits exactly on one of two of its listener's temp_positions, and when
 * all four glow the door opens once.
 */
using UnityEngine;

public class GUI_Door_33 : MonoBehaviour {
	
	public BaseButton Door;
	
	public UIDragObject lean;
	public BaseButton herb1;public BaseButton herb2;public BaseButton herb3;
	public Drag_Object_Listner red1; public Drag_Object_Listner blue1;
	public Drag_Object_Listner red2; public Drag_Object_Listner blue2;
	/// <summary>
	/// This pair is what the fall logic moves: first red1/blue1, then red2/blue2 after the first
	/// landing.
	/// </summary>
	private Drag_Object_Listner temp1;private Drag_Object_Listner temp2;
	
	public Vector3 start_pos_red;
	public Vector3 start_pos_blue;
	
	/// <summary>
	/// Set by a herb click; while true, Update lowers temp1 by 12 and temp2 by 10 each frame.
	/// </summary>
	bool open = false;
	
	/// <summary>
	/// one_part marks the first landing and two_part the second.
	/// </summary>
	bool one_part = false;
	bool two_part = false;
	
	void Start () 
	{
			herb1.RegistrateClickListener(onClickHerb);
			herb2.RegistrateClickListener(onClickHerb);
			herb3.RegistrateClickListener(onClickHerb);
			// The first pair cannot be dragged until it lands at its start position.
			red1.open_drag = false;
			blue1.open_drag = false;
			
			// Respawn points for a pair that falls below -500; these overwrite any inspector
			// values.
			start_pos_red = new Vector3(-77,430,0);
			start_pos_blue = new Vector3(50,430,0);
			
			temp1 = red1;
			temp2 = blue1;
	}
	
	private void onClickHerb(BaseButton sender){
		// A click while the pieces are already falling, or after both stages, does nothing.
		if(!open && !two_part){
			
			open = true;
			
		}
	}
	
	private bool bl_1 = false;
	private bool bl_2 = false;
	
	private bool red_1 = false;
	private bool red_2 = false;
	
	void Update () 
	{
		// Keeps the lean at x 0 or less; a landing needs it to be right of -250.
		if(lean.transform.localPosition.x>0){
			lean.transform.localPosition = new Vector3(0,lean.transform.localPosition.y,0);
		}
		
		// Floats are compared exactly, so a red piece counts only when it sits precisely on slot 3
		// or 4 of its temp_positions (slots 2 or 3 for the yellow pieces).
		if(
		(red1.transform.localPosition.x == red1.temp_positions[3].x && red1.transform.localPosition.y==red1.temp_positions[3].y) || 
		(red1.transform.localPosition.x == red1.temp_positions[4].x && red1.transform.localPosition.y==red1.temp_positions[4].y) 
		){
			((UISprite)red1.gameObject.GetComponent("UISprite")).spriteName = "red_glow";
			((UISprite)red1.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			red_1 = true;
		}else{
			red_1 = false;
			((UISprite)red1.gameObject.GetComponent("UISprite")).spriteName = "red";
			((UISprite)red1.gameObject.GetComponent("UISprite")).MakePixelPerfect();
		}
			if(
		(red2.transform.localPosition.x == red2.temp_positions[3].x && red2.transform.localPosition.y==red2.temp_positions[3].y) || 
		(red2.transform.localPosition.x == red2.temp_positions[4].x && red2.transform.localPosition.y==red2.temp_positions[4].y) 
		){
			((UISprite)red2.gameObject.GetComponent("UISprite")).spriteName = "red_glow";
			((UISprite)red2.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			red_2 = true;
		}else{
			((UISprite)red2.gameObject.GetComponent("UISprite")).spriteName = "red";
			((UISprite)red2.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			red_2 = false;
		}
		if(
		(blue1.transform.localPosition.x == blue1.temp_positions[2].x && blue1.transform.localPosition.y==blue1.temp_positions[2].y) || 
		(blue1.transform.localPosition.x == blue1.temp_positions[3].x && blue1.transform.localPosition.y==blue1.temp_positions[3].y) 
		){
			((UISprite)blue1.gameObject.GetComponent("UISprite")).spriteName = "yellow_glow";
			((UISprite)blue1.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			bl_1 = true;
		}else{
			((UISprite)blue1.gameObject.GetComponent("UISprite")).spriteName = "yellow";
			((UISprite)blue1.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			bl_1 = false;
		}
			if(
		(blue2.transform.localPosition.x == blue2.temp_positions[2].x && blue2.transform.localPosition.y==blue2.temp_positions[2].y) || 
		(blue2.transform.localPosition.x == blue2.temp_positions[3].x && blue2.transform.localPosition.y==blue2.temp_positions[3].y) 
		){
			((UISprite)blue2.gameObject.GetComponent("UISprite")).spriteName = "yellow_glow";
			((UISprite)blue2.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			bl_2 = true;
		}else{
			((UISprite)blue2.gameObject.GetComponent("UISprite")).spriteName = "yellow";
			((UISprite)blue2.gameObject.GetComponent("UISprite")).MakePixelPerfect();
			bl_2 = false;
		}
		
		// The ButtonOpen guard makes OpenDoor run once, even though the glow flags are recomputed
		// every frame.
		if(red_1 && red_2 && bl_1 && bl_2 && !Door.ButtonOpen){
			Door.OpenDoor();
			Door.ButtonOpen = true;
		}
		
		
		
		if(open){
			
			temp1.transform.localPosition = new Vector3(
			temp1.transform.localPosition.x,
			temp1.transform.localPosition.y-12,
			0
			);
			
			temp2.transform.localPosition = new Vector3(
			temp2.transform.localPosition.x,
			temp2.transform.localPosition.y-10,
			0
			);
			
			// With the lean right of -250, a piece that has fallen below its start_position is
			// snapped back onto it and made draggable.
			if(lean.transform.localPosition.x>-250){
				
				if(temp1.transform.localPosition.y< temp1.start_position.y){
					
					temp1.transform.localPosition = temp1.start_position;
					 temp1.open_drag = true;
				}
			}
			
			if(lean.transform.localPosition.x>-250){
				
				if(temp2.transform.localPosition.y< temp2.start_position.y){
					
					temp2.transform.localPosition = temp2.start_position;
					 temp2.open_drag = true;
					
					// two_part is set only on the second landing, because one_part is still false
					// during the first.
					if(one_part){
							two_part = true;	
					}
					
					open = false;
					
					one_part = true;
					
					lean.enabled = false;
					
					// After this swap, the next herb click drops the second pair.
					temp1 = red2;
					temp2 = blue2;
				}
			}
			
			// When the pieces fall through, both are moved to the respawn points and falling stops
			// until another herb click.
			if(temp1.transform.localPosition.y< -500){
			open = false;
			
				temp1.transform.localPosition = start_pos_red;
				temp2.transform.localPosition = start_pos_blue;
				
				
			}
			
		}
	}
}
