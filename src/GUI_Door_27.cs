/*
 * Runs a vertical lift puzzle. Each click on Circle_btn gives Circle one upward push, Update lets
 * it sink back 3 units per frame, and reaching 450 units above its rest point opens the door. The
 * rest point is kept 218 left of and 190 below Stone and is recomputed whenever Stone's x changes.
 * Motion only begins after the first frame in which LevelManager reports this object as
 * DoorsAction, which anchors Stone and records the start positions.
 */
using UnityEngine;

public class GUI_Door_27 : MonoBehaviour {

    //Вертикальное поле
    public BaseButton Door;
    /// <summary>
    /// Stone's UIAnchor: enabled during setup and disabled once the door opens.
    /// </summary>
    private UIAnchor _ancor;
    public BaseButton Circle_btn;
    public GameObject Circle;
    public GameObject Stone;
    /// <summary>
    /// Pending upward push in units. Update applies it once and resets it to 0, and clicks assign
    /// rather than add, so several clicks between two frames count as one push.
    /// </summary>
    private int speed;
    private Vector3 startposition_circle;
    private Vector3 startposition_line;
    private bool firstUpdate = true;
    private UISprite _sprite;

    void Start()
    {
        Door.ButtonOpen = false;
        Circle_btn.ButtonOpen = true;
        Circle_btn.RegistrateClickListener(OnClickCircle_btn);
    }

    /// <summary>
    /// Holding the item coded key27 gives a push of 300, otherwise 5. Against 3 units of sinking
    /// per frame, 5-unit pushes need many quick clicks. Two 300 pushes close together pass 450: a
    /// circle at 240 sinks to 237, rises to 537 and is clamped to 450.
    /// </summary>
    private void OnClickCircle_btn(BaseButton sender)
    {
        if (GUI_Ingame.Instance.ActionSlot_keyCode == "key27")
        {
            speed = 300; 
        }
        else
        {
            speed = 5; 
        }
    }
    // Update is called once per frame
    void Update()
    {
        // startposition_line starts as the zero vector, so this also runs on the first frame if
        // Stone's x is non-zero; it keeps the circle's rest point tied to Stone when Stone moves
        // sideways.
        if (Stone.transform.localPosition.x != startposition_line.x)
        {
            Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x - 218, Stone.transform.localPosition.y - 190,
                                                         Stone.transform.localPosition.z);
            startposition_circle = Circle.transform.localPosition;
            startposition_line = Stone.transform.localPosition;
            _sprite = (UISprite)Circle.GetComponent("UISprite");
            _sprite.MakePixelPerfect();
        }

        if (!firstUpdate)
        {
            if (Circle.transform.localPosition.y > startposition_circle.y)
            {
                Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y - 3,
                    Circle.transform.localPosition.z);
            }
            // Undoes any 3-unit sinking step that went past the rest point, so the circle never
            // rests below it.
            if ((Circle.transform.localPosition.y < startposition_circle.y)) { Circle.transform.localPosition = startposition_circle; }

            Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, Circle.transform.localPosition.y + speed,
                Circle.transform.localPosition.z);
            speed = 0;

            //Имитация "неслипание" и "одностороннее скольжение"
            if (Circle.transform.localPosition.y > startposition_circle.y + 450)
            { 
                // Clamps at 450 above rest; the ButtonOpen guard makes the opening happen once
                // even though the clamp repeats every frame the circle stays at the top.
                Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x, startposition_circle.y + 450,
                    Circle.transform.localPosition.z);
                if (!Door.ButtonOpen)
                {
                    Door.OpenDoor();
                    Door.ButtonOpen = true;
                    _ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
                    _ancor.enabled = false;
                }
            }
        }

        // Setup runs once, on the first frame this door is the active one. It comes after the
        // motion block, so movement starts on the following frame.
        if (LevelManager.Instance.DoorsAction == gameObject && firstUpdate)
        { 
            _ancor = (UIAnchor)Stone.GetComponent("UIAnchor");
            _ancor.enabled = true;
            _sprite = (UISprite)Stone.GetComponent("UISprite");
            _sprite.MakePixelPerfect();
            startposition_line = Stone.transform.localPosition;           
            Circle.transform.localPosition = new Vector3(Stone.transform.localPosition.x - 218, Stone.transform.localPosition.y - 190,
                                                         Stone.transform.localPosition.z);
            startposition_circle = Circle.transform.localPosition;
            _sprite = (UISprite)Circle.GetComponent("UISprite");
            _sprite.MakePixelPerfect();  
            firstUpdate = false;            
        }
    }
}
