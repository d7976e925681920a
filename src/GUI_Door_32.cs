/*
 * Runs a board puzzle while this door is the active one. The left and right boards are kept at x
 * 58 or more and lose their drag once past x 500. Only when both have lost it do the upper and
 * lower boards become draggable. When both of those are more than 450 units either side of zero,
 * the door opens and their drag is turned off.
 */
using UnityEngine;

public class GUI_Door_32 : MonoBehaviour {
	
	public BaseButton Door;
	
	public GameObject _boardUP;
	public GameObject _boardDOWN;
	public UIDragObject boardUP_Dr;
	public UIDragObject boardDOWN_Dr;
	
	
	public GameObject _boardleft;
	public GameObject _boardright;
	
	
	public UIDragObject boardleft;
	public UIDragObject boardright;
	
	
	
	void Start () 
	{
		Door.ButtonOpen = false;
		// The upper and lower boards stay locked until both side boards are cleared.
		boardUP_Dr.enabled = false;
		boardDOWN_Dr.enabled = false;
	}

	void Update () 
	{
		
		if(LevelManager.Instance.DoorsAction==this.gameObject)
		{
			
			if(_boardright.transform.localPosition.x<58) _boardright.transform.localPosition = new Vector3(58,_boardright.transform.localPosition.y,_boardright.transform.localPosition.z); 
			if(_boardleft.transform.localPosition.x<58) _boardleft.transform.localPosition = new Vector3(58,_boardleft.transform.localPosition.y,_boardleft.transform.localPosition.z); 
			
			if(_boardright.transform.localPosition.x>500){boardright.enabled = false; }
			if(_boardleft.transform.localPosition.x>500){boardleft.enabled = false; }
			if(!boardleft.enabled && !boardright.enabled){boardUP_Dr.enabled = true;boardDOWN_Dr.enabled=true;}
			
			
			
			if(_boardUP.transform.localPosition.x>450 || _boardUP.transform.localPosition.x<-450)
			{
				if(_boardDOWN.transform.localPosition.x>450 || _boardDOWN.transform.localPosition.x<-450)
				{
					Door.ButtonOpen = true;
					boardDOWN_Dr.enabled = false;
					boardUP_Dr.enabled = false;
				}
			}
		}	
	}
}
