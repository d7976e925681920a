/*
 * Runs a weights-and-links door puzzle. Each weight that gets a link attached adds to count, each
 * link handler that fires adds to count_link, and clicking Big freezes the links and releases the
 * weights under physics. From then on Update raises parent, which carries Door once a link handler
 * reparents it. The rise is half the distance the tracked weight has fallen, scaled by count_link
 * and count. Attachments are accepted only until Big has taken effect.
 */
using UnityEngine;

public class GUI_Door_63 : MonoBehaviour {
    public BaseButton Next;
    public GameObject Weight_right;
    public GameObject Link_right;
    public DetactionOb Handler_right;
    public BaseButton right_btn;
    public DetactionOb Handler_Link_3;
    public DetactionOb Handler_Link_2;
    public BaseButton Big_btn;
    public DetactionOb Door_Open;




    public GameObject Weight_left;
    public DetactionOb Handler_left;
    public BaseButton left_btn;
    public GameObject Link_left;


    public GameObject Door;
    public GameObject link2;
    public GameObject link3;
    public GameObject parent;
    /// <summary>
    /// count is the number of attach events from EventLeft and EventRight; it picks the baseline in
    /// OnClickBig and scales the door's rise.
    /// </summary>
    private int count;
    private int count_link;
    private Vector3 start_pos;
    /// <summary>
    /// Becomes true on the first Big click made with count above zero; it starts door tracking and
    /// blocks further attachments.
    /// </summary>
    private bool temp;
    private float y;
    private Vector3 start_pos_door;


    void Start() {
        count = 0;
        count_link = 0;
        Weight_left.GetComponent<Drag_Object_Listner>().RegistracionEndEvent(EventEnd);
        right_btn.RegistrateClickListener(OnClickRight_btn);
        left_btn.RegistrateClickListener(OnClickLeft_btn);
        Big_btn.RegistrateClickListener(OnClickBig);
        Handler_right.RegistracionEvent(EventRight);
        Handler_left.RegistracionEvent(EventLeft);
        // Handler_Link_3 triggers EventLink2, which disables link2's drag, and Handler_Link_2
        // triggers EventLink3.
        Handler_Link_3.RegistracionEvent(EventLink2);
        Handler_Link_2.RegistracionEvent(EventLink3);
        Door_Open.RegistracionEvent(Door_Op);
    }

    private void Door_Op(DetactionOb sender)
    {
        // Tests the name of the Door_Open field rather than of sender, and sets ButtonOpen only
        // once.
        if (Next.ButtonOpen==false && Door_Open.name== "det_door")
        {
            Next.ButtonOpen = true;
        }
    }

    private void OnClickBig(BaseButton sender) {
        if (!temp) {
            link3.GetComponent<UIDragObject>().enabled = false;
            link2.GetComponent<UIDragObject>().enabled = false;
            // With two or more attachments the right weight is the baseline; with one, it is the
            // weight that holds Link_right, else the left one. With count zero temp stays false,
            // so Big can be clicked again.
            if (count > 1) {
                start_pos = Weight_right.transform.localPosition;
                start_pos_door = parent.transform.localPosition;
                temp = true;
            } else
            if (count > 0) {
                if (Link_right.transform.parent == Weight_right.transform) {
                    start_pos = Weight_right.transform.localPosition;
                    start_pos_door = parent.transform.localPosition;
                    temp = true;
                } else {
                    start_pos = Weight_left.transform.localPosition;
                    start_pos_door = parent.transform.localPosition;
                    temp = true;
                }
            }
            Weight_right.GetComponent<Rigidbody>().useGravity = true;
            Weight_right.GetComponent<Rigidbody>().isKinematic = false;

            
            if (!Weight_left.GetComponent<UIDragObject>().enabled) {
                Weight_left.GetComponent<Rigidbody>().useGravity = true;
                Weight_left.GetComponent<Rigidbody>().isKinematic = false;
            }

           
        }
    }

    /// <summary>
    /// Ending the left weight's drag locks it against further dragging and drops it under gravity;
    /// EventLeft and OnClickLeft_btn both require that drag to be off.
    /// </summary>
    private void EventEnd(Drag_Object_Listner sender) {
        Weight_left.GetComponent<Drag_Object_Listner>().enabled = false;
        Weight_left.GetComponent<UIDragObject>().enabled = false;
        Weight_left.GetComponent<Rigidbody>().useGravity = true;
        Weight_left.GetComponent<Rigidbody>().isKinematic = false;

    }
    
    /// <summary>
    /// Each call adds one to count_link, so a repeat trigger raises the multiplier in Update;
    /// reparenting makes Door follow parent.
    /// </summary>
    private void EventLink3(DetactionOb sender) {
        count_link++;
        link3.GetComponent<UIDragObject>().enabled = false;
        Door.transform.parent = parent.transform;

    }
    private void EventLink2(DetactionOb sender) {
        count_link++;
        link2.GetComponent<UIDragObject>().enabled = false;
        Door.transform.parent = parent.transform;
    }
    

    private void EventLeft(DetactionOb sender) {
        if (!Weight_left.GetComponent<UIDragObject>().enabled && !temp) {
            Weight_left.GetComponent<Rigidbody>().useGravity = false;
            Weight_left.GetComponent<Rigidbody>().isKinematic = true;
            Link_left.transform.parent = Weight_left.transform;
            count++;
        }
    }
    private void EventRight(DetactionOb sender) {
        if (!temp) {
            Weight_right.GetComponent<Rigidbody>().useGravity = false;
            Weight_right.GetComponent<Rigidbody>().isKinematic = true;
            Link_right.transform.parent = Weight_right.transform;
            count++;
        }
    }



    void OnClickRight_btn(BaseButton sender) {
        // Lifts the weight 200 units only while its gravity is on, as it is once OnClickBig has
        // released it.
        if (Weight_right.GetComponent<Rigidbody>().useGravity) {
            Weight_right.transform.localPosition = new Vector3(Weight_right.transform.localPosition.x,
                Weight_right.transform.localPosition.y + 200, Weight_right.transform.localPosition.z);
        }

    }
    void OnClickLeft_btn(BaseButton sender) {
        if (!Weight_left.GetComponent<UIDragObject>().enabled && Weight_left.GetComponent<Rigidbody>().useGravity) {
            Weight_left.transform.localPosition = new Vector3(Weight_left.transform.localPosition.x,
                Weight_left.transform.localPosition.y + 200, Weight_left.transform.localPosition.z);
        }
    }
    private void Update() {
        if (temp) {
            // Example: the weight falls 100 below start_pos, count_link is 2 and count is 1, so y
            // is 100 / 2 * 2 * 1 = 100 and parent sits 100 above its start; with count_link 0 the
            // door does not move.
            y = start_pos.y - (Link_right.transform.parent == Weight_right.transform ? Weight_right : Weight_left).transform.localPosition.y;
            y = y / 2;
            y = y * count_link;
            y = y * count;
            parent.transform.localPosition = new Vector3(parent.transform.localPosition.x,
                start_pos_door.y + y, parent.transform.localPosition.z);
        }
        // Each link that is still draggable creeps up 10 units per frame until its y reaches 500;
        // disabling its drag stops this.
        if (link3.transform.localPosition.y<500 && link3.GetComponent<UIDragObject>().enabled)
        link3.transform.localPosition = new Vector3(link3.transform.localPosition.x,
            link3.transform.localPosition.y+10, link3.transform.localPosition.z);

        if (link2.transform.localPosition.y < 500 && link2.GetComponent<UIDragObject>().enabled)
            link2.transform.localPosition = new Vector3(link2.transform.localPosition.x,
                link2.transform.localPosition.y + 10, link2.transform.localPosition.z);

    }
}
