/*
 * Quit confirmation: Yes exits the application, and No or Escape closes the dialog.
 */
using UnityEngine;

public class GUI_Quit : MonoBehaviour {

public BaseButton Yes_btn;
public BaseButton No_btn;

 private bool GameOver;

void Start(){
    Yes_btn.RegistrateClickListener(new ButtonClickEvent(OnClickYes_btn));
    No_btn.RegistrateClickListener(new ButtonClickEvent(OnClickNo_btn));
}
private void OnClickYes_btn(BaseButton sender) {
        GameOver = true;
        Application.Quit();
}
private void OnClickNo_btn(BaseButton sender) {
    ScreenManager.Instance.QuitOff();
}
	

void Update(){
  if (Input.GetKeyDown(KeyCode.Escape)) {
        ScreenManager.Instance.QuitOff();
    }

    // After Yes, the first UIRoot's manualHeight grows by 20 every frame; under manual scaling, a
    // taller virtual height draws the UI smaller.
    if(GameOver){
   UIRoot.list[0].manualHeight += 20;
    }
}


}
