/*
 * Runs a memory sequence on five lights. Demo lights the entries of Result one by one and then
 * sets click, so TempClick accepts presses. Each right press keeps that light lit and moves _i_
 * along, while a wrong press resets _i_ and replays the demo. Update starts the first demo when
 * this level becomes LevelManager.Instance.DoorsAction, replays it when an idle player lets
 * time_temp run out, and opens Door after five correct presses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GUI_Door_22 : MonoBehaviour 
{
    public BaseButton Door;
    public List <BaseButton> Lights = new List<BaseButton>();
    public List<int> Result = new List<int>();
    int time_temp;
    public int pause = 100;
    UISprite _sprite;

    public bool click;
    bool startplay;
    int _i_;

    bool NotDemo;
    bool demo_;
    
    void Start()
    {
        _i_ = 0;
        Door.ButtonOpen = false;
        // Lights must hold at least five buttons. Each of the first five gets its own handler that
        // passes its index to TempClick.
        Lights[0].ButtonOpen = true;
        Lights[0].RegistrateClickListener(new ButtonClickEvent(OnClickLight0));
        Lights[1].ButtonOpen = true;
        Lights[1].RegistrateClickListener(new ButtonClickEvent(OnClickLight1));
        Lights[2].ButtonOpen = true;
        Lights[2].RegistrateClickListener(new ButtonClickEvent(OnClickLight2));
        Lights[3].ButtonOpen = true;
        Lights[3].RegistrateClickListener(new ButtonClickEvent(OnClickLight3));
        Lights[4].ButtonOpen = true;
        Lights[4].RegistrateClickListener(new ButtonClickEvent(OnClickLight4));

    }
    void OnClickLight0(BaseButton sender)
    {
        TempClick(0);
    }
    void OnClickLight1(BaseButton sender)
    {
        TempClick(1);
    }
    void OnClickLight2(BaseButton sender)
    {
        TempClick(2);
    }
    void OnClickLight3(BaseButton sender)
    {
        TempClick(3);
    }
    void OnClickLight4(BaseButton sender)
    {
        TempClick(4);
    }
    void TempClick(int i)
    {
        if (click == true)
        {
            Debug.Log(""+ Result[_i_] + ";" + i);
            // Example: if Result begins 2, 0, then pressing light 2 and then light 0 brings _i_ to
            // 2, while pressing light 1 second resets _i_ to 0 and restarts the demo.
            if (Result[_i_] == i)
            {
                _sprite = (UISprite)Lights[i].gameObject.GetComponent("UISprite");
                _sprite.spriteName = "light02";
                _i_ += 1;
                // After the first right press NotDemo stays true until the next demo ends, so
                // Update's idle timer no longer replays the sequence.
                NotDemo = true;
            }
            else
            {
                _i_ = 0;
                ClearLight();
                Demo();
            }
        }
    }
    void Update()
    {
        // startplay lets this run once, so the first demo starts when this object becomes the
        // active level.
        if (LevelManager.Instance.DoorsAction == gameObject && startplay == false)
        {
            time_temp = pause;
            startplay = true;
            Demo();
        }
        // Counts down in frames, not seconds: with pause at 100, an idle player sees the demo
        // again 100 frames after it ended.
        time_temp -= 1;
        if (time_temp < 1 && NotDemo == false)
        {
            if (click == true)
            {
                time_temp = pause;
                Demo();
            }
        }
        // Five correct presses win no matter how many entries Result has, and click is cleared so
        // that further presses are ignored.
        if (_i_ > 4 && Door.ButtonOpen == false)
        {
            click = false;
            NotDemo = true;
            Door.OpenDoor();
            Door.ButtonOpen = true;
        }
        // Once the door is open, DelayofDem restarts whenever its previous run has finished, so
        // the lights keep chasing in a loop.
        if (_i_ > 4 && Door.ButtonOpen == true && demo_ == false)
        {
            StartCoroutine(DelayofDem());
        }
    }
    void ClearLight()
    {
        for (int i = 0; i < Lights.Count; i++)
        {
            _sprite = (UISprite)Lights[i].gameObject.GetComponent("UISprite");
            _sprite.spriteName = "light01";
        }
    }

    void Demo()
    {
        click = false;
        StartCoroutine(Delayof(1f));
    }
    /// <summary>
    /// Each step lights one light for 0.8 s and darkens it for 0.3 s. With five entries, presses
    /// are accepted again after 0.3 + 5 × 1.1 = 5.8 seconds.
    /// </summary>
    IEnumerator Delayof(float delayTime)
    {
        ClearLight();
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < Result.Count; i++)
        {
            _sprite = (UISprite)Lights[Result[i]].gameObject.GetComponent("UISprite");
            _sprite.spriteName = "light02";
            yield return new WaitForSeconds(0.8f);
            _sprite.spriteName = "light01";
            yield return new WaitForSeconds(0.3f);
        }
        click = true;
        time_temp = pause;
        NotDemo = false;
    }

    /// <summary>
    /// demo_ is set at the start so that Update does not begin a second chase while this one runs.
    /// </summary>
    IEnumerator DelayofDem()
    {
        demo_ = true;
        ClearLight();
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < Lights.Count; i++)
        {
            _sprite = (UISprite)Lights[i].gameObject.GetComponent("UISprite");
            _sprite.spriteName = "light02";
            yield return new WaitForSeconds(0.2f);
            _sprite.spriteName = "light01";
            yield return new WaitForSeconds(0.2f);
        }
        demo_ = false;
    }


}
