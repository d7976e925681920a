/*
 * Gets the screen size in UIRoot units from the first UIRoot found and its child camera's pixel
 * rect.
 */
using System;
using UnityEngine;

public static class ScreenHelper
{

    public static Vector2 getScreenSize()
    {
        var uiRoot = ((UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot)));
        var camera = uiRoot.GetComponentInChildren<Camera>();
        Rect rect = camera.pixelRect;
        // The height always comes out as manualHeight. For example, 640 with a 1920 by 1080 rect
        // gives a ratio of about 0.593 and a width of about 1138.
        var ratio = uiRoot.manualHeight / rect.height;
        var width = rect.width * ratio;
        var height = rect.height * ratio;
        return new Vector2(width, height);
    }
}
