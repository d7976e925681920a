/*
 * Lights a crystal using two herbs and two draggable rubies. Clicking a herb drops it with
 * physics, destroys it after 4 s and shows a first light, which lets a ruby glow when dropped. A
 * glowing ruby shows a second light, and half a second later OnBigRubin picks the crystal sprite
 * and opens the door once both second lights are shown. Each frame Update undoes this for any ruby
 * whose EndOn is false.
 */
using UnityEngine;
using System.Collections;

public class GUI_Door_64 : MonoBehaviour {
    public BaseButton Door;
    public Drag_Object_Listner rubin_blue;
    public Drag_Object_Listner rubin_red;

    public GameObject light_left_1;
    public GameObject light_right_2;
    public GameObject light_right_1;
    public GameObject light_left_2;
    public BaseButton HerbLeft;
    public BaseButton HerbRight;
    public UISprite Big;
    /// <summary>
    /// True between a mouse release and the next press, as set in Update; ruby drops are ignored
    /// while it is false.
    /// </summary>
    private bool temp = true;


    void Start() {
        rubin_red.RegistracionEndEvent(RubinEnd);
        rubin_blue.RegistracionEndEvent(Rubin2End);
        HerbLeft.RegistrateClickListener(ClickHerbLeft);
        HerbRight.RegistrateClickListener(ClickHerbRight);
    }
    
    private void ClickHerbLeft(BaseButton sender) {
        HerbLeft.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        HerbLeft.gameObject.GetComponent<Rigidbody>().useGravity = true;
        Destroy(HerbLeft.gameObject, 4f);
        light_left_1.SetActive(true);
    }
    private void ClickHerbRight(BaseButton sender) {
        HerbRight.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        HerbRight.gameObject.GetComponent<Rigidbody>().useGravity = true;
        Destroy(HerbRight.gameObject, 4f);
        light_right_1.SetActive(true);
    }
    /// <summary>
    /// The red ruby needs the right herb's light and turns on the left second light; the blue ruby
    /// mirrors this.
    /// </summary>
    private void RubinEnd(Drag_Object_Listner sender) {
        if (temp && light_right_1.activeInHierarchy) {
            rubin_red.gameObject.GetComponent<UISprite>().spriteName = "red_glow";
            rubin_red.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            StartCoroutine(del(light_left_2));
         
        }
    }
    private void Rubin2End(Drag_Object_Listner sender) {
        if (temp && light_left_1.activeInHierarchy) {
            rubin_blue.gameObject.GetComponent<UISprite>().spriteName = "blue_glow";
            rubin_blue.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            StartCoroutine(del(light_right_2));
        }
    }
    /// <summary>
    /// The check runs after the delay, so a light that Update hid in the meantime counts as off.
    /// </summary>
    IEnumerator del(GameObject go) {
        go.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        OnBigRubin();
    }
    private void OnBigRubin() {
        // Both lights give crystal04 and open the door, with ButtonOpen guarding against a second
        // opening. Only the left light gives crystal02, only the right gives crystal03, and
        // neither gives crystal01, the only case that calls MakePixelPerfect.
        if (light_right_2.activeInHierarchy && light_left_2.activeInHierarchy) {
            Big.spriteName = "crystal04";
            if (!Door.ButtonOpen) {
                Door.OpenDoor();
                Door.ButtonOpen = true;
            }
        }
        if (!light_right_2.activeInHierarchy && light_left_2.activeInHierarchy) {
            Big.spriteName = "crystal02";
        }
        if (!light_right_2.activeInHierarchy && !light_left_2.activeInHierarchy) {
            Big.spriteName = "crystal01";
            Big.MakePixelPerfect();
        }
        if (light_right_2.activeInHierarchy && !light_left_2.activeInHierarchy) {
            Big.spriteName = "crystal03";
        }
    }
    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            temp = false;

        }
        if (Input.GetMouseButtonUp(0)) {
            temp = true;

        }
        // Repeats on every frame the ruby is not at its end, and calls OnBigRubin each time.
        if (!rubin_red.EndOn()) {
            rubin_red.gameObject.GetComponent<UISprite>().spriteName = "red";
            rubin_red.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            light_left_2.gameObject.SetActive(false);
            OnBigRubin();
        }
        if (!rubin_blue.EndOn()) {
            rubin_blue.gameObject.GetComponent<UISprite>().spriteName = "blue";
            rubin_blue.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            light_right_2.gameObject.SetActive(false);
            OnBigRubin();

        }

    }
}
