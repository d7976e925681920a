// Host side of the NGUI replacement: NGUI's touch dispatch. A touch goes to the nearest collider
// under it (seen through Camera.main), which gets OnPress, OnDrag and, when the touch did not move
// away, OnClick; Input sees the same touch.
using UnityEngine;

public static class NGUIHost
{
    const float ClickThreshold = 10f;
    static GameObject _pressed;
    static Vector2 _start;
    static bool _dragged;

    public static GameObject TouchDown(Vector2 screen)
    {
        EngineHost.TouchDown(screen);
        RaycastHit hit;
        Camera cam = Camera.main;
        _pressed = cam != null && Physics.Raycast(cam.ScreenPointToRay(screen), out hit, float.MaxValue, -1) ? hit.collider.gameObject : null;
        _start = screen;
        _dragged = false;
        if (_pressed != null) _pressed.SendMessage("OnPress", true);
        return _pressed;
    }

    public static void TouchMove(Vector2 screen)
    {
        Vector2 delta = screen - (Vector2)Input.mousePosition;
        EngineHost.TouchMove(screen);
        if (Mathf.Abs(screen.x - _start.x) > ClickThreshold || Mathf.Abs(screen.y - _start.y) > ClickThreshold) _dragged = true;
        if (_pressed != null) _pressed.SendMessage("OnDrag", delta);
    }

    public static void TouchUp()
    {
        EngineHost.TouchUp();
        GameObject pressed = _pressed;
        _pressed = null;
        if (pressed == null) return;
        pressed.SendMessage("OnPress", false);
        if (!_dragged) pressed.SendMessage("OnClick");
    }
}
