using UnityEngine;

/// <summary>
/// A level picker button that opens LevelCount_btn when clicked.
/// </summary>
public class LevelButton : BaseButton
{
    public int LevelCount_btn;
    public UISprite Lock;
    public UISprite Check;
    public UILabel Count_label;
    // Use this for initialization
    void Start()
    {
        RegistrateClickListener(OnClickLevelbtn);
       
    }

    void OnClickLevelbtn(BaseButton sender)
    {
        ScreenManager.Instance.LevelChangeOff();
        LevelManager.Instance.LoadLevel(LevelCount_btn);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
