/*
 * Main menu wiring: Start binds the Play, Level and More buttons to handlers that start the game,
 * open the level chooser, or open an external store page.
 */
using UnityEngine;

public class GUI_Menu : MonoBehaviour {

public BaseButton Play;
public BaseButton Level;
public BaseButton More;

void Start(){

    Play.ButtonOpen = true;
    Play.RegistrateClickListener(new ButtonClickEvent(OnClickPlay)); 
    Level.RegistrateClickListener(new ButtonClickEvent(OnClickLevel));
    More.RegistrateClickListener(new ButtonClickEvent(OnClickMoreGames));

}
private void OnClickPlay(BaseButton sender) {
      ScreenManager.Instance.GameOn();
}
private void OnClickLevel(BaseButton sender) {
    // Level data is loaded before the chooser is shown.
    LevelManager.Instance.LoadDate();
    ScreenManager.Instance.LevelChangeOn();

}
private void OnClickMoreGames(BaseButton sender) {
      Debug.Log("moreGames");
    
     Application.OpenURL("market://details?id=it.alvera.bubble");
}

void Update(){



}

}
