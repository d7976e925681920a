/*
 * Checks door scripts 2 to 19 one at a time: each test builds a prefab with the script and its
 * wired parts, loads it, acts through clicks, drags, tilts and simulated time, and asserts the
 * state the script must leave. Most tests end with the door leaf opening, or with it checked to be
 * shut before that.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Doors2To19Tests : GameTest
{
    // A piece the player drags, lying in front of the door, with its picture and a 100 x 100 collider.
    static UIDragObject Piece(string name, GameObject parent, float x, float y)
    {
        GameObject go = Scene.Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, -1);
        go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0);
        go.AddComponent<UISprite>().spriteName = name;
        return Draggable(go);
    }

    [Fact]
    public void GUI_door_2_LevelStartsWithOpenDoorSetAndTheDoorOpensOnAClick()
    {
        GameObject prefab = Prefab();
        prefab.AddComponent<GUI_door_2>();
        Scene.Door(prefab);
        // OpenDoor is cleared before loading, so the assertion after Load shows the script setting
        // it.
        LevelManager.Instance.OpenDoor = false;
        GameObject door = Load(prefab);

        Assert.True(LevelManager.Instance.OpenDoor);
        Player.Click("Door");
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_3_DoorOpensOnlyOnceBothBoardsDetectorsFiredAndTheDragsStop()
    {
        GameObject prefab = Prefab();
        GUI_Door_3 script = prefab.AddComponent<GUI_Door_3>();
        script.Door = Scene.Door(prefab);
        script.boardUP_Dr = Piece("BoardUp", prefab, 0, 100);
        script.boardDOWN_Dr = Piece("BoardDown", prefab, 0, -100);
        script._boardUP = script.boardUP_Dr.gameObject;
        script._boardDOWN = script.boardDOWN_Dr.gameObject;
        script._boardUP.AddComponent<DetactionOb>();
        script._boardDOWN.AddComponent<DetactionOb>();
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");
        BoxCollider hit = leaf.GetComponent<BoxCollider>();

        // OnTriggerEnter is sent by hand with the leaf's collider, so each board's detector fires
        // without physics; one board is not enough, and after the second its collider is disabled,
        // the door opens and both drags are turned off.
        Player.Drag("BoardUp", 0, 150);
        Child(door, "BoardUp").SendMessage("OnTriggerEnter", hit);
        Player.Click("Door");
        Assert.False(Opening(leaf));
        Player.Drag("BoardDown", 0, -150);
        Child(door, "BoardDown").SendMessage("OnTriggerEnter", hit);
        Assert.False(Child<BoxCollider>(door, "BoardDown").enabled);
        Player.Click("Door");
        Assert.True(Opening(leaf));
        Assert.False(Child<UIDragObject>(door, "BoardUp").enabled);
        Assert.False(Child<UIDragObject>(door, "BoardDown").enabled);
    }

    [Fact]
    public void GUI_door_4_OpenDoorIsSetOnWakeAndTheImagePlaysOnce()
    {
        GameObject prefab = Prefab();
        GUI_door_4 script = prefab.AddComponent<GUI_door_4>();
        script.Image = Scene.Button("Image", prefab, 0, 200);
        script.Image.gameObject.AddComponent<Animation>();
        LevelManager.Instance.OpenDoor = false;
        GameObject door = Load(prefab);
        Animation image = Child<Animation>(door, "Image");

        Assert.True(LevelManager.Instance.OpenDoor);
        // The first click starts the animation; once it has ended after 1.2 s, a second click must
        // not play it again.
        Player.Click("Image");
        Assert.True(image.isPlaying);
        EngineHost.Run(1.2f);
        Player.Click("Image");
        Assert.False(image.isPlaying);
    }

    [Fact]
    public void GUI_Door_5_StoneTapsNudgeItAndTheOpenButtonOpensTheDoorOnce()
    {
        GameObject prefab = Prefab();
        GUI_Door_5 script = prefab.AddComponent<GUI_Door_5>();
        script.Door = Scene.Door(prefab);
        script.Stone = Scene.Button("Stone", prefab, -150, -250);
        script.OpenButton = Scene.Button("OpenButton", prefab, 200, -250);
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        // The door stays shut before OpenButton; two stone taps move the stone from -150 to -130,
        // 20 in total, and OpenButton then opens the door and sets its own ButtonOpen to false.
        Player.Click("Door");
        Assert.False(Opening(leaf));
        Player.Click("Stone");
        Player.Click("Stone");
        Assert.Equal(-130, Child(door, "Stone").transform.localPosition.x);
        Player.Click("OpenButton");
        Assert.True(Opening(leaf));
        Assert.False(Child<BaseButton>(door, "OpenButton").ButtonOpen);
    }

    [Fact]
    public void GUI_Door_7_FiveTapsStepTheDoorSpriteAndTheSixthMakesItTheNextLevelButton()
    {
        GameObject prefab = Prefab();
        GUI_Door_7 script = prefab.AddComponent<GUI_Door_7>();
        // The door button is built as Default type with a sprite child, Door_sprite, that carries
        // a six-frame animation.
        script._door = Scene.Button("Door", prefab, 0, 0, BaseButton.ButtonType.Default, 300);
        script.Door = script._door.transform.GetChild(0).gameObject.AddComponent<SpriteAnimation>();
        script.Door.Frames = new List<string> { "d0", "d1", "d2", "d3", "d4", "d5" };
        GameObject door = Load(prefab);
        BaseButton button = Child<BaseButton>(door, "Door");

        // Five taps step the sprite from d0 to d5 without changing the type; the sixth hides the
        // sprite and turns the button into nextLevel.
        for (int i = 0; i < 5; i++) Player.Click("Door");
        Assert.Equal("d5", Child<UISprite>(door, "Door_sprite").spriteName);
        Assert.Equal(BaseButton.ButtonType.Default, button._buttonType);
        Player.Click("Door");
        Assert.False(Child(door, "Door_sprite").activeSelf);
        Assert.Equal(BaseButton.ButtonType.nextLevel, button._buttonType);
    }

    [Fact]
    public void GUI_Door_8_TiltingUpRaisesTheCircleTo260WhichOpensTheDoorOnce()
    {
        GameObject prefab = Prefab();
        GUI_Door_8 script = prefab.AddComponent<GUI_Door_8>();
        script.Door = Scene.Door(prefab);
        script.Slot = Scene.Sprite("Slot", prefab, "slot", 200, 120).gameObject;
        script.Circle = Scene.Sprite("Circle", prefab, "circle").gameObject;
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");
        Transform circle = Child(door, "Circle").transform;

        // Tilting down puts the circle at (200, -40), 160 below Slot; tilting up raises it so that
        // after 9 frames it is at 260 and the door opens, and 1.2 s later the circle is still at
        // 260 while Opening reports false.
        Player.Tilt(0, -1);
        Assert.Equal(new Vector3(200, -40, 0), circle.localPosition);
        Player.Tilt(0, 1);
        Frames(8);
        Assert.False(Opening(leaf));
        EngineHost.Frame();
        Assert.Equal(260, circle.localPosition.y);
        Assert.True(Opening(leaf));
        EngineHost.Run(1.2f);
        Assert.Equal(260, circle.localPosition.y);
        Assert.False(Opening(leaf));
    }

    [Fact]
    public void GUI_Door_9_DoorUnlocksOnceMoreThanThreePiecesAreBroken()
    {
        GameObject prefab = Prefab();
        GUI_Door_9 script = prefab.AddComponent<GUI_Door_9>();
        script.Door = Scene.Door(prefab);
        // Four wood pieces, each an ObjectDestroy on a button with an empty Parts list and the
        // button's first child as Main_parts.
        for (int i = 0; i < 4; i++)
        {
            BaseButton wood = Scene.Button("wood" + i, prefab, -225 + 150 * i, -250);
            ObjectDestroy piece = wood.gameObject.AddComponent<ObjectDestroy>();
            piece.Wood = wood;
            piece.Parts = new List<GameObject>();
            piece.Main_parts = wood.transform.GetChild(0).gameObject;
        }
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        // Breaking three pieces and clicking wood0 again is not enough; the fourth break hides
        // wood3's sprite and unlocks the door, so a repeated click on a broken piece is not
        // counted.
        for (int i = 0; i < 3; i++) Player.Click("wood" + i);
        Player.Click(Child(door, "wood0"));
        Player.Click("Door");
        Assert.False(Opening(leaf));
        Player.Click("wood3");
        Assert.False(Child(door, "wood3_sprite").activeSelf);
        Player.Click("Door");
        Assert.True(Opening(leaf));
    }

    [Fact]
    public void GUI_Door_17_CircleDraggedToTheTopPlaysThePartsAndOnlyThenTheButtonOpens()
    {
        GameObject prefab = Prefab();
        GUI_Door_17 script = prefab.AddComponent<GUI_Door_17>();
        script.Door = Scene.Door(prefab);
        script.Stone = Scene.Button("Stone", prefab, 220, 250);
        script.OpenButton = Scene.Button("OpenButton", prefab, 220, -250);
        script.Circle = Piece("Circle", prefab, -220, -155);
        script.parts = new List<GameObject>();
        for (int i = 0; i < 2; i++) script.parts.Add(Scene.Obj("part" + i, prefab));
        foreach (GameObject part in script.parts) part.AddComponent<Animation>();
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");
        GameObject circle = Child(door, "Circle");

        // Loading pulls the circle down from -155 to -162.
        Assert.Equal(-162, circle.transform.localPosition.y);
        // A drag of 200 is not high enough; a further 400 reaches the top, plays Door17_1 and
        // Door17_2 on the parts, and only then does OpenButton open the door.
        Player.Drag(circle, 0, 200);
        Player.Click("OpenButton");
        Assert.False(Opening(leaf));
        Player.Drag(circle, 0, 400);
        Assert.True(Child<Animation>(door, "part0").IsPlaying("Door17_1"));
        Assert.True(Child<Animation>(door, "part1").IsPlaying("Door17_2"));
        Player.Click("OpenButton");
        Assert.True(Opening(leaf));
    }

    [Fact]
    public void GUI_Door_18_QuickHerbTapsRevealThePiecesAndBothOnTheirSlotsOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_18 s = prefab.AddComponent<GUI_Door_18>();
        s.Door = Scene.Door(prefab);
        s.Door.ButtonOpen = false;
        s.herb1 = Scene.Button("herb1", prefab, -150, 250);
        s.herb2 = Scene.Button("herb2", prefab, 0, 250);
        s.herb3 = Scene.Button("herb3", prefab, 150, 250);
        s.Red = Piece("Red", prefab, 80, -228);
        s.Blue = Piece("Blue", prefab, -80, -280);
        foreach (Component c in new Component[] { s.herb1, s.herb2, s.herb3, s.Red, s.Blue }) c.gameObject.AddComponent<Animation>();
        s.Red_btn = s.Red.gameObject.AddComponent<BaseButton>();
        s.Blue_btn = s.Blue.gameObject.AddComponent<BaseButton>();
        GameObject door = Load(prefab);
        UIDragObject red = Child<UIDragObject>(door, "Red");

        // herb1 and herb2 followed by herb3 after 1.3 s leave Red undraggable; herb3, herb1 and
        // herb2 in quick succession enable it, and a drag by -100 then sends Red back to (80,
        // -228).
        Player.Click("herb1");
        Player.Click("herb2");
        EngineHost.Run(1.3f);
        Player.Click("herb3");
        Assert.False(red.enabled);
        Player.Click("herb1");
        Player.Click("herb2");
        Assert.True(red.enabled);
        Player.Drag("Red", -100, 0);
        Assert.Equal(new Vector3(80, -228, 0), red.transform.localPosition);
        // After three more taps, Red dragged by (-270, 280) would land at (-190, 52) but snaps to
        // (-180, 61); Blue dropped at (170, 50) glows, and with both placed the door opens.
        for (int i = 0; i < 3; i++) Player.Click("herb" + (i + 1));
        Player.Drag("Red", -270, 280);
        Player.Drag("Blue", 250, 330);
        Assert.Equal(new Vector3(-180, 61, 0), red.transform.localPosition);
        Assert.Equal("blue_glow", Child<UISprite>(door, "Blue").spriteName);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_19_WoodIsKeptWithinItsRangeWhileDragged()
    {
        GameObject prefab = Prefab();
        prefab.AddComponent<GUI_Door_19>().Wood = Piece("Wood", prefab, 0, -200);
        GameObject door = Load(prefab);
        Transform wood = Child(door, "Wood").transform;

        // Wood starts at -200: a drag of +200 is capped at -65, a drag of -300 from there stops at
        // -270, and +100 moves it freely to -170.
        Player.Drag("Wood", 0, 200);
        Assert.Equal(-65, wood.localPosition.y);
        Player.Drag("Wood", 0, -300);
        Assert.Equal(-270, wood.localPosition.y);
        Player.Drag("Wood", 0, 100);
        Assert.Equal(-170, wood.localPosition.y);
    }
}
