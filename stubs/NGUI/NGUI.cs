// Replacement for the NGUI widgets that the game's scripts call (global namespace). Own code,
// written from the callers: roots, sprites and labels over blank art, a grid that lays out its
// children, a drag that moves its target, image buttons, screen anchors and NGUITools.SetActive.
using System.Collections.Generic;
using UnityEngine;

// Scales its object so that manualHeight units fill the height of a camera of orthographic size 1.
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 960;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Update()
    {
        float size = 2f / manualHeight;
        transform.localScale = new Vector3(size, size, size);
    }
}

// Blank art: an atlas with no pictures in it.
public class UIAtlas : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;

    // The art is blank, so there is no picture size to take: the widget keeps its scale.
    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

// Lays its active children out in rows of maxPerLine (0: one row) on its next Update after
// repositionNow is set.
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf) continue;
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

// While enabled, moves its target by the drag delta times scale.
public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 scale = Vector3.one;
    private bool _pressed;

    void OnPress(bool pressed)
    {
        _pressed = pressed && enabled;
    }

    void OnDrag(Vector2 delta)
    {
        if (_pressed && enabled && target != null)
            target.localPosition = target.localPosition + Vector3.Scale(delta, scale);
    }
}

// Shows hoverSprite on its target while pressed, normalSprite otherwise.
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;

    void OnPress(bool pressed)
    {
        if (target != null) target.spriteName = pressed ? hoverSprite : normalSprite;
    }
}

// While enabled, keeps its object at its side of the screen, moved by pixelOffset.
public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 pixelOffset;

    void Update()
    {
        Camera cam = Camera.main;
        if (cam == null) return;
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0 :
            side == Side.BottomRight || side == Side.Right || side == Side.TopRight ? Screen.width : Screen.width / 2f;
        float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0 :
            side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? Screen.height : Screen.height / 2f;
        Vector3 world = cam.ScreenToWorldPoint(new Vector3(x + pixelOffset.x, y + pixelOffset.y, 0));
        transform.position = new Vector3(world.x, world.y, transform.position.z);
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
