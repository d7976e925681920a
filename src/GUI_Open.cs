/*
 * Dialog whose buttons are bound in Start; Quit, Friend and the Escape key all close it through
 * ScreenManager.OpenOff.
 */
using UnityEngine;

public class GUI_Open : MonoBehaviour {

public BaseButton Open_btn;
public BaseButton Friend_btn;
public BaseButton Quit_btn;

void Start(){
    Open_btn.RegistrateClickListener(new ButtonClickEvent(OnClick_Open_btn));
    Friend_btn.RegistrateClickListener(new ButtonClickEvent(OnClick_Friend_btn));
    Quit_btn.RegistrateClickListener(new ButtonClickEvent(OnClickQuit_btn));
}
private void OnClickQuit_btn(BaseButton sender) {
       ScreenManager.Instance.OpenOff();     
}
private void OnClick_Open_btn(BaseButton sender) {
        if(LevelManager.Instance.LevelCount < LevelManager.Instance.FinishLevel){
        }
}
private void OnClick_Friend_btn(BaseButton sender) {
    // The index is one below LevelCount, so LevelCount must be at least 1 to stay inside
    // URLS_DOORS_SCREEN.
    int friend = LevelManager.Instance.LevelCount - 1;
        Debug.Log("" + friend + DateGame.Instance.URLS_DOORS_SCREEN[friend]);
               
   ScreenManager.Instance.OpenOff();
}

void Update(){
 // Escape is checked every frame while this object is active.
 if (Input.GetKeyDown(KeyCode.Escape)) {
            ScreenManager.Instance.OpenOff();
}

}

}
