/*
 * Level-select pager that slides between four screens. Only the current screen, NowTarget, is
 * dragged or moved. Each frame Update lays the other screens out 640 units apart around it, then
 * DragToRight and DragToLeft switch the current screen once it is displaced more than 320 units
 * from startposition. A snap-back eases it home while the mouse is up, and the arrow and
 * page-circle sprites are refreshed from NowScreen. A press and release within 5 pixels counts as
 * a tap and raycasts for a level button to load.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_LevelDrag : MonoBehaviour {

public List<GameObject> screens;

/// <summary>
/// The object the UIDragObject moves, kept equal to screens[NowScreen].
/// </summary>
private GameObject NowTarget;

public List<UISprite> circles;
private int NowScreen;
/// <summary>
/// Highest valid screen index, not a count: NextScreen and DragToRight allow NowScreen up to this
/// value, so with 3 the screens list needs at least four entries.
/// </summary>
public int CountScreen = 3;

public UISprite Pred_img;
public UISprite Next_img;

public UIImageButton Next_img_btn;
public UIImageButton Pred_img_btn; 

public UIDragObject _drag;

/// <summary>
/// Home position for whichever screen is current, taken from screens[0] in Start; all offsets are
/// measured from it.
/// </summary>
public Vector3 startposition;

private LevelButton _level;
public bool Drag;
public float speed;


void Start() {
    NowScreen = 0;
    // Needs screens[0] assigned; pointing _drag.target at it makes dragging move the first screen.
    startposition = screens[NowScreen].transform.localPosition;
    _drag.target = screens[NowScreen].transform;
    NowTarget = screens[NowScreen];
}
void DownPred_btn(){

    Pred_img_btn.normalSprite = "back_tap";
    Pred_img_btn.hoverSprite = "back_tap";

    Pred_img.spriteName = "back_tap";
    Pred_img.MakePixelPerfect();
}
void DownNext_btn(){
    Next_img_btn.normalSprite = "forward_tap";
    Next_img_btn.hoverSprite = "forward_tap";

    Next_img.spriteName = "forward_tap";
    Next_img.MakePixelPerfect();
}
void UPPred_btn(){

    Pred_img_btn.normalSprite = "back";
    Pred_img_btn.hoverSprite = "back";

    Pred_img.spriteName = "back";
    Pred_img.MakePixelPerfect();
}
void UPNext_btn(){
    Next_img_btn.normalSprite = "forward";
    Next_img_btn.hoverSprite = "forward";

    Next_img.spriteName = "forward";
    Next_img.MakePixelPerfect();
}
/// <summary>
/// Page indicators: the circle at NowScreen uses the selected sprite and the others use the plain
/// one.
/// </summary>
void UPCircles(){
    for(int i = 0; i < circles.Count; i++){
        if(i != NowScreen){
            circles[i].spriteName = "circle_page02";
        }else{
            circles[i].spriteName = "circle_page01";
        }
    }
}
public void NextScreen(){
    if(NowScreen < CountScreen){
        // Shifts the current screen 321 units left, one past the 320 threshold in DragToRight, so
        // the next Update switches to the following screen.
        NowTarget.transform.localPosition = new Vector3(NowTarget.transform.localPosition.x - 321,NowTarget.transform.localPosition.y,NowTarget.transform.localPosition.z);

    }
}
/// <summary>
/// Has no lower bound here; on screen 0 the shift is undone by the snap-back in Update because
/// DragToLeft refuses to go below index 0.
/// </summary>
public void PredScreen(){
        Debug.Log("Xm"+NowScreen);
    NowTarget.transform.localPosition = new Vector3(NowTarget.transform.localPosition.x + 321,NowTarget.transform.localPosition.y,NowTarget.transform.localPosition.z);

}
/// <summary>
/// On the first and last screens, the arrow pointing past the end gets the tapped sprites. The
/// cases are fixed to indices 0 to 3.
/// </summary>
private void UPArrows(){
    switch(NowScreen){
        case 0 :
            DownPred_btn();
            UPNext_btn();
        break;
        case 1 :
            UPNext_btn();
            UPPred_btn();
        break;
        case 2 :
            UPNext_btn();
            UPPred_btn();
        break;
        case 3 :
            UPPred_btn();
            DownNext_btn();
        break;
    }
}

private bool change;
private bool next;
/// <summary>
/// Example: with startposition.x at 0 and the screen dragged to -330, the gap is 330, which is more
/// than 320, so the next screen becomes current. Update had placed that screen at -330 + 640 = 310,
/// and the snap-back then brings it toward 0.
/// </summary>
private void DragToRight(){
        if(NowScreen < CountScreen ){
    if(startposition.x - NowTarget.transform.localPosition.x > 320){
        Debug.Log("TRR");
         NowScreen++;
         NowTarget = screens[NowScreen];
         _drag.target = screens[NowScreen].transform;
        next = false;
    }

    }
}
/// <summary>
/// Mirror of DragToRight for an offset of more than 320 to the right, stopping at screen 0.
/// </summary>
private void DragToLeft(){
        if(NowScreen > 0 ){
    if(startposition.x - NowTarget.transform.localPosition.x < -320){
         NowScreen--;
         NowTarget = screens[NowScreen];
         _drag.target = screens[NowScreen].transform;
    }
        }
}
void Update() {  

 // Hard-coded for four screens: each block chains positions outward from the current screen, so
 // the list must hold indices 0 to 3.
 if(NowTarget == screens[1]){
    screens[2].transform.localPosition = new Vector3(screens[1].transform.localPosition.x+640,screens[1].transform.localPosition.y,screens[1].transform.localPosition.z);
    screens[3].transform.localPosition = new Vector3(screens[2].transform.localPosition.x+640,screens[2].transform.localPosition.y,screens[2].transform.localPosition.z);
    screens[0].transform.localPosition = new Vector3(screens[1].transform.localPosition.x-640,screens[1].transform.localPosition.y,screens[1].transform.localPosition.z);
 }
 if(NowTarget == screens[0]){
    screens[1].transform.localPosition = new Vector3(screens[0].transform.localPosition.x+640,screens[0].transform.localPosition.y,screens[0].transform.localPosition.z);
    screens[2].transform.localPosition = new Vector3(screens[1].transform.localPosition.x+640,screens[1].transform.localPosition.y,screens[1].transform.localPosition.z);
    screens[3].transform.localPosition = new Vector3(screens[2].transform.localPosition.x+640,screens[2].transform.localPosition.y,screens[2].transform.localPosition.z);
   }
 if(NowTarget == screens[2]){
    screens[3].transform.localPosition = new Vector3(screens[2].transform.localPosition.x+640,screens[2].transform.localPosition.y,screens[2].transform.localPosition.z);
    screens[1].transform.localPosition = new Vector3(screens[2].transform.localPosition.x-640,screens[2].transform.localPosition.y,screens[2].transform.localPosition.z);
    screens[0].transform.localPosition = new Vector3(screens[1].transform.localPosition.x-640,screens[1].transform.localPosition.y,screens[1].transform.localPosition.z);
 }
  if(NowTarget == screens[3]){
    screens[2].transform.localPosition = new Vector3(screens[3].transform.localPosition.x-640,screens[3].transform.localPosition.y,screens[3].transform.localPosition.z);
    screens[1].transform.localPosition = new Vector3(screens[2].transform.localPosition.x-640,screens[2].transform.localPosition.y,screens[2].transform.localPosition.z);
    screens[0].transform.localPosition = new Vector3(screens[1].transform.localPosition.x-640,screens[1].transform.localPosition.y,screens[1].transform.localPosition.z);
 }

DragToRight();
DragToLeft();
UPCircles();
UPArrows();

// Closes half the remaining x gap each frame, for example 310, 155, 77.5, and only while no drag
// is under way; y and z are set straight to home.
if(NowTarget.transform.localPosition.x != startposition.x && !Drag && !change){
NowTarget.transform.localPosition = new Vector3(NowTarget.transform.localPosition.x + (startposition.x - NowTarget.transform.localPosition.x) /2 ,startposition.y,startposition.z);
}



    // Drag records that the mouse is held, and _mouse_position stores where the press began for
    // the tap test on release.
    if(Input.GetMouseButtonDown(0)){
        Drag = true;
        _mouse_position = Input.mousePosition;
    }
    if(Input.GetMouseButtonUp(0)){
       Drag = false;
       // The tap tolerance is 5 pixels on each axis; anything larger is treated as a swipe.
       if(Input.mousePosition.x <= _mouse_position.x + 5 && Input.mousePosition.x >= _mouse_position.x - 5){
          if(Input.mousePosition.y <= _mouse_position.y + 5 && Input.mousePosition.y >= _mouse_position.y - 5){
            Debug.Log("Create HIT");
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // The ray reaches up to 1000 units, and mask 512 limits hits to layer 9.
                    if (Physics.Raycast(ray, out hit, 1000, 512)) {
                        Debug.Log("Detaction "+ hit.collider.gameObject.name);
                        if (hit.collider.gameObject != null &&  hit.collider.gameObject.tag.Contains("level_btn")) {
                            Debug.Log("Ok Click Level BTN");
                            _level = (LevelButton)hit.collider.gameObject.GetComponent("LevelButton");
                            // Locked level buttons are ignored. An open one closes the level
                            // chooser before its level number is loaded.
                            if(_level.ButtonOpen){
                            ScreenManager.Instance.LevelChangeOff();
                            LevelManager.Instance.LoadLevel(_level.LevelCount_btn);
                            }
                        }
               }
            }
       }
    }
}

private Vector3 _mouse_position;


}
