/*
 * Opens the door once both boards have been detected. Each board's DetactionOb event disables that
 * board's BoxCollider. Update treats two disabled colliders as solved and then turns off both
 * boards' UIDragObject so they can no longer be dragged.
 */
using UnityEngine;

public class GUI_Door_3 : MonoBehaviour {

    public BaseButton Door;
    public GameObject _boardUP;
    public GameObject _boardDOWN;
    DetactionOb up;
    DetactionOb down;

   public UIDragObject boardUP_Dr;
   public UIDragObject boardDOWN_Dr;


   void Awake()
   {
        // Done in Awake so the door is closed before any Start runs.
        Door.ButtonOpen = false;
   }
	
	// Use this for initialization
	void Start ()
    {
        up = (DetactionOb)_boardUP.GetComponent("DetactionOb");
        up.RegistracionEvent(upEvent);

        down = (DetactionOb)_boardDOWN.GetComponent("DetactionOb");
        down.RegistracionEvent(DownEvent);
	}

   void upEvent(DetactionOb sender)
   {
       ((BoxCollider)_boardUP.GetComponent("BoxCollider")).enabled = false;
   }
   void DownEvent(DetactionOb sender)
   {
       ((BoxCollider)_boardDOWN.GetComponent("BoxCollider")).enabled = false;
   }

	void Update () 
    {
        if (!((BoxCollider)_boardUP.GetComponent("BoxCollider")).enabled && !((BoxCollider)_boardDOWN.GetComponent("BoxCollider")).enabled)
        {
            Door.ButtonOpen = true;
            boardDOWN_Dr.enabled = false;
            boardUP_Dr.enabled = false;
        }
	}
}
