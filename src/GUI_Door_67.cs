/*
 * Runs a two-sided door puzzle in which two draggable pieces, det1 and det2, are each carried by a
 * link and can be snapped onto a target circle, and each side button releases its link's spring.
 * Start wires the button clicks, the detector events and the press listeners. Update polls the
 * mouse every frame: it holds a pressed piece still while the button is down, lets an unsnapped,
 * unpressed piece fall, and keeps each link locked until its side is opened. Once both sides are
 * open, the Next button is marked open.
 */
using UnityEngine;

public class GUI_Door_67 : MonoBehaviour {
	
	//1 дверь
	public BaseButton Left_btn;
	public BaseButton Right_btn;
	public BaseButton Next;
	public GameObject cir1;
	public GameObject cir2;
	public DetactionOb det1;
	public DetactionOb det2;
	public DetactionOb link_left_det;
	public DetactionOb link_right_det;
	public GameObject Link_left;
	public GameObject Link_right;
	public GameObject door_left;
	public GameObject door_right;
	
	/// <summary>
	/// Set only by the side-button clicks; both must be true before Next is opened, and once set
	/// they stop Update from re-locking that link.
	/// </summary>
	private bool left_open;
	private bool right_open;
	/// <summary>
	/// Set by the press listener on each piece and cleared on every mouse-up, so each one means the
	/// piece was pressed during the current hold.
	/// </summary>
	private bool press_det1;
	private bool press_det2;
	
	/// <summary>
	/// False from mouse-down until mouse-up, so !temp means the button is being held.
	/// </summary>
	bool temp = true;
	
	
// Use this for initialization
	void Start () {
		Left_btn.RegistrateClickListener(ClickLeft_btn);
		Right_btn.RegistrateClickListener(ClickRight_btn);
		det1.RegistracionEvent(OnDet1);
		det2.RegistracionEvent(OnDet2);
		((BaseButton)det1.gameObject.GetComponent("BaseButton")).RegistratePressListener(Press1);
		((BaseButton)det2.gameObject.GetComponent("BaseButton")).RegistratePressListener(Press2);
	}
	
	/// <summary>
	/// Acts only after link_left_det's drag has been disabled, which Update does once link_left_det
	/// is named "red1". It then re-activates the spring and marks the left side open, which also
	/// stops Update from switching the spring off again.
	/// </summary>
	private void ClickLeft_btn(BaseButton sender)
	{
		Debug.Log("Ahtung!" +((UIDragObject)link_left_det.gameObject.GetComponent("UIDragObject")).enabled);
		if (!((UIDragObject)link_left_det.gameObject.GetComponent("UIDragObject")).enabled)
		{
			((Spring)Link_left.GetComponent("Spring")).activ = true;
			left_open = true;
		}
	}
	
	private void ClickRight_btn(BaseButton sender)
	{
		if (!((UIDragObject)link_right_det.gameObject.GetComponent("UIDragObject")).enabled)
		{
			((Spring)Link_right.GetComponent("Spring")).activ = true;
			right_open = true;
		}
	}
	
	private void Press1(BaseButton sender)
	{
		press_det1 = true;
	}
	
	private void Press2(BaseButton sender)
	{
		press_det2 = true;
	}
	
	/// <summary>
	/// Fires on det1's detector event but acts only when det1 is named "par". It freezes the piece,
	/// centres it on cir1, switches off cir1's collider and det1's drag and detector, and turns
	/// det1's collider into a trigger. Update checks that trigger flag to leave a snapped piece
	/// frozen.
	/// </summary>
	private void OnDet1(DetactionOb sender)
	{
		if (det1.name == "par") 
		{
			
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).isKinematic = true;
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).useGravity = false;
			// Takes x and y from cir1 but keeps det1's own z.
			det1.gameObject.transform.localPosition = new Vector3(cir1.transform.localPosition.x,cir1.transform.localPosition.y,det1.gameObject.transform.localPosition.z);
			((BoxCollider)cir1.gameObject.GetComponent("BoxCollider")).enabled = false;
			((UIDragObject)det1.gameObject.GetComponent("UIDragObject")).enabled = false;
			((DetactionOb)det1.gameObject.GetComponent("DetactionOb")).enabled = false;
			((BoxCollider)det1.gameObject.GetComponent("BoxCollider")).isTrigger = true;
			// From here door_left moves with det1.
			door_left.transform.parent = det1.transform;
		}
	}
	
	private void OnDet2(DetactionOb sender)
	{
		if (det2.name == "par2") 
		{
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).isKinematic = true;
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).useGravity = false;
			det2.gameObject.transform.localPosition = new Vector3(cir2.transform.localPosition.x,cir2.transform.localPosition.y,det2.gameObject.transform.localPosition.z);
			((BoxCollider)cir2.gameObject.GetComponent("BoxCollider")).enabled = false;
			((UIDragObject)det2.gameObject.GetComponent("UIDragObject")).enabled = false;
			((DetactionOb)det2.gameObject.GetComponent("DetactionOb")).enabled = false;
			((BoxCollider)det2.gameObject.GetComponent("BoxCollider")).isTrigger = true;
			door_right.transform.parent = det2.transform;
		}
	}
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			temp = false;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			temp = true;
			press_det1=false;
			press_det2=false;
		}
		
		// Runs every frame until the left side is opened: det1 rides on Link_left, link_left_det
		// cannot be dragged, and the spring stays off.
		if (link_left_det.name == "red1" && !left_open)
		{
			det1.gameObject.transform.parent = Link_left.transform;
			((UIDragObject)link_left_det.gameObject.GetComponent("UIDragObject")).enabled = false;
			((Spring)Link_left.GetComponent("Spring")).activ = false;
		}
		
		if (link_right_det.name == "red2" && !right_open)
		{
			det2.gameObject.transform.parent = Link_right.transform;
			((UIDragObject)link_right_det.gameObject.GetComponent("UIDragObject")).enabled = false;
			((Spring)Link_right.GetComponent("Spring")).activ = false;
		}
		
		if (!Next.ButtonOpen && right_open && left_open)
		{
			Next.ButtonOpen = true;
		}
		
		// While the button is held after pressing det1, physics is turned off so the body does not
		// fall under the drag.
		if (!temp && press_det1)
		{
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).isKinematic = true;
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).useGravity = false;
		}
		
		if (!temp && press_det2)
		{
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).isKinematic = true;
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).useGravity = false;
		}
		
		// isTrigger is set only by OnDet1, so a snapped piece never regains gravity; any other
		// piece falls as soon as it is no longer pressed.
		if (!((BoxCollider)det1.gameObject.GetComponent("BoxCollider")).isTrigger && !press_det1)
		{
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).isKinematic = false;
			((Rigidbody)det1.gameObject.GetComponent("Rigidbody")).useGravity = true;
		}
		if (!((BoxCollider)det2.gameObject.GetComponent("BoxCollider")).isTrigger && !press_det2)
		{
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).isKinematic = false;
			((Rigidbody)det2.gameObject.GetComponent("Rigidbody")).useGravity = true;
		}
		
	}
}
