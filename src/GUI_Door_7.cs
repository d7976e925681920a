/*
 * Advances a door sprite on each button click; once the count reaches seven, the next click hides
 * the door and opens the button as a next-level button.
 */
using UnityEngine;

public class GUI_Door_7 : MonoBehaviour
{
    public SpriteAnimation Door;
    public BaseButton _door;
    public string _name;
    public int count = 1;
    // Use this for initialization
    private void Awake()
    {
        // Overrides the inspector value: starting at 2, five clicks advance the sprite and the
        // sixth takes the else branch.
        count = 2;
        _door.RegistrateClickListener(OnClickDoor);
    }

    private void OnClickDoor( BaseButton sender )
    {
        if ( count < 7 )
        {
            Debug.Log( "count++" + count );
            Door.NextSprite();
            count++;
        }
        else
        {
            Debug.Log( "Next" );
            Door.gameObject.SetActive( false );
            _door._buttonType = BaseButton.ButtonType.nextLevel;
            _door.RegistrateClickListener();
            _door.ButtonOpen = true;
        }
    }
}
