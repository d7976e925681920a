/*
 * Runs a door puzzle: a dropped circle is locked in place and then raised by tilting the device
 * until it reaches a height that opens the door, while a click on the ice sends it down onto a
 * detector that puts out the fire. Update does all the per-frame work, and only while
 * LevelManager.Instance.DoorsAction is this object. The Start-registered callbacks just set flags
 * (temp2, open) that Update reads, and temp is false from a mouse press until the release.
 */
using UnityEngine;

public class GUI_Door_62 : MonoBehaviour {
    public FireBig_ fire;
    public BaseButton Door;
    public Drag_Object_Listner torch;
    public Drag_Object_Listner circle;
    public GameObject ice1;
    public GameObject ice2;
    public GameObject ice3;
    public GameObject det;
    public SpriteAnimation _animation1;
    /// <summary>
    /// Per-frame vertical step for the circle, 30 times the accelerometer y: a reading of 0.5 gives
    /// 15 units per frame, and a negative reading moves it down.
    /// </summary>
    private float Speed;
    public BaseButton ices;
    private Vector3 StartPosition;
    private bool block;
    private bool temp2;
    private bool open;
    private bool temp = true;


    private void Start() {
        ices.RegistrateClickListener(OnClickIce);
        circle.RegistracionEndEvent(EndCircle);
    }
    /// <summary>
    /// Acts only with ice3 hidden and only once: it locks the circle by turning off its collider
    /// and component, and records its position as the floor for tilting.
    /// </summary>
    private void EndCircle(Drag_Object_Listner sender) {
        if (ice3.activeInHierarchy==false && !open)
        {
            circle.GetComponent<BoxCollider>().enabled = false;
            circle.enabled = false;
            StartPosition = circle.transform.localPosition;
            open = true;
        }
    }
    private void OnClickIce(BaseButton sender) {
        temp2 = true;
    }
    /// <summary>
    /// Starts the looping animation while the fire burns and GO lies in a box around it, 100 either
    /// side in x and from 200 below to 50 above in y; with the fire at (0,0), a torch at (50,-150)
    /// triggers it and one at (50,60) does not.
    /// </summary>
    void Detaction(GameObject GO, SpriteAnimation animat) {
        if (GO.transform.localPosition.x >= fire.gameObject.transform.localPosition.x - 100) {
            if (GO.transform.localPosition.x <= fire.gameObject.transform.localPosition.x + 100) {
                if (GO.transform.localPosition.y >= fire.gameObject.transform.localPosition.y - 200) {
                    if (GO.transform.localPosition.y <= fire.gameObject.transform.localPosition.y + 50)
                        if (!fire.off_fire) {
                            animat.gameObject.SetActive(true);
                            animat.Auto_Play = true;
                            animat.Repeat = true;
                        }
                }
            }
        }
    }
    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            temp = false;
        }
        if (LevelManager.Instance.DoorsAction == gameObject) {
            Speed = 30 * Input.acceleration.y;

            // A step is applied only if it keeps the circle above StartPosition, so a downward
            // tilt stops short of the floor instead of clamping to it.
            if (circle.gameObject.transform.localPosition.y + Speed > StartPosition.y && !block && open && !ice2.activeInHierarchy)
            {
                circle.gameObject.transform.localPosition = new Vector3(circle.gameObject.transform.localPosition.x,
                    circle.gameObject.transform.localPosition.y + Speed, circle.gameObject.transform.localPosition.z);
            }

            if (circle.gameObject.transform.localPosition.y >= 260 && !block && open && !ice1.activeInHierarchy)
            {
                block = true;
                Door.OpenDoor();
                Door.ButtonOpen = true;
            }
            if (circle.gameObject.transform.localPosition.y >= 260 && !block && open && ice1.activeInHierarchy)
            {
                circle.gameObject.transform.localPosition = new Vector3(circle.gameObject.transform.localPosition.x,
                    260, circle.gameObject.transform.localPosition.z);
            }
            Detaction(torch.gameObject, _animation1);
            if (temp && !circle.StartOn() && circle.open_drag && !fire.off_fire && !circle.EndOn()) {
                circle.open_drag = false;
                ice3.SetActive(false);
                circle.open_end = true;

            }
            if (temp2) {
                if (ices.transform.localPosition.y>det.gameObject.transform.localPosition.y)
                ices.transform.localPosition = new Vector3(ices.transform.localPosition.x,
                    ices.transform.localPosition.y-20,ices.transform.localPosition.z);
            }
            // Runs every frame, not only after a click, and repeats OffFire and re-enables
            // dragging on each frame the ice is at or below det.
            if (ices.transform.localPosition.y <= det.gameObject.transform.localPosition.y) {
                fire.OffFire();
                circle.open_drag = true;
            }       
            
        }
        // Checked after the logic above, so on the release frame those checks still see temp as
        // false.
        if (Input.GetMouseButtonUp(0)) {
            temp = true;

        }
    }
}
