/*
 * Opens the door when three rotating buttons are all turned to an allowed angle and three
 * draggable rubies are all at their ends. Each click turns a button 90 degrees and steps its
 * counter through 1, 2, 3, 4 and back to 1. Update checks each frame for every counter at 1 or 3
 * with every EndOn true, then starts a single fade-out coroutine that hides the buttons and opens
 * the door. Ruby sprites glow on a drop made while no button is held and revert on each frame
 * their EndOn is false.
 */
using UnityEngine;
using System.Collections;

public class GUI_Door_65 : MonoBehaviour {
    public BaseButton Door;
    public Drag_Object_Listner rubin_blue;
    public Drag_Object_Listner rubin_red;
    public Drag_Object_Listner rubin_yellow;

    public BaseButton btn_1;
    /// <summary>
    /// Counters start at 1, 2 and 2, so btn_1 already sits at an allowed angle while btn_2 and
    /// btn_3 need an odd number of quarter turns; one click takes count_2 from 2 to 3.
    /// </summary>
    int count_1;
    public BaseButton btn_2;
    int count_2;
    public BaseButton btn_3;
    int count_3;
    /// <summary>
    /// Latch set before the coroutine starts, so the win check fires once.
    /// </summary>
    private bool temp2;

    private bool temp = true;

    private void Start() {
        count_1 = 1;
        count_2 =2;
        count_3 =2;
        btn_1.RegistrateClickListener(ClickBnt1);
        btn_2.RegistrateClickListener(ClickBnt2);
        btn_3.RegistrateClickListener(ClickBnt3);
        rubin_blue.RegistracionEndEvent(EventBlue);
        rubin_yellow.RegistracionEndEvent(EventYellow);
        rubin_red.RegistracionEndEvent(EventRed);
    }

    private void ClickBnt1(BaseButton sender) {
        btn_1.gameObject.transform.localEulerAngles = new Vector3(btn_1.gameObject.transform.localEulerAngles.x,
            btn_1.gameObject.transform.localEulerAngles.y, btn_1.gameObject.transform.localEulerAngles.z+90);
        btn_1.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        // The counter tracks rotation in quarter turns: the fourth click from 1 reaches 5, which
        // wraps to 1 as the button returns to its starting angle.
        count_1++;
        if (count_1==5)
        {
            count_1 = 1;
        }
    }
    private void ClickBnt2(BaseButton sender) {
        btn_2.gameObject.transform.localEulerAngles = new Vector3(btn_2.gameObject.transform.localEulerAngles.x,
            btn_2.gameObject.transform.localEulerAngles.y, btn_2.gameObject.transform.localEulerAngles.z+90);
        btn_2.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        count_2++;
        if (count_2 == 5) {
            count_2 = 1;
        }
    }
    private void ClickBnt3(BaseButton sender) {
        btn_3.gameObject.transform.localEulerAngles = new Vector3(btn_3.gameObject.transform.localEulerAngles.x,
            btn_3.gameObject.transform.localEulerAngles.y, btn_3.gameObject.transform.localEulerAngles.z+90);
        btn_3.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        count_3++;
        if (count_3 == 5) {
            count_3 = 1;
        }
    }



    private void EventRed(Drag_Object_Listner sender) {
        if (temp) {
            rubin_red.gameObject.GetComponent<UISprite>().spriteName = "red_glow";
            rubin_red.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    private void EventBlue(Drag_Object_Listner sender) {
        if (temp) {
            // The blue ruby uses the violet sprite names.
            rubin_blue.gameObject.GetComponent<UISprite>().spriteName = "violet_glow";
            rubin_blue.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    private void EventYellow(Drag_Object_Listner sender) {
        if (temp) {
            rubin_yellow.gameObject.GetComponent<UISprite>().spriteName = "yellow_glow";
            rubin_yellow.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
    }


    /// <summary>
    /// Lowers each button's alpha by 0.1 ten times, 0.2 s apart, about 2 s in all, before hiding
    /// the buttons and opening the door; clicks still rotate them during the fade.
    /// </summary>
    IEnumerator del() {
        temp2 = true;
    
        for(int i=10;i>0;i--)
        {
            btn_1.gameObject.GetComponent<UISprite>().alpha -= 0.1f;
            btn_2.gameObject.GetComponent<UISprite>().alpha -= 0.1f;
            btn_3.gameObject.GetComponent<UISprite>().alpha -= 0.1f;
            yield return new WaitForSeconds(0.2f);
        }
        btn_1.gameObject.SetActive(false);
        btn_2.gameObject.SetActive(false);
        btn_3.gameObject.SetActive(false);
        Door.OpenDoor();
        Door.ButtonOpen = true;
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            temp = false;

        }
        if (Input.GetMouseButtonUp(0)) {
            temp = true;

        }
        if (!rubin_red.EndOn()) {
            rubin_red.gameObject.GetComponent<UISprite>().spriteName = "red";
            rubin_red.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        if (!rubin_blue.EndOn()) {
            rubin_blue.gameObject.GetComponent<UISprite>().spriteName = "violet";
            rubin_blue.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
        if (!rubin_yellow.EndOn()) {
            rubin_yellow.gameObject.GetComponent<UISprite>().spriteName = "yellow";
            rubin_yellow.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        }
       
        // Counts 1 and 3 are two quarter turns apart, so each button is accepted at two opposite
        // angles.
        if (count_1==1 || count_1==3) {
            if (count_2 == 1 || count_2 == 3) {
                if (count_3 == 1 || count_3 == 3) {
                    if (rubin_blue.EndOn()&& rubin_red.EndOn() && rubin_yellow.EndOn() && !temp2) {
                        temp2 = true;
                        StartCoroutine(del());
                    }

                }
            }
        }
       
    }
}
