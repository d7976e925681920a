/*
 * Stretches this object to the screen size in UI units along the chosen axis, or both axes, and
 * centers it on that axis. The z scale is always set to 1. Like ScreenAligner, Update calls Start
 * every frame, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenStretcher : MonoBehaviour
{

    public ScreenStretchType StretchType;
	// Use this for initialization
	void Start () {
	    Vector2 screenDimensions = ScreenHelper.getScreenSize();

	    switch (StretchType)
	    {
            case ScreenStretchType.Horizontal:
                // For example, a screen 1138 units wide gives x scale 1138 and x position 0, while
                // y is kept.
                transform.localScale = new Vector3(screenDimensions.x, transform.localScale.y, 1);
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
                break;
            case ScreenStretchType.Vertical:
                transform.localScale = new Vector3(transform.localScale.x, screenDimensions.y, 1);
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
                break;
            case ScreenStretchType.Both:
                transform.localScale = new Vector3(screenDimensions.x, screenDimensions.y, 1);
                transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
                break;
            default:
                break;

	    }
	}
	
	// Update is called once per frame
	void Update () {
	    Start();
	}
}

/// <summary>
/// The axes ScreenStretcher can fill.
/// </summary>
public enum ScreenStretchType
{
    Horizontal,
    Vertical,
    Both
}
