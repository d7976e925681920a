/*
 * Relays trigger enter and exit events to one registered listener for each. It records whether
 * something is inside, whether that object's name matches the tag field, and the current and
 * previous names.
 */
using UnityEngine;

public class DetactionOb : MonoBehaviour {

    protected Detaction _event;
	protected Detaction _event_exit;
	void Start () {
	}
	public void RegistracionEvent(Detaction Listner){
		_event = Listner;
	}
	public void RegistracionEventExit(Detaction Listner){
		_event_exit = Listner;
	}
/// <summary>
/// Hides Component.tag; it is compared with the other object's name, not its Unity tag.
/// </summary>
public new string tag;
	public bool enter;
    public bool enter_tag;
	/// <summary>
	/// Hides Object.name, so name here holds the last entering object's name; it is cleared on exit
	/// and kept in name_old.
	/// </summary>
	public new string name;
    public string name_old;
	void Update () {
 
	}
	void OnTriggerEnter(Collider other) {
		Debug.Log("Event" + other.gameObject.name);
        if(other.gameObject.name == tag){
       enter_tag = true;
        }
		enter = true;
		name = other.gameObject.name;
		if(_event != null){
			_event(this);
		}
	}
		void OnTriggerExit(Collider other) {
		Debug.Log("EventEnd" + other.gameObject.name);
        if(other.gameObject.name == tag){
       enter_tag = false;
        }
		enter = false;
        name_old = name;
		name = null;
		if(_event_exit != null){
			_event_exit(this);
		}
	}
}

public delegate void Detaction(DetactionOb sender);
