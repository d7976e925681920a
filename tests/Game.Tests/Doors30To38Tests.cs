/*
 * Exercises door puzzles 30 to 38. Each test adds the door script to a fresh prefab, points its
 * fields at scene objects, and only then calls Load, so every field is set before the loaded copy
 * exists. It then plays clicks, drags, tilts and frame steps through Player and Frames. Asserts
 * find objects by name in the loaded copy returned by Load, not in the prefab. Handle and Piece
 * build the draggable parts, and Opened checks the leaf named Door.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Doors30To38Tests : GameTest
{
    // In front of the scenery; a hanging link's handle (its collider) is reach below it.
    static UIDragObject Handle(string name, GameObject parent, float x, float y, float reach = 0)
    {
        GameObject go = Scene.Obj(name, parent, x, y);
        // Scene.Obj already gets x and y; this line sets them again with a z of -1. The 80 by 80
        // collider has no depth.
        go.transform.localPosition = new Vector3(x, y, -1);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(80, 80, 0);
        // Shifting the center down by reach moves the grab area without moving the object. A link
        // at y 500 with reach 150 is grabbed around local y 350.
        box.center = new Vector3(0, -reach, 0);
        return Draggable(go);
    }

    // Snaps to a spot when dropped, else goes back to its place.
    static Drag_Object_Listner Piece(string name, GameObject parent, float x, float y)
    {
        UIDragObject drag = Handle(name, parent, x, y);
        // The sprite is added before Listener wraps the drag.
        drag.gameObject.AddComponent<UISprite>();
        return Listener(drag, new Vector2(0, 0), 20);
    }

    static bool Opened(GameObject door)
    {
        // Expects the loaded door to hold a child named Door with a BaseButton on it.
        return Opening(Child<BaseButton>(door, "Door"));
    }

    [Fact]
    public void GUI_Door_30_Key29BreaksTheGemsAndRubiesInTheirSlotsOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_30 script = prefab.AddComponent<GUI_Door_30>();
        script.Door = Scene.Door(prefab, 0, 100);
        script.tempGO = new List<GameObject>();
        script.tempGO_bool = new List<bool>();
        script.rubs = new List<Drag_Object_Listner>();
        script.temp_rubs = new List<BaseButton>();
        for (int i = 0; i < 4; i++)
        {
            // Places and gems sit at x -225, -75, 75 and 225 on row -150. Each ruby starts 150
            // lower, under its own place.
            float x = -225 + 150 * i;
            script.tempGO.Add(Scene.Obj("place" + i, prefab, x, -150));
            script.tempGO_bool.Add(false);
            script.temp_rubs.Add(Scene.Button("gem" + i, prefab, x, -150));
            script.rubs.Add(Piece("ruby" + i, prefab, x, -300));
        }
        Scene.Button("key29", prefab, 250, 250, BaseButton.ButtonType.Key);
        GameObject door = Load(prefab);

        // Before key29 is used, clicking a gem leaves it active.
        Player.Click("gem0");
        Assert.True(Child(door, "gem0").activeSelf);
        Player.Click("key29");
        // Picks key29 into the inventory, then uses it from slot0.
        Player.Click("slot0");
        for (int i = 0; i < 4; i++)
        {
            Player.Click("gem" + i);
            // Each ruby moves from y -300 up by 150, so it ends on its place at y -150.
            Player.Drag("ruby" + i, 0, 150);
        }
        // A single frame lets the door script see all four rubies before the check.
        Frames(1);
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_31_TheLeverLiftsThreeSnappedLinksAndOpensNext()
    {
        GameObject prefab = Prefab();
        GUI_Door_31 script = prefab.AddComponent<GUI_Door_31>();
        script.Next = Scene.Button("Next", prefab, 0, -150, BaseButton.ButtonType.nextLevel, 200);
        script.Lever = Scene.Button("Lever", prefab, 230, -150);
        script.Lever.gameObject.AddComponent<SpriteAnimation>();
        script.Stone = Scene.Button("Stone", prefab, -230, -150);
        script.parent = Scene.Obj("parent", prefab, 0, 150);
        // Each link handle is grabbed 150 below the link, at local y 350.
        script.link1 = Handle("link1", prefab, -60, 500, 150).gameObject;
        script.link2 = Handle("link2", prefab, 0, 500, 150).gameObject;
        script.link3 = Handle("link3", prefab, 60, 500, 150).gameObject;
        GameObject door = Load(prefab);
        Transform parent = Child(door, "parent").transform;

        // Pulling the lever before the links are snapped leaves the parent at y 150.
        Player.Click("Lever");
        Frames(3);
        Assert.Equal(150, parent.localPosition.y);
        // Each link is pulled down by 300, from 500 to 200.
        foreach (string link in new[] { "link1", "link2", "link3" }) Player.Drag(link, 0, -300);
        Player.Click("Lever");
        Frames(15);
        // Fifteen frames after the second pull, the parent has risen 150, from 150 to 300.
        Assert.Equal(300, parent.localPosition.y);
        Assert.Equal(402, InDoor(Child(door, "link1")).y, 3);
        Player.Click(Child(door, "Next"));
        // Next has the nextLevel type, so clicking it must bring up the menu screen.
        Assert.True(ScreenLoader.instance.GetScreen("menu").activeSelf);
    }

    [Fact]
    public void GUI_Door_32_LockedSideBoardsFreeTheBoardsThatBlockTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_32 script = prefab.AddComponent<GUI_Door_32>();
        script.Door = Scene.Door(prefab);
        // Each assignment stores the same handle twice: once as the drag field and once as its
        // GameObject.
        script._boardleft = (script.boardleft = Handle("boardleft", prefab, 58, 60)).gameObject;
        script._boardright = (script.boardright = Handle("boardright", prefab, 58, -60)).gameObject;
        script._boardUP = (script.boardUP_Dr = Handle("boardUP", prefab, 0, 200)).gameObject;
        script._boardDOWN = (script.boardDOWN_Dr = Handle("boardDOWN", prefab, 0, -200)).gameObject;
        GameObject door = Load(prefab);

        // While the side boards are still in place, dragging the top board right leaves its x at
        // 0.
        Player.Drag("boardUP", 500, 0);
        Assert.Equal(0, Child(door, "boardUP").transform.localPosition.x);
        // The side boards are moved first. Only then can the top board go right and the bottom
        // board go left.
        Player.Drag("boardleft", 450, 0);
        Player.Drag("boardright", 450, 0);
        Player.Drag("boardUP", 500, 0);
        Player.Drag("boardDOWN", -500, 0);
        Player.Click("Door");
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_33_PiecesLandOnlyWithTheLeanBarRightAndGlowingOnSlotsOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_33 script = prefab.AddComponent<GUI_Door_33>();
        script.Door = Scene.Door(prefab, 0, 200);
        // With ButtonOpen off, the door must open from the script once the pieces are placed, not
        // from a click.
        script.Door.ButtonOpen = false;
        script.lean = Handle("lean", prefab, -300, -330);
        script.herb1 = Scene.Button("herb1", prefab, 230, 0);
        script.herb2 = Scene.Button("herb2", prefab, 230, -120);
        script.herb3 = Scene.Button("herb3", prefab, -230, 0);
        // Reds glow on the row's two right spots, yellows on its two left ones.
        List<Vector2> reds = new List<Vector2>();
        // The row has five spots at x -200, -100, 0, 100 and 200, all at y -250.
        for (int x = -200; x <= 200; x += 100) reds.Add(new Vector2(x, -250));
        // The yellow list holds x 100, 200, -200 and -100 from the same row.
        List<Vector2> yellows = new List<Vector2> { reds[3], reds[4], reds[0], reds[1] };
        Drag_Object_Listner[] pieces = new Drag_Object_Listner[4];
        for (int i = 0; i < 4; i++)
        {
            // Even indices are reds at x -77 and odd ones are blues at x 50. i / 2 + 1 numbers
            // them red1, blue1, red2, blue2.
            float x = i % 2 == 0 ? -77 : 50;
            pieces[i] = Piece((i % 2 == 0 ? "red" : "blue") + (i / 2 + 1), prefab, x, 430);
            // The pieces are built at y 430 but are given a start position at y -100.
            pieces[i].start_position = new Vector2(x, -100);
            pieces[i].temp_positions = i % 2 == 0 ? reds : yellows;
            pieces[i].open_drag = false;
        }
        script.red1 = pieces[0];
        script.blue1 = pieces[1];
        script.red2 = pieces[2];
        script.blue2 = pieces[3];
        GameObject door = Load(prefab);

        // The lean bar has not been moved yet, so after 80 frames red1 is still up at y 430.
        Player.Click("herb1");
        Frames(80);
        Assert.Equal(430, Child(door, "red1").transform.localPosition.y);
        // Moves the lean bar 200 to the right, from x -300 to -100.
        Player.Drag("lean", 200, 0);
        Player.Click("herb1");
        Frames(60);
        // From the start at -77, -100, red1 ends at 200, -250, which is reds[4]. From 50, -100,
        // blue1 ends at -200, -250, a yellow spot.
        Player.Drag("red1", 277, -150);
        Player.Drag("blue1", -250, -150);
        Player.Click("herb1");
        Frames(60);
        // red2 ends at 100, -250 and blue2 at -100, -250. Both are spots in their own lists.
        Player.Drag("red2", 177, -150);
        Player.Drag("blue2", -150, -150);
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_34_TheLitFlameMeltsTheIceForKey34ButNotAfterATilt()
    {
        GameObject prefab = Prefab();
        GUI_Door_34 script = prefab.AddComponent<GUI_Door_34>();
        script.Door = Scene.Door(prefab);
        script.det = Scene.Obj("det", prefab, -200, 200);
        script.fire_animation = Scene.Sprite("burning", prefab, "fire", -200, 250).gameObject.AddComponent<SpriteAnimation>();
        // The burning flame plays on its own from load.
        script.fire_animation.Auto_Play = true;
        script.Fire = Scene.Sprite("Fire", prefab, "fire_out", -200, 250);
        script.Fire.gameObject.SetActive(false);
        script.ice = Scene.Sprite("ice", prefab, "ice", 100, 0);
        script.ice2 = Scene.Sprite("ice2", prefab, "ice", -200, -100);
        script.key_object = Scene.Button("key34", prefab, -200, -100, BaseButton.ButtonType.Key);
        script.key_object.ButtonOpen = false;
        script.fire = Piece("flame", prefab, 200, -250);
        // The flame's spots are the ice2 block over key34 and the ice at 100, 0.
        script.fire.temp_positions = new List<Vector2> { new Vector2(-200, -100), new Vector2(100, 0) };
        script._fireOff1 = Scene.Sprite("unlit", script.fire.gameObject, "flame_off");
        script._animation1 = Scene.Sprite("lit", script.fire.gameObject, "flame").gameObject.AddComponent<SpriteAnimation>();
        script._animation1.gameObject.SetActive(false);
        GameObject door = Load(prefab);

        Player.Tilt(1, 0);
        // Under full tilt, the flame is dragged from 200, -250 to -200, 200, which is the det
        // marker, and it stays unlit.
        Player.Drag("flame", -400, 450);
        Assert.False(Child(door, "lit").activeSelf);
        Player.Tilt(0, 0);
        // Reset reloads the door, so the door reference is read again from LevelManager.
        Player.Click("Reset");
        door = LevelManager.Instance.DoorsAction;
        // The unlit flame on the ice at 100, 0 leaves the ice at full alpha.
        Player.Drag("flame", -100, 250);
        Assert.Equal(1f, Child<UISprite>(door, "ice").alpha);
        // From 100, 0 this drag reaches -200, 200 at det, which lights the flame.
        Player.Drag("flame", -300, 200);
        // Measured from the flame's start at 200, -250, this drag ends at -200, -100, the ice2
        // spot over key34. After five seconds the key has fallen to y -250.
        Player.Drag("flame", -400, 150);
        EngineHost.Run(5);
        Assert.Equal(-250, Child(door, "key34").transform.localPosition.y);
        // From ice2 the flame moves to the other ice at 100, 0 to melt it before key34 is used.
        Player.Drag("flame", 300, 100);
        EngineHost.Run(10);
        Player.Click("key34");
        Player.Click("slot0");
        Player.Click("Door");
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_35_OneRubyOnEachCapOpensTheDoorAndPlaysTheObject()
    {
        GameObject prefab = Prefab();
        GUI_Door_35 script = prefab.AddComponent<GUI_Door_35>();
        script.Door = Scene.Door(prefab);
        script._object = Scene.Obj("shine", prefab, 0, 200);
        script._object.AddComponent<Animation>();
        script.Red_cap = Scene.Obj("Red_cap", prefab, -150, -250);
        script.Blue_cap = Scene.Obj("Blue_cap", prefab, 0, -250);
        script.Yellow_cap = Scene.Obj("Yellow_cap", prefab, 150, -250);
        script.rubin1 = Piece("rubin1", prefab, -225, 250);
        script.rubin2 = Piece("rubin2", prefab, -75, 250);
        script.rubin3 = Piece("rubin3", prefab, 75, 250);
        // Only rubin1 gets the list of caps, each starting as false.
        script.rubin1.tempGOs = new List<GameObject> { script.Red_cap, script.Blue_cap, script.Yellow_cap };
        script.rubin1.tempGOs_bool = new List<bool> { false, false, false };
        GameObject door = Load(prefab);

        // rubin1 ends at -150, 50, which is not on a cap, so it returns to y 250.
        Player.Drag("rubin1", 75, -200);
        Assert.Equal(250, Child(door, "rubin1").transform.localPosition.y);
        // rubin1 moves onto Red_cap at -150, -250, and rubin2 onto Blue_cap at 0, -250.
        Player.Drag("rubin1", 75, -500);
        Player.Drag("rubin2", 75, -500);
        // Lifting rubin1 off its cap leaves the red cap empty.
        Player.Drag("rubin1", 0, 300);
        Player.Drag("rubin3", 75, -500);
        Frames(1);
        // With Yellow_cap filled but the red cap empty, the door stays shut.
        Assert.False(Opened(door));
        // Measured from rubin1's start, this lands it on Red_cap again, so all three caps are now
        // filled.
        Player.Drag("rubin1", 75, -500);
        Frames(1);
        Assert.True(Opened(door));
        Assert.True(Child<Animation>(door, "shine").isPlaying);
    }

    [Fact]
    public void GUI_Door_36_RubiesOnTheirEndSpotsOpenTheDoorAndWoodsKeepToTracks()
    {
        GameObject prefab = Prefab();
        GUI_Door_36 script = prefab.AddComponent<GUI_Door_36>();
        script.Door = Scene.Door(prefab);
        script.Door.ButtonOpen = false;
        script.Wood1 = Handle("Wood1", prefab, -300, 0);
        script.Wood2 = Handle("Wood2", prefab, 300, 0);
        script.rub1 = Piece("rub1", prefab, -250, 250);
        script.rub2 = Piece("rub2", prefab, 250, 250);
        script.rub1.end_position = new Vector2(-200, -250);
        script.rub2.end_position = new Vector2(200, -250);
        GameObject door = Load(prefab);

        Player.Drag("Wood1", 200, 0);
        // Wood1 starts at x -300 and is dragged 200 right, yet it stops at -240.
        Assert.Equal(-240, Child(door, "Wood1").transform.localPosition.x);
        // rub1 ends on its end position at -200, -250 and changes to the red_glow sprite. The door
        // opens only once rub2 reaches 200, -250 as well.
        Player.Drag("rub1", 50, -500);
        Assert.Equal("red_glow", Child<UISprite>(door, "rub1").spriteName);
        Assert.False(Opened(door));
        Player.Drag("rub2", -50, -500);
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_37_PaintedSlotsRevealKey37ThatOpensTheTemporaryDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_37 script = prefab.AddComponent<GUI_Door_37>();
        script.Door = Scene.Door(prefab);
        script.Door.ButtonOpen = false;
        script.TempDoor = Scene.Button("TempDoor", prefab, 0, 0, BaseButton.ButtonType.Default, 300);
        // A z of -1 puts the temporary door in front, where it takes the clicks.
        script.TempDoor.transform.localPosition = new Vector3(0, 0, -1);
        script.Slot1 = Scene.Button("Slot1", prefab, -150, -290);
        script.Slot2 = Scene.Button("Slot2", prefab, 0, -290);
        script.Slot3 = Scene.Button("Slot3", prefab, 150, -290);
        // The slots are given sprites.
        foreach (BaseButton spot in new[] { script.Slot1, script.Slot2, script.Slot3 }) spot.gameObject.AddComponent<UISprite>();
        script.Key = Scene.Button("key37", prefab, 230, 250, BaseButton.ButtonType.Key).gameObject;
        script.Key.AddComponent<Animation>();
        script.Key.SetActive(false);
        string[] items = { "key37_r", "key37_v", "key37_y" };
        // The three items go at x -230 on rows 250, 50 and -150.
        for (int i = 0; i < 3; i++) Scene.Button(items[i], prefab, -230, 250 - 200 * i, BaseButton.ButtonType.Key);
        GameObject door = Load(prefab);

        Player.Click("TempDoor");
        // Clicking the temporary door before the slots are painted leaves it in place.
        Assert.True(Child(door, "TempDoor").activeSelf);
        for (int i = 0; i < 3; i++)
        {
            // Item i is picked into slot i, then applied to Slot i+1.
            Player.Click(items[i]);
            Player.Click("slot" + i);
            Player.Click("Slot" + (i + 1));
        }
        Assert.True(Child<Animation>(door, "key37").isPlaying);
        // key37 is picked up into slot0 and then used on TempDoor.
        Player.Click("key37");
        Player.Click("slot0");
        Player.Click("TempDoor");
        Player.Click("Door");
        Assert.True(Opened(door));
    }

    [Fact]
    public void GUI_Door_38_LockedLinksAndTheBoardDetectorSlideTheHoldersApart()
    {
        GameObject prefab = Prefab();
        GUI_Door_38 script = prefab.AddComponent<GUI_Door_38>();
        script.Door = Scene.Door(prefab);
        script.Door_sprite = Scene.Sprite("DoorPicture", prefab, "door").gameObject;
        script.parent1 = Scene.Obj("parent1", prefab);
        script.parent2 = Scene.Obj("parent2", prefab);
        // Both links hang at y 650 and are grabbed 250 below that.
        script.link1 = Handle("link1", prefab, -40, 650, 250).gameObject;
        script.link2 = Handle("link2", prefab, 40, 650, 250).gameObject;
        script.Board = Scene.Obj("Board", prefab, 0, -250);
        script.Board.AddComponent<DetactionOb>();
        script.Lever = Scene.Obj("Lever", prefab, 230, -250).AddComponent<SpriteAnimation>();
        script.speed = 10;
        GameObject door = Load(prefab);

        // A pull of only 100 then a hit on the board detector leaves link1 back at y 650 after ten
        // frames.
        Player.Drag("link1", 0, -100);
        Hit(Child(door, "Board"), Child(door, "link1"));
        Frames(10);
        Assert.Equal(650, Child(door, "link1").transform.localPosition.y);
        // Both links are pulled by 200. Then the board gets the trigger message with link2's
        // collider directly.
        Player.Drag("link1", 0, -200);
        Player.Drag("link2", 0, -200);
        Child(door, "Board").SendMessage("OnTriggerEnter", Child<BoxCollider>(door, "link2"));
        // After 40 frames, parent1 has moved down to -350, the door picture is up at 350 measured
        // in the door, and the lever plays in reverse.
        Frames(40);
        Assert.Equal(-350, Child(door, "parent1").transform.localPosition.y);
        Assert.Equal(350, InDoor(Child(door, "DoorPicture")).y, 3);
        Assert.True(Child<SpriteAnimation>(door, "Lever").Revers);
    }
}
