// The player's input, as the host delivers it: touches go through NGUI's dispatch and Input,
// tilts and keys through Input, GUI buttons through GUILayout. Each runs the frames it takes.
using System;
using UnityEngine;

/// <summary>
/// Player's screen coordinates come from Camera.main, so a click or drag aims wherever that camera
/// shows the object, and nothing is pressed when no camera is tagged MainCamera.
/// </summary>
public static class Player
{
    /// <summary>
    /// Aims at the middle of the object's box collider rather than its pivot: the collider's center
    /// is scaled by lossyScale and added to the position. For example, center (0, 10) at scale 0.5
    /// aims 5 units above the pivot; without a collider the pivot is used.
    /// </summary>
    public static Vector3 ScreenPoint(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        Vector3 world = go.transform.position + (box == null ? Vector3.zero : Vector3.Scale(box.center, go.transform.lossyScale));
        return Camera.main.WorldToScreenPoint(world);
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        // Callers treat null as "do nothing", so a missing name prints one line and the command
        // has no effect.
        if (go == null) Console.WriteLine("No active object named " + name);
        return go;
    }

    public static void Click(string name)
    {
        GameObject go = Find(name);
        if (go != null) Click(go);
    }

    public static void Click(GameObject go)
    {
        Vector3 p = ScreenPoint(go);
        Tap(p.x, p.y);
    }

    /// <summary>
    /// Press and release land in separate frames, so scripts see the touch held for one frame;
    /// since the touch never moves, NGUIHost sends OnClick on release.
    /// </summary>
    public static void Tap(float x, float y)
    {
        NGUIHost.TouchDown(new Vector2(x, y));
        EngineHost.Frame();
        NGUIHost.TouchUp();
        EngineHost.Frame();
    }

    public static void Drag(string name, float dx, float dy)
    {
        GameObject go = Find(name);
        if (go != null) Drag(go, dx, dy);
    }

    /// <summary>
    /// dx and dy are screen pixels from the collider's screen point. A move of more than 10 pixels
    /// on either axis counts as a drag, so the release sends no OnClick.
    /// </summary>
    public static void Drag(GameObject go, float dx, float dy)
    {
        Vector3 p = ScreenPoint(go);
        NGUIHost.TouchDown(new Vector2(p.x, p.y));
        EngineHost.Frame();
        NGUIHost.TouchMove(new Vector2(p.x + dx, p.y + dy));
        EngineHost.Frame();
        NGUIHost.TouchUp();
        EngineHost.Frame();
    }

    public static void Tilt(float x, float y)
    {
        // Only x and y are set; z stays 0, and the tilt holds until the next Tilt.
        EngineHost.Tilt(new Vector3(x, y, 0));
        EngineHost.Frame();
    }

    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        EngineHost.Frame();
    }

    public static void Gui(string text)
    {
        EngineHost.PressGuiButton(text);
        EngineHost.Frame();
    }
}
