/*
 * Places this object at one of nine anchor points of the screen in UI units, plus Offset. The
 * origin is taken as the screen center, so edges lie at half the width or height from it. Update
 * calls Start every frame, including in edit mode, so the position follows resolution changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScreenAligner : MonoBehaviour {

    public ScreenAlignType AlignTo;

    public Vector2 Offset;

    void Start () {

        Vector2 screenDimensions = ScreenHelper.getScreenSize();

        switch (AlignTo)
        {
            case ScreenAlignType.TopLeft:
                // For example, with a screen size of (1136, 640) and Offset (20, -20), TopLeft
                // gives (-548, 300).
                transform.localPosition = new Vector3(-screenDimensions.x / 2 + Offset.x, screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.TopCenter:
                transform.localPosition = new Vector3(0 + Offset.x, screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.TopRight:
                transform.localPosition = new Vector3(screenDimensions.x / 2 + Offset.x, screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.LeftCenter:
                transform.localPosition = new Vector3(-screenDimensions.x / 2 + Offset.x, 0 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.Center:
                transform.localPosition = new Vector3(0 + Offset.x, 0 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.RightCenter:
                transform.localPosition = new Vector3(screenDimensions.x / 2 + Offset.x, 0 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.BottomLeft:
                transform.localPosition = new Vector3(-screenDimensions.x / 2 + Offset.x, -screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.BottomCenter:
                transform.localPosition = new Vector3(0 + Offset.x, -screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            case ScreenAlignType.BottomRight:
                transform.localPosition = new Vector3(screenDimensions.x / 2 + Offset.x, -screenDimensions.y / 2 + Offset.y, transform.localPosition.z);
                break;
            // Every enum value has a case, so this branch leaves the position unchanged only for
            // values outside the enum.
            default:
                break;
        }
    }

    void Update()
    {
        Start();
    }
}

/// <summary>
/// The nine anchor points used by ScreenAligner.
/// </summary>
public enum ScreenAlignType
{
    TopLeft,
    TopCenter,
    TopRight,
    LeftCenter,
    Center,
    RightCenter,
    BottomLeft,
    BottomCenter,
    BottomRight
}
