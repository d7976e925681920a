/*
 * Runs a candle puzzle. While the fire animation plays, dragging a candle into a box around Fire
 * lights it, and a lit candle released at its end spot shows its line. The door opens once all
 * four lines show on the same frame. A hard sideways tilt puts the fire out, after which no more
 * candles can be lit. If the door has already opened, the tilt also sets ButtonOpen, which freezes
 * the lines as they are.
 */
using UnityEngine;

public class GUI_Door_28 : MonoBehaviour {

    public UISprite Fire;
    public SpriteAnimation fire_animation;

    public BaseButton Door;
    public Drag_Object_Listner cand1;
    public Drag_Object_Listner cand2;
    public Drag_Object_Listner cand3;
    public Drag_Object_Listner cand4;

    public UISprite _fireOff1;
    public UISprite _fireOff2;
    public UISprite _fireOff3;
    public UISprite _fireOff4;
    public UISprite _line1;
    public UISprite _line2;
    public UISprite _line3;
    public UISprite _line4;
    public SpriteAnimation _animation1;
    public SpriteAnimation _animation2;
    public SpriteAnimation _animation3;
    public SpriteAnimation _animation4;
    /// <summary>
    /// True while the left mouse button is held, so lines only appear after a candle is released.
    /// </summary>
    bool temp = false;

    /// <summary>
    /// Set when OpenDoor fires; it prevents a second call and gates the tilt step that sets
    /// ButtonOpen.
    /// </summary>
    bool open = false;

    // Use this for initialization
    void Start()
    {
        // Only candles 2 to 4 are reset here; candle 1's sprite and animation keep their scene
        // settings.
        _fireOff2.enabled = true;
        _fireOff3.enabled = true;
        _fireOff4.enabled = true;
        _animation2.Repeat = false;
        _animation2.Auto_Play = false;
        _animation3.Repeat = false;
        _animation3.Auto_Play = false;
        _animation4.Repeat = false;
        _animation4.Auto_Play = false;
    }

    /// <summary>
    /// The box spans 100 either side of Fire in x and from 200 below to 50 above it in y. With Fire
    /// at (0,0), a candle at (40,-150) lights, while one at (40,60) does not. Lighting needs
    /// fire_animation still playing, and running again on a lit candle only sets the same values
    /// again.
    /// </summary>
    private void Detaction(GameObject GO, UISprite fireOFF, SpriteAnimation animat)
    {
        if (GO.transform.localPosition.x >= Fire.transform.localPosition.x - 100)
        {
            if (GO.transform.localPosition.x <= Fire.transform.localPosition.x + 100)
            {
                if (GO.transform.localPosition.y >= Fire.transform.localPosition.y - 200)
                {
                    if (GO.transform.localPosition.y <= Fire.transform.localPosition.y + 50)
                    {
                        if (fire_animation.Auto_Play)
                        {
                            fireOFF.gameObject.SetActive(false);
                            animat.gameObject.SetActive(true);
                            animat.Auto_Play = true;
                            animat.Repeat = true;
                        }
                    }
                } 
            } 
        } 
    }

    // Update is called once per frame
    void Update()
    {
            if (Input.GetMouseButtonDown(0)) temp = true;
            if (Input.GetMouseButtonUp(0)) temp = false;
            Detaction(cand1.gameObject, _fireOff1, _animation1);
            Detaction(cand2.gameObject, _fireOff2, _animation2);
            Detaction(cand3.gameObject, _fireOff3, _animation3);
            Detaction(cand4.gameObject, _fireOff4, _animation4);

            // The int cast truncates toward zero, so this fires only while the x acceleration's
            // magnitude is at least 1 and below 2: 1.3 or -1.7 qualify, 0.9 does not.
            if ((int)Input.acceleration.x == 1 || (int)Input.acceleration.x == -1)
            {
                fire_animation.Auto_Play = false;
                fire_animation.gameObject.SetActive(false);
                Fire.gameObject.SetActive(true);
                if (open == true)
                {
                    Door.ButtonOpen = true;
                }
            }
            // Lines are recomputed only until ButtonOpen is set. A line needs its candle at its
            // end spot (EndOn), the button released, and that candle's animation playing.
            if (!Door.ButtonOpen)
            {
                if (cand1.EndOn() && !temp)
                {
                    _line1.gameObject.SetActive(_animation1.Auto_Play);
                }
                else
                {
                    _line1.gameObject.SetActive(false);
                }

                if (cand2.EndOn() && !temp)
                {
                    _line2.gameObject.SetActive(_animation2.Auto_Play);
                }
                else
                {
                    _line2.gameObject.SetActive(false);
                }

                if (cand3.EndOn() && !temp)
                {
                    _line3.gameObject.SetActive(_animation3.Auto_Play);
                }
                else
                {
                    _line3.gameObject.SetActive(false);
                }

                if (cand4.EndOn() && !temp)
                {
                    _line4.gameObject.SetActive(_animation4.Auto_Play);
                }
                else
                {
                    _line4.gameObject.SetActive(false);
                }
            }

            // activeInHierarchy also requires each line's parents to be active.
            if (_line1.gameObject.activeInHierarchy && _line2.gameObject.activeInHierarchy
                && _line3.gameObject.activeInHierarchy && _line4.gameObject.activeInHierarchy
                && !open)
            {
                Door.OpenDoor();
                open = true;
            }
        } 
}
