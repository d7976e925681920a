/*
 * Runs a door puzzle with a lever, a rolling stone (Circle) and a ruby. Pressing the lever or
 * dropping the ruby gives the door an upward speed of 20 that falls by 1 per frame. Once that
 * speed is spent, the door drops 10 per frame unless block_Door holds it. Tilting rolls the stone
 * sideways; if the stone is under the door while the door is in the 110 to 135 band, the door is
 * held and the ruby becomes draggable. Dropping the ruby lifts the door again and opens NextLevel.
 * Update does nothing unless LevelManager reports this object as DoorsAction.
 */
using UnityEngine;

public class GUI_Door_29 : MonoBehaviour {
    /// <summary>
    /// Horizontal roll step, recomputed each frame as ten times the x acceleration.
    /// </summary>
    private float speed_x;
    /// <summary>
    /// Door lift speed. The door rises by speed_y, which then drops by 1, so a start of 20 lifts it
    /// 20+19+...+1 = 210 units over 20 frames.
    /// </summary>
    private float speed_y;

    public BaseButton NextLevel;
    public BaseButton lever;
    public SpriteAnimation lever_animation;
    public GameObject Circle;
    public Drag_Object_Listner rubin;
    public GameObject Door;
    public int Max_position_y;
    public int Min_position_y;
    /// <summary>
    /// Starts true and is cleared by the first strong tilt; it is private and nothing sets it back,
    /// so the stone stays free from then on.
    /// </summary>
    private bool block = true;
    /// <summary>
    /// True while the door is held: the door does not fall, the stone does not roll, and the ruby
    /// may be dragged.
    /// </summary>
    public bool block_Door;
    /// <summary>
    /// True while the door is moving; OnPressLever ignores presses until the door is back at its
    /// start height or caught by the stone.
    /// </summary>
    bool motion;
    Vector3 start_position_circle;
    Vector3 start_pos_door;

	void Start () 
    {
        start_position_circle = Circle.transform.localPosition;
        start_pos_door = Door.transform.localPosition;
        NextLevel.ButtonOpen = false;
        Min_position_y = (int)Door.transform.localPosition.y;
        lever.RegistrateClickListener(OnPressLever);
        lever_animation.Repeat = false;
        lever_animation.Auto_Play = false;
        rubin.open_drag = false;
        rubin.RegistracionEndEvent(RubinTrue);
	}

    /// <summary>
    /// Ruby drop handler. It lights and locks the ruby, lifts the door another 210 units with
    /// block_Door keeping it up, and opens NextLevel; the NextLevel check makes it act only once.
    /// </summary>
    private void RubinTrue(Drag_Object_Listner sender)
    {
        if (!NextLevel.ButtonOpen)
        {
            rubin.gameObject.GetComponent<UISprite>().spriteName = "red_glow";
            rubin.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            rubin.open_drag = false;
            speed_y = 20;
            motion = true;
            block_Door = true;
            NextLevel.ButtonOpen = true;  
        }
    }

    //Нажите рычага

    private void OnPressLever(BaseButton sender)
    {
        // A press during motion is ignored; otherwise it releases any hold, plays the lever
        // forward and starts the lift.
        if (!motion)
        {
            block_Door = false;
            lever_animation.Revers = false;
            lever_animation.Auto_Play = true;
            speed_y = 20;
            motion = true;
        }
    }
   

    // Update is called once per frame
	void Update () 
    {
        if (LevelManager.Instance.DoorsAction == gameObject)
        {
            //Реверсирование анимации рычага
            if (speed_y == 0)
            {
                // Once the lift speed is spent, the lever animation switches to reverse so it
                // plays back.
                if (lever_animation.Auto_Play && !lever_animation.Revers)
                {
                    lever_animation.Revers = true;
                }
            }

            speed_x = 10 * Input.acceleration.x;

            // speed_x above 9 means x acceleration above 0.9.
            if (speed_x > 9) block = false; // Блокировать механозакрытие при touchrelize

            if (!block)
            {
                // The freed stone drops 10 per frame until its y is at least 20 below its start;
                // from start-15 it goes to start-25 and stops.
                if (Circle.transform.localPosition.y > start_position_circle.y - 20)
                    Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x,
                        Circle.transform.localPosition.y - 10, Circle.transform.localPosition.z);
            }

            // The stone rolls only while its next x stays strictly between -320 and 320, and its z
            // rotation changes by -speed_x so it appears to roll.
            if (Circle.transform.localPosition.x + speed_x < 320)
            { 
                if (Circle.transform.localPosition.x + speed_x > -320)
                {                   
                    if (!block)
                    {
                        if (!block_Door)
                        {
                            Circle.transform.localPosition = new Vector3(Circle.transform.localPosition.x + speed_x,
                                Circle.transform.localPosition.y,
                                Circle.transform.localPosition.z);
                            Circle.transform.localEulerAngles = new Vector3(Circle.transform.localEulerAngles.x, Circle.transform.localEulerAngles.y,
                                                                            Circle.transform.localEulerAngles.z + -speed_x);
                        }
                    }
                }
            } 
            
            // These zero checks see the speed left at the end of the previous frame, because the
            // lift step runs last in Update.
            if (speed_y == 0)
            {
                //Обязательно закрывать дверь после подьема рычага и блокировать жест "покачивание", но есть закрытие и без этого условия.
                if (Door.transform.localPosition.y > start_pos_door.y)
                { 
                    if (!block_Door)
                    {
                        Door.transform.localPosition = new Vector3(Door.transform.localPosition.x,
                            Door.transform.localPosition.y - 10,
                        Door.transform.localPosition.z);
                    }  
                } 
            }
            // Snaps the door to its start height if a 10-unit drop overshoots it.
            if (speed_y == 0)
            {
                if (Door.transform.localPosition.y < start_pos_door.y)
                {
                    Door.transform.localPosition = new Vector3(Door.transform.localPosition.x,
                             start_pos_door.y,
                             Door.transform.localPosition.z);
                }

            }

            // Back at start height the door counts as at rest, so the lever can be pressed again.
            if (speed_y == 0)
            {
                if (Door.transform.localPosition.y == start_pos_door.y)
                    motion = false;
            }     

            //Блокировать жест "покачивание" при закрытии двери, чтобы его(жеста) сила не уменьшала
            //скорость закрытия двери. А так же сдвиг самого камня при сопротивлении двери.

            if (Door.transform.localPosition.y < 135)
            {
                // A 10-unit fall step cannot skip this 25-unit band, so a stone within 50 of the
                // door's x catches the falling door. The speed_y check stops a door that is still
                // rising from being caught.
                if (Door.transform.localPosition.y > 110)
                {
                        if (Circle.transform.localPosition.x < Door.transform.localPosition.x + 50)
                        {
                            if (Circle.transform.localPosition.x > Door.transform.localPosition.x - 50)
                            {
                                if (speed_y == 0)
                                {
                                    block_Door = true;
                                    motion = false;
                                }
                            }
                        }
                }
            }

            // While the door is held the ruby is draggable and drawn at depth 5. Once it is back
            // on temp_positions[0] with no hold, it returns to depth -4 and is locked.
            if (block_Door)
            {
                rubin.open_drag = true;
                rubin.gameObject.GetComponent<UISprite>().depth = 5;
            }
            else
            {
                if (rubin.transform.localPosition.x == rubin.temp_positions[0].x)
                {
                    if (rubin.transform.localPosition.y == rubin.temp_positions[0].y)
                    {
                        rubin.gameObject.GetComponent<UISprite>().depth = -4;
                        rubin.open_drag = false;
                    }
                }
            }  

            // Lift step; because it runs last, the zero checks above only see this frame's speed
            // on the next frame.
            if (speed_y > 0)
            {
                Door.transform.localPosition = new Vector3(Door.transform.localPosition.x, Door.transform.localPosition.y + speed_y, Door.transform.localPosition.z);
                speed_y -= 1;
            }
        }
	}
}
