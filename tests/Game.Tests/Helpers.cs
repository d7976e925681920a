using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene built by the example, one frame run, on the menu.
public abstract class GameTest : IDisposable
{
    protected readonly Scene Scene;

    protected GameTest()
    {
        EngineHost.Reset();
        Scene = Scene.Build();
        EngineHost.Frame();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    // An empty door prefab, held inactive as the scene holds prefabs.
    protected GameObject Prefab()
    {
        return Scene.Obj("door_test", Scene.Prefabs);
    }

    // Makes the prefab the only level, loads it into the game and runs a frame; returns DoorsAction.
    protected GameObject Load(GameObject prefab)
    {
        LevelManager.Instance.Doors.Clear();
        LevelManager.Instance.Doors.Add(prefab);
        ScreenManager.Instance.LevelChangeOff();
        LevelManager.Instance.LoadLevel(1);
        EngineHost.Frame();
        return LevelManager.Instance.DoorsAction;
    }

    public static GameObject Child(GameObject root, string name)
    {
        foreach (Transform t in Descendants(root.transform))
            if (t.gameObject.name == name) return t.gameObject;
        return null;
    }

    static System.Collections.Generic.IEnumerable<Transform> Descendants(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (Transform d in Descendants(t.GetChild(i))) yield return d;
    }

    public static T Child<T>(GameObject root, string name)
    {
        return Child(root, name).GetComponent<T>();
    }

    // Where the object stands in the running door's units, through whatever parents it moved under.
    public static Vector3 InDoor(GameObject go)
    {
        Transform door = LevelManager.Instance.DoorsAction.transform;
        return (go.transform.position - door.position) / door.lossyScale.x;
    }

    // True while the door's leaf plays its opening animation.
    public static bool Opening(BaseButton door)
    {
        return door.transform.GetChild(0).GetComponent<Animation>().isPlaying;
    }

    // Sets a script's public field by name, for fields numbered 1, 2, 3...
    public static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame();
    }

    // Moves its own object while enabled.
    public static UIDragObject Draggable(GameObject go, bool on = true)
    {
        UIDragObject drag = go.AddComponent<UIDragObject>();
        drag.target = go.transform;
        drag.enabled = on;
        return drag;
    }

    // Listens to its drag: dropped within padding of end it stays there, else it goes back to where it stands now.
    public static Drag_Object_Listner Listener(UIDragObject drag, Vector2 end, int padding)
    {
        Drag_Object_Listner piece = drag.gameObject.AddComponent<Drag_Object_Listner>();
        piece.drag_script = drag;
        piece.start_position = drag.transform.localPosition;
        piece.end_position = end;
        piece.temp_positions = new System.Collections.Generic.List<Vector2>();
        piece.padingOfend = padding;
        piece.open_drag = true;
        return piece;
    }

    // Steps the object's UISprite, added if missing, through the frames.
    public static SpriteAnimation Anim(GameObject go, params string[] frames)
    {
        if (go.GetComponent<UISprite>() == null) go.AddComponent<UISprite>().spriteName = frames[0];
        SpriteAnimation anim = go.AddComponent<SpriteAnimation>();
        anim.Frames = new System.Collections.Generic.List<string>(frames);
        return anim;
    }

    public static void Hit(GameObject detector, GameObject other)
    {
        detector.SendMessage("OnTriggerEnter", other.GetComponent<BoxCollider>());
    }

    // What the game printed while the action ran.
    public static string Output(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(before); }
        return writer.ToString();
    }
}
