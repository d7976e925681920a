/*
 * Runs a two-page horizontal level picker whose pages are 640 units wide. target1 is the page that
 * moves, and target2 and target3 are placed 640 units to its right every frame. Pred and Next
 * start an automatic slide. Otherwise, when not dragging, a snap moves target1 toward the nearer
 * page. A tap that ends where it started raycasts for level buttons.
 */
using System;
using UnityEngine;

public class DragLevel : MonoBehaviour
{
    public UIDragObject _drag_object;
    public GameObject target1;
    public GameObject target2;
    public GameObject target3;
    public UISprite circle1;
    public UISprite circle2;
    public bool one_screen = true;
    private Vector3 startposition;
    public float speed = 0;
    private int lin;
    public bool Drag = false;
    public bool two_screen = false;
    public bool three_screen = false;
    public UISprite Pred_img;
    public UISprite Next_img;
    public UIImageButton Next_img_btn;
    public UIImageButton Pred_img_btn;
    /// <summary>
    /// next is true when page two is the target.
    /// </summary>
    public bool next = false;
    private bool Auto;
    private LevelButton _level;
    private Vector3 _mouse_position;

    void Start()
    {
        // The rest position of page one. Every offset is measured as startposition.x minus the
        // current x of target1, so sliding left gives a positive offset.
        startposition = target1.transform.localPosition;
        lin = (int)startposition.x - 320;

        UI_upOneScreen();
    }

    /// <summary>
    /// Slides back to page one. The 640 is halved before its first use, so the steps go 320, 160,
    /// 80 and so on toward the clamp.
    /// </summary>
    public void Pred()
    {
        if (next)
        {
            Auto = true;
            speed = 640;
            next = false;
            UI_upOneScreen();
        }
    }

    /// <summary>
    /// Here speed is negative, so the speed &lt; 1 check at the end of Update ends Auto after the
    /// first frame, and the snap branch finishes the slide.
    /// </summary>
    public void Next()
    {
        if (!next)
        {
            Auto = true;
            speed = -640;
            next = true;
            UI_upTwoScreen();
        }
    }
    /// <summary>
    /// Updates both arrow buttons, both page-indicator sprites and the screen flags for page one.
    /// UI_upTwoScreen is the mirror of this method.
    /// </summary>
    void UI_upOneScreen()
    {
        Next_img_btn.normalSprite = "forward";
        Next_img_btn.hoverSprite = "forward";
        Pred_img_btn.normalSprite = "back_tap";
        Pred_img_btn.hoverSprite = "back_tap";
        Next_img.spriteName = "forward";
        Next_img.MakePixelPerfect();
        Pred_img.spriteName = "back_tap";
        Pred_img.MakePixelPerfect();
        one_screen = true;
        two_screen = false;
        circle2.spriteName = "circle_page02";
        circle1.spriteName = "circle_page01";
    }

    void UI_upTwoScreen()
    {
        Next_img_btn.normalSprite = "forward_tap";
        Next_img_btn.hoverSprite = "forward_tap";
        Pred_img_btn.normalSprite = "back";
        Pred_img_btn.hoverSprite = "back";
        Next_img.spriteName = "forward_tap";
        Next_img.MakePixelPerfect();
        Pred_img.spriteName = "back";
        Pred_img.MakePixelPerfect();
        one_screen = false;
        two_screen = true;
        circle1.spriteName = "circle_page02";
        circle2.spriteName = "circle_page01";
    }
	// Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Drag = true;
            _mouse_position = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Drag = false;
            // A release at exactly the press position counts as a tap and not a drag.
            if (Input.mousePosition == _mouse_position)
            {
                Debug.Log("Create HIT");
                RaycastHit hit;
                Ray ray;
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Only colliders up to 1000 units away on the layers in mask 512 are hit.
                    if (Physics.Raycast(ray, out hit, 1000, 512))
                    {
                        Debug.Log("Detaction " + hit.collider.gameObject.name);
                        if (hit.collider.gameObject != null)
                        {
                            if (hit.collider.gameObject.tag.Contains("level_btn"))
                            {
                                Debug.Log("Ok Click Level BTN");
                                _level = (LevelButton)hit.collider.gameObject.GetComponent("LevelButton");
                                // A level loads only if its button is open. The level screen is
                                // turned off first.
                                if (_level.ButtonOpen)
                                {
                                    ScreenManager.Instance.LevelChangeOff();
                                    LevelManager.Instance.LoadLevel(_level.LevelCount_btn);
                                }
                            }
                        }
                    }
            }
            
        }
        target2.transform.localPosition = new Vector3(target1.transform.localPosition.x + 640, target1.transform.localPosition.y, target1.transform.localPosition.z);
        target3.transform.localPosition = new Vector3(target2.transform.localPosition.x + 640, target2.transform.localPosition.y, target2.transform.localPosition.z);
        // Clamps at page two: target1 is kept from going more than one page left of the start.
        if (target1.transform.localPosition.x < startposition.x - 640)
        {
            target1.transform.localPosition = new Vector3(startposition.x - 640, target1.transform.localPosition.y, target1.transform.localPosition.z);
            speed = 0;
            UI_upTwoScreen();
        }
        // Clamps at page one, so the row never moves right of its starting position.
        if (target1.transform.localPosition.x > startposition.x)
        {
            target1.transform.localPosition = new Vector3(startposition.x, target1.transform.localPosition.y, target1.transform.localPosition.z);
            speed = 0;
            UI_upOneScreen();
            
        }
        
        if(!Auto)
        {
            // Offset below half a page: the snap moves back toward page one by half the remaining
            // distance each frame. For example, offsets of 200, 100 and 50 give speeds of 100, 50
            // and 25.
            if((startposition.x - target1.transform.localPosition.x) < 320)
            {
                next = false;
                speed = (startposition.x - target1.transform.localPosition.x) / 2;
            }
            // Offset above half a page while still on page one: the snap moves on toward page two.
            // For example, an offset of 400 gives speed -(640-400)/2 = -120.
            if ((startposition.x - target1.transform.localPosition.x) > 320 && !two_screen)
            {
                next = true;
                speed = (-1) * ((640 - (startposition.x - target1.transform.localPosition.x)) / 2);
            }
        }
        else
        {
            speed = speed / 2;
        }
        // No motion is applied while the mouse button is held.
        if (speed != 0 && !Drag)
            {
                target1.transform.localPosition = new Vector3(target1.transform.localPosition.x + speed, target1.transform.localPosition.y, target1.transform.localPosition.z);
                
            }
            
            if (speed < 1)
            {
                Auto = false;
            }
    }
}
