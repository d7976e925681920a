/*
 * Moves a circle between two slots and grows it. While pressed it is held still; on release a det1
 * hit snaps it to slot1 (showing cir) or to slot2, and otherwise it falls under physics. At slot2
 * each det2 hit starts a del step that enlarges it by 0.2 after 0.2 s, and free lets only one step
 * run at a time. At x scale 112, cir2 is shown, growth stops, and the door opens if cir is shown.
 */
using UnityEngine;
using System.Collections;

public class GUI_Door_66 : MonoBehaviour {
    public BaseButton Door;
    public GameObject cir;
    public GameObject cir2;
    public DetactionOb det1;
    public DetactionOb det2;
    public GameObject slot1;
    public GameObject slot2;
    public GameObject circle;
    private bool temp = true;
    private bool temp2;
    /// <summary>
    /// Set by the first growth step; from then on the circle no longer snaps to slot1.
    /// </summary>
    private bool temp3;
    public bool pos;
    private bool free = true;

    void Start() {
        circle.GetComponent<BaseButton>().RegistratePressListener(Press);

    }
    IEnumerator del() {

        yield return new WaitForSeconds(0.2f);
        
        circle.transform.localScale = new Vector3(circle.transform.localScale.x+0.2f,
              circle.transform.localScale.y+0.2f, 1);
        temp3 = true;
        free = true;
        

        // Example: a circle starting at x scale 100 needs 60 steps of 0.2, each at least 0.2 s
        // long, so about 12 s of contact before this check passes.
        if (circle.transform.localScale.x>=112) {
            cir2.SetActive(true);
            if (cir.activeInHierarchy && !Door.ButtonOpen) {
                Door.OpenDoor();
                Door.ButtonOpen = true;
            }
        }
       
    }

    private void Press(BaseButton sender) {
        temp2 = true;
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            temp = false;

        }
        if (Input.GetMouseButtonUp(0)) {
            temp = true;
            temp2 = false;
            
        }
        if (!temp && temp2) {
            circle.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            circle.gameObject.GetComponent<Rigidbody>().useGravity = false;
        }
      
        if (temp && det1.enter) {
            if (det1.name=="par"&&temp3==false) {
                if (!cir.activeInHierarchy) {
                    cir.SetActive(true);
                }
                circle.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                circle.gameObject.GetComponent<Rigidbody>().useGravity = false;
                circle.transform.localPosition = new Vector3(slot1.transform.localPosition.x,slot1.transform.localPosition.y, circle.transform.localPosition.z);
            }
           
            if (det1.name == "par_up") {
                pos = true;
                circle.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                circle.gameObject.GetComponent<Rigidbody>().useGravity = false;
                circle.transform.localPosition = new Vector3(slot2.transform.localPosition.x, slot2.transform.localPosition.y, circle.transform.localPosition.z);
            }

        }
        if (pos) {
            // A new growth step starts once the last one has ended while det2 is entered, until
            // cir2 is active.
            if (det2.enter && det2.name == "par_up") {
                if (!cir2.activeInHierarchy && free)
                {
                    free = false;
                    circle.GetComponent<UISprite>().spriteName = "circle02";
                    StartCoroutine(del());
                }
            }
            
        }
       
            // Runs every frame: once det1 is left and the circle is not pressed, pos is cleared,
            // which stops new growth steps, and the circle falls again.
            if (!det1.enter && !temp2) {
                pos = false;
                circle.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                circle.gameObject.GetComponent<Rigidbody>().useGravity = true;

            }

      
    }
}
