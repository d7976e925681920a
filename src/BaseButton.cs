/*
 * A clickable game-world button whose behaviour comes from _buttonType: it can advance the level,
 * open a door, act as a pickable key, or act as an inventory slot holding one key. In Start,
 * RegistrateDateButton prepares per-type data and RegistrateClickListener binds the matching
 * private handler. OnClick then runs that handler only when both _ButtonOpen and the public
 * ButtonOpen flag allow it. Key codes link the parts: AddKeyToSlot copies a key's _KeyCode into a
 * slot, selecting that slot publishes the code as GUI_Ingame's ActionSlot_keyCode, and a button
 * with KeyCodeOpen responds only while that code matches.
 */
using UnityEngine;

[AddComponentMenu("Door/BaseButton")]
public class BaseButton : MonoBehaviour {

  /// <summary>
  /// Read in Start to choose the data setup and the click handler; OpenDoor later switches it to
  /// nextLevel.
  /// </summary>
  public  ButtonType _buttonType;
  public enum ButtonType{
       nextLevel = 0,
       Door = 1,
       Key = 2,
       Slot = 3,
       Default = 4
  }

 /// <summary>
 /// Each listener field holds one delegate, so registering again replaces the old one rather than
 /// adding to it.
 /// </summary>
 protected  ButtonClickEvent _ClickListener;
 protected  ButtonClickEvent _PressListener;
 protected  ButtonClickEvent _DragListener;

    
    /// <summary>
    /// For nextLevel, Door, Key and Slot, this replaces any click listener another script set
    /// before this Start ran; Default buttons keep one registered from outside.
    /// </summary>
    void Start(){
       RegistrateDateButton();
       RegistrateClickListener();
    }

/// <summary>
/// When non-empty, this replaces the per-type check in _ButtonOpen: clicks pass only while the
/// selected slot's code equals this value.
/// </summary>
public string KeyCodeOpen;


    public void RegistrateClickListener(ButtonClickEvent Listener) {  // Зарегистрировать функцию нажатия
         _ClickListener = Listener;
    }
    public void RegistrateDateButton(){
        switch(_buttonType){
            case ButtonType.nextLevel :
            break;
            case ButtonType.Door :
            break;
            case ButtonType.Key :
                 // A key with no code set uses its GameObject name, which AddKeyToSlot later
                 // copies into the slot.
                 if(string.IsNullOrEmpty(_KeyCode)){ _KeyCode = gameObject.name; } 
            break;
            case ButtonType.Slot :   // регистрация кнопки типа Слот
                  activSlot = false;
            break;
        }
    }     
    /// <summary>
    /// Default has no case, so its click listener is left as it was.
    /// </summary>
    public void RegistrateClickListener() {  // регистрация вашей фундкции.
        switch(_buttonType){
            case ButtonType.nextLevel :
            RegistrateClickListener(new ButtonClickEvent(ClickNextLevel));
            break;
            case ButtonType.Door :
            RegistrateClickListener(new ButtonClickEvent(ClickDoor));
            break;
            case ButtonType.Key :
            RegistrateClickListener(new ButtonClickEvent(ClickKey));
            break;
            case ButtonType.Slot :
            RegistrateClickListener(new ButtonClickEvent(ClickSlot));
            break;

        }

    }

    public void RegistratePressListener(ButtonClickEvent Listener) {  // Зарегистрировать функцию нажатия
          Debug.Log("Reboot function");
        _PressListener = Listener;
    }
    public void RegistrateDragListener(ButtonClickEvent Listener) {
        _DragListener = Listener;
    }
    public bool AlreadyRegistredClick() {  // Зарегистрирована ли функция тапа
        return _ClickListener == null ? false : true;
    }

    /// <summary>
    /// Two gates must pass: _ButtonOpen for the key-code and type rules, and ButtonOpen as a plain
    /// on/off switch. OnPress checks only the first.
    /// </summary>
    void OnClick() {  // функция тапа (унаследовано)
        Debug.Log("Click of " + gameObject.name);
             if (_ClickListener != null && _ButtonOpen(_buttonType) && ButtonOpen) {
            _ClickListener(this);
        }
    }
    void OnPress(bool isDown) {   // нажатие
       if(isDown &&_PressListener != null && _ButtonOpen(_buttonType)) {
           _PressListener(this);
        }
    }
    void OnDrag(Vector2 delta) {  // перетаскивание
    } 

public string SlotKey_name = "default";

/// <summary>
/// Example: a door with KeyCodeOpen "A" returns true only while ActionSlot_keyCode is "A"; with no
/// slot selected the code is empty and the click is refused. Without KeyCodeOpen, a slot passes
/// only while it holds a key, so an empty slot cannot be selected.
/// </summary>
private bool _ButtonOpen(ButtonType _btn_type){
    if(KeyCodeOpen != null && KeyCodeOpen != string.Empty){
   Debug.Log("end_1 TestClick" + KeyCodeOpen + "  - " + GUI_Ingame.Instance.ActionSlot_keyCode);
        if(GUI_Ingame.Instance.ActionSlot_keyCode != null && GUI_Ingame.Instance.ActionSlot_keyCode != string.Empty && GUI_Ingame.Instance.ActionSlot_keyCode == KeyCodeOpen ){
            Debug.Log("end_2 TestClick");
        return true;
        }
    return false;
    }

        switch(_btn_type){
            case ButtonType.nextLevel :
                    return ButtonOpen;
            case ButtonType.Door :
                    return ButtonOpen;
            case ButtonType.Key :
                 return ButtonOpen;
            case ButtonType.Slot :
                    if(CheckSlot()){
                        return true;
                    }else{
                         return false;
                    }
            default:
            return true;
        }
      
    }

    bool CheckSlot(){
        // "default" marks an empty slot; AddKeyToSlot and ResetSlot use the same marker.
        if(SlotKey_name == "default"){
            return false;
        }else{
            return true;
        }
    }
    /// <summary>
    /// Fills an empty slot from the key. It copies the key's code, borrows the atlas and sprite
    /// name from the UISprite on the key's first child, shows the icon, caps an oversized icon at
    /// 100 by 100 and destroys the key object. If the slot already holds a key, it returns false
    /// and changes nothing.
    /// </summary>
    public bool AddKeyToSlot(BaseButton GO_Key){
        if(SlotKey_name == "default"){
            SlotKey_name = GO_Key._KeyCode;
            KeySprite_Slot = (UISprite)GO_Key.gameObject.transform.GetChild(0).GetComponent("UISprite") ;
            SlotKeySprite_Slot.atlas = KeySprite_Slot.atlas;
            SlotKeySprite_Slot.spriteName = KeySprite_Slot.spriteName;
                SlotKeySprite_Slot.enabled = true;
       if(SlotKeySprite_Slot.transform.localScale.y > 100){
          SlotKeySprite_Slot.transform.localScale = new Vector3(100,100,0);
       }
            Destroy(GO_Key.gameObject);
            return true;
        }else{
            return false;
        }
    }
    /// <summary>
    /// Empties the slot completely; ReCheckSlot below only deselects it and keeps the stored key.
    /// </summary>
    public void ResetSlot(){
           SlotKeySprite_Slot.enabled = false;
            SlotKey_name = "default";
            _sprite_slot.spriteName = "inv_slot";
            _sprite_slot.MakePixelPerfect();
            activSlot = false;
    }
    public void ReCheckSlot(){
            _sprite_slot.spriteName = "inv_slot";
            _sprite_slot.MakePixelPerfect();
            activSlot = false;
    }

  

    private void ClickDoor(BaseButton sender)  // при клике на дверь
    {
        OpenDoor();
    }

    private void ClickKey(BaseButton sender)  // при клике на ключ
    {
       GUI_Ingame.Instance.Slot_Add(this);
    }
    private bool activSlot;
    private void ClickSlot(BaseButton sender)  // при клике на слот
    {
        // GUI_Ingame resets the other slots first, so only this one shows the selected frame and
        // its key code becomes the active one. A second click deselects it and clears the active
        // code.
        if(!activSlot){
       GUI_Ingame.Instance.ReClickSlots();
      _sprite_slot.spriteName = "inv_slot_select";
      _sprite_slot.MakePixelPerfect();
        GUI_Ingame.Instance.ActionSlot_keyCode = SlotKey_name;
        GUI_Ingame.Instance.ActivSlot = this;
        activSlot = true;
        }else{
           _sprite_slot.spriteName = "inv_slot";
            _sprite_slot.MakePixelPerfect();
         GUI_Ingame.Instance.ActionSlot_keyCode = string.Empty;
         activSlot = false;
        }
    }

    private void ClickNextLevel(BaseButton sender)  // при нажатии в конце уровня
    {
        Debug.Log("NextLevel On Click");
        LevelManager.Instance.NextLevel();
    }

  /// <summary>
  /// Every child must carry an Animation component. AntiClick and Anim_play are set only inside the
  /// loop, so with no children nothing blocks clicks.
  /// </summary>
  public void OpenDoor()
    {
        for(int i = 0; i < gameObject.transform.childCount; i ++){
        gameObject.transform.GetChild(i).gameObject.GetComponent<Animation>().Play();
            LevelManager.Instance.AntiClick.SetActive(true);
            Anim_play = true;
        } 
        
         // After opening, the same button acts as the level exit: the next allowed click runs
         // ClickNextLevel.
         RegistrateClickListener(new ButtonClickEvent(ClickNextLevel)); // функция при входе
         _buttonType = ButtonType.nextLevel;   // функция если уже в двери
    }
    public UISprite _sprite_slot;
    private BoxCollider _collider;
    public UISprite KeySprite_Slot;

    public UISprite SlotKeySprite_Slot;

    public string _KeyCode;


    private bool Anim_play;
   
    void Update(){

        // While the door animates, AntiClick stays active. Once no child animation is playing, it
        // is switched off and the watching stops.
        if(Anim_play){
            bool R_end_ani = true;
            for(int i = 0; i < this.transform.childCount; i ++){
         if( this.transform.GetChild(i).gameObject.GetComponent<Animation>().isPlaying){
             R_end_ani = false;
         }
            }
            if(R_end_ani){
                Anim_play = false;
            LevelManager.Instance.AntiClick.SetActive(false);
            }
        }

    }
public bool ButtonOpen = true;
}

public delegate void ButtonClickEvent(BaseButton sender);
