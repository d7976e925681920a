/*
 * Checks the puzzle doors 20 to 29: each test builds a prefab by hand, attaches the door script
 * and wires its fields to sprites, buttons and draggable pieces made with the Scene helpers, then
 * loads it and plays it through Player clicks, drags and tilts while the host steps frames. The
 * assertions pin down the rules, positions and sprite names each script must produce, and end with
 * the door leaf opening. The local helpers build draggable pieces, add anchors at a part's start
 * position, and turn absolute target spots into drag offsets.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Doors20To29Tests : GameTest
{
    /// <summary>
    /// Makes a named sprite at (x, y) and gives it an 80 x 80 collider so drags can hit it, then
    /// makes it draggable.
    /// </summary>
    static UIDragObject Draggable(string name, GameObject parent, float x, float y)
    {
        GameObject go = Scene.Sprite(name, parent, name, x, y).gameObject;
        go.AddComponent<BoxCollider>().size = new Vector3(80, 80, 0);
        return Draggable(go);
    }

    /// <summary>
    /// A draggable piece whose target spot (endX, endY) is handed to the Listener helper along with
    /// the value 40.
    /// </summary>
    static Drag_Object_Listner Piece(string name, GameObject parent, float x, float y, float endX, float endY)
    {
        return Listener(Draggable(name, parent, x, y), new Vector2(endX, endY), 40);
    }

    /// <summary>
    /// The UIAnchor's pixelOffset is set to the part's current local position, so an anchored part
    /// stays where it was placed; two tests later check that their scripts disable this anchor.
    /// </summary>
    static T Anchor<T>(T part) where T : Component
    {
        part.gameObject.AddComponent<UIAnchor>().pixelOffset = part.transform.localPosition;
        return part;
    }

    /// <summary>
    /// Player.Drag takes an offset, so the child's current local position is subtracted from the
    /// target; a piece at (-200, -250) moved to (0, -100) is dragged by (200, 150).
    /// </summary>
    static void Move(GameObject door, string name, float x, float y)
    {
        Vector3 p = Child(door, name).transform.localPosition;
        Player.Drag(Child(door, name), x - p.x, y - p.y);
    }

    [Fact]
    public void GUI_Door_20_PiecesOnTheirSpotsHideAndUnlockTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_20 script = prefab.AddComponent<GUI_Door_20>();
        script.Door = Scene.Door(prefab);
        script.tempDoor = Scene.Sprite("tempDoor", prefab, "door_temp").gameObject;
        script.puzzls.Add(Piece("piece1", prefab, -200, -250, -50, 0));
        script.puzzls.Add(Piece("piece2", prefab, 200, -250, 50, 0));
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        // Dropped away from its spot, piece1 returns to its start at (-200, -250); placed on its
        // spot, it leaves the door locked until piece2 is placed too, after which tempDoor and the
        // placed piece hide.
        Move(door, "piece1", 0, -100);
        Assert.Equal(new Vector3(-200, -250, 0), Child(door, "piece1").transform.localPosition);
        Move(door, "piece1", -50, 0);
        Assert.False(leaf.ButtonOpen);
        Move(door, "piece2", 50, 0);
        Assert.False(Child(door, "tempDoor").activeSelf);
        Assert.False(Child(door, "piece2").activeSelf);
        Player.Click("Door");
        Assert.True(Opening(leaf));
    }

    [Fact]
    public void GUI_Door_21_EachSelectedHalfShowsAndBothMakeTheDoorOpen()
    {
        GameObject prefab = Prefab();
        GUI_Door_21 script = prefab.AddComponent<GUI_Door_21>();
        script.Door = Scene.Door(prefab);
        script.Door_temp = Scene.Sprite("Door_temp", prefab, "door_temp").gameObject;
        script.left_ = Scene.Button("left_", prefab, -220, -250);
        script.right_ = Scene.Button("right_", prefab, 220, -250);
        GameObject keys = Scene.Obj("keys", prefab);
        keys.SetActive(false);
        script.left_key = Scene.Button("left_key", keys, 0, 0);
        script.left_key._KeyCode = "left";
        script.right_key = Scene.Button("right_key", keys, 0, 0);
        script.right_key._KeyCode = "right";
        script.lefr_door = Scene.Sprite("lefr_door", prefab, "door_left", -75, 0).gameObject;
        script.lefr_door.SetActive(false);
        script.right_door = Scene.Sprite("right_door", prefab, "door_right", 75, 0).gameObject;
        script.right_door.SetActive(false);
        GameObject door = Load(prefab);

        // Clicking the door after picking up both halves shows neither of them; after slot0 is
        // selected, a door click shows only the left half, and after slot1 Door_temp hides and a
        // further click opens the door.
        Player.Click("left_");
        Player.Click("right_");
        Player.Click("Door");
        Assert.False(Child(door, "lefr_door").activeSelf || Child(door, "right_door").activeSelf);
        Player.Click("slot0");
        Player.Click("Door");
        Assert.True(Child(door, "lefr_door").activeSelf);
        Assert.False(Child(door, "right_door").activeSelf);
        Player.Click("slot1");
        Player.Click("Door");
        Assert.False(Child(door, "Door_temp").activeSelf);
        Player.Click("Door");
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_22_TapsDuringTheDemoAreIgnoredAndFiveRightTapsOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_22 script = prefab.AddComponent<GUI_Door_22>();
        script.Door = Scene.Door(prefab);
        // The sequence to repeat is lights 2, 0, 4, 1, 3, and every light starts on sprite
        // light01.
        script.Result = new List<int> { 2, 0, 4, 1, 3 };
        for (int i = 0; i < 5; i++)
        {
            BaseButton light = Scene.Button("light" + i, prefab, -240 + 120 * i, -250);
            light.gameObject.AddComponent<UISprite>().spriteName = "light01";
            script.Lights.Add(light);
        }
        GameObject door = Load(prefab);

        // At 1.5 s the demo is running and light0 shows light02, and a tap on light2 leaves it at
        // light01, so input is ignored; after 5 more seconds, tapping the lights in Result order
        // opens the door.
        EngineHost.Run(1.5f);
        Assert.Equal("light02", Child<UISprite>(door, "light0").spriteName);
        Player.Click("light2");
        Assert.Equal("light01", Child<UISprite>(door, "light2").spriteName);
        EngineHost.Run(5f);
        foreach (int i in script.Result) Player.Click("light" + i);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_24_FastTapsLiftTheCircle320AndOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_24 script = prefab.AddComponent<GUI_Door_24>();
        script.Door = Scene.Door(prefab);
        script.Circle_btn = Anchor(Scene.Button("Circle_btn", prefab, -220, -250));
        script.Stone = Anchor(Scene.Sprite("Stone", prefab, "stone", 220, -100)).gameObject;
        script.Circle = Scene.Sprite("Circle", prefab, "circle").gameObject;
        GameObject door = Load(prefab);
        Transform circle = Child(door, "Circle").transform;

        // A single tap lifts the circle only briefly, and after 30 frames it has sunk to -260;
        // five quick taps raise it to 60, a lift of 320, which opens the door and disables Stone's
        // anchor.
        Player.Click("Circle_btn");
        Frames(30);
        Assert.Equal(-260, circle.localPosition.y);
        for (int i = 0; i < 5; i++) Player.Click("Circle_btn");
        Assert.Equal(60, circle.localPosition.y);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
        Assert.False(Child<UIAnchor>(door, "Stone").enabled);
    }

    [Fact]
    public void GUI_Door_25_CircleInItsBandRollsRightAndDroppedOnTheStoneOpensTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_25 script = prefab.AddComponent<GUI_Door_25>();
        script.Door = Scene.Door(prefab);
        script.Circle_btn = Anchor(Scene.Button("Circle_btn", prefab, -250, -50));
        script.Stone = Anchor(Scene.Sprite("Stone", prefab, "stone", -250, 300)).gameObject;
        script.Stone_circle = Anchor(Scene.Sprite("Stone_circle", prefab, "stone_circle", 200, -250)).gameObject;
        UIDragObject drag = Draggable("Circle", prefab, 0, 0);
        drag.enabled = false;
        script.Circle = drag.gameObject;
        GameObject door = Load(prefab);
        Transform circle = Child(door, "Circle").transform;

        // A 0.75 sideways tilt before Circle_btn is clicked leaves the circle at (-250, 140);
        // after the click the same tilt for 10 frames enables its drag, and after 70 untilted
        // frames it can be dragged onto Stone_circle at (200, -250) to open the door.
        Frames(1);
        Player.Tilt(0.75f, 0);
        Assert.Equal(new Vector3(-250, 140, 0), circle.localPosition);
        Player.Tilt(0, 0);
        Player.Click("Circle_btn");
        Player.Tilt(0.75f, 0);
        Frames(10);
        Assert.True(Child<UIDragObject>(door, "Circle").enabled);
        Player.Tilt(0, 0);
        Frames(70);
        Move(door, "Circle", 200, -250);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_26_ColourPairsOnSlotPairsGlowAndAllThreeOpenTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_26 script = prefab.AddComponent<GUI_Door_26>();
        script.Door = Scene.Door(prefab);
        // Each gem's start is also its target, and the six slots form three columns of two; the
        // assertions below treat two gems of one colour in the same column as a pair.
        List<Vector2> slots = new List<Vector2> { new Vector2(-200, -200), new Vector2(0, -200), new Vector2(200, -200),
            new Vector2(-200, -300), new Vector2(200, -300), new Vector2(0, -300) };
        string[] gems = { "Red1", "Red2", "Blue1", "Blue2", "Yellow1", "Yellow2" };
        for (int i = 0; i < 6; i++)
        {
            Drag_Object_Listner gem = Piece(gems[i], prefab, -250 + 100 * i, 250, -250 + 100 * i, 250);
            gem.temp_positions = slots;
            Set(script, gems[i], gem);
        }
        GameObject door = Load(prefab);
        UISprite red1 = Child<UISprite>(door, "Red1");

        // Red1 and Red2 in the 200 column turn Red1 to red_glow, and moving Red2 to the -200
        // column returns it to red; once all three colours are paired, Yellow1 glows and the door
        // opens.
        Move(door, "Red1", 200, -200);
        Move(door, "Red2", 200, -300);
        Assert.Equal("red_glow", red1.spriteName);
        Move(door, "Red2", -200, -300);
        Assert.Equal("red", red1.spriteName);
        Move(door, "Red2", 200, -300);
        Move(door, "Blue1", -200, -200);
        Move(door, "Blue2", -200, -300);
        Move(door, "Yellow2", 0, -200);
        Move(door, "Yellow1", 0, -300);
        Assert.Equal("yellow_glow", Child<UISprite>(door, "Yellow1").spriteName);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_27_OnlyTapsWithKey27LiftTheCircle450()
    {
        GameObject prefab = Prefab();
        GUI_Door_27 script = prefab.AddComponent<GUI_Door_27>();
        script.Door = Scene.Door(prefab);
        script.Circle_btn = Scene.Button("Circle_btn", prefab, -220, -250);
        script.Stone = Anchor(Scene.Sprite("Stone", prefab, "stone", 200, -100)).gameObject;
        script.Circle = Scene.Sprite("Circle", prefab, "circle").gameObject;
        Scene.Button("key27", prefab, 220, -250, BaseButton.ButtonType.Key);
        GameObject door = Load(prefab);
        Transform circle = Child(door, "Circle").transform;

        // Without key27 a tap drops the circle to -285; once the key is placed on slot0, each tap
        // raises it, first to 10 and then to 160, where the door opens and Stone's anchor is
        // switched off.
        Player.Click("Circle_btn");
        Assert.Equal(-285, circle.localPosition.y);
        Player.Click("key27");
        Player.Click("slot0");
        Player.Click("Circle_btn");
        Assert.Equal(10, circle.localPosition.y);
        Player.Click("Circle_btn");
        Assert.Equal(160, circle.localPosition.y);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
        Assert.False(Child<UIAnchor>(door, "Stone").enabled);
    }

    [Fact]
    public void GUI_Door_28_LitCandlesOnTheirSpotsOpenTheDoorAndAShakeUnlocksIt()
    {
        GameObject prefab = Prefab();
        GUI_Door_28 script = prefab.AddComponent<GUI_Door_28>();
        script.Door = Scene.Door(prefab);
        // The leaf starts locked: in the test below the door only starts opening once all candles
        // are lit and placed, and ButtonOpen turns on only after a tilt.
        script.Door.ButtonOpen = false;
        script.Fire = Scene.Sprite("Fire", prefab, "fire_off", 0, 250);
        script.Fire.gameObject.SetActive(false);
        script.fire_animation = Scene.Sprite("fire", prefab, "fire", 0, 250).gameObject.AddComponent<SpriteAnimation>();
        script.fire_animation.Auto_Play = script.fire_animation.Repeat = true;
        for (int i = 1; i <= 4; i++)
        {
            Drag_Object_Listner candle = Piece("cand" + i, prefab, -375 + 150 * i, -250, -375 + 150 * i, 0);
            Set(script, "cand" + i, candle);
            Set(script, "_fireOff" + i, Scene.Sprite("off" + i, candle.gameObject, "wick"));
            GameObject flame = Scene.Sprite("flame" + i, candle.gameObject, "flame").gameObject;
            flame.SetActive(false);
            Set(script, "_animation" + i, flame.AddComponent<SpriteAnimation>());
            Set(script, "_line" + i, Scene.Sprite("line" + i, prefab, "line", -375 + 150 * i, 100));
        }
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        // cand1 is placed on its own spot (-375 + 150 = -225) before it is lit, and line1 is
        // checked to be hidden.
        Move(door, "cand1", -225, 0);
        Assert.False(Child(door, "line1").activeSelf);
        for (int i = 1; i <= 4; i++)
        {
            // Each candle is carried to the fire at (0, 250) and then back to its spot; afterwards
            // the door is opening but still locked until the tilt shows Fire and sets ButtonOpen.
            Move(door, "cand" + i, 0, 250);
            Move(door, "cand" + i, -375 + 150 * i, 0);
        }
        Assert.True(Opening(leaf));
        Assert.False(leaf.ButtonOpen);
        Player.Tilt(1, 0);
        Assert.True(Child(door, "Fire").activeSelf);
        Assert.True(leaf.ButtonOpen);
    }

    [Fact]
    public void GUI_Door_29_CircleHoldsTheLiftedDoorAndTheRubyOpensTheWay()
    {
        GameObject prefab = Prefab();
        GUI_Door_29 script = prefab.AddComponent<GUI_Door_29>();
        script.NextLevel = Scene.Door(prefab);
        script.Door = Scene.Sprite("lift", prefab, "door29").gameObject;
        script.lever = Scene.Button("lever", prefab, -220, -250);
        script.lever_animation = script.lever.transform.GetChild(0).gameObject.AddComponent<SpriteAnimation>();
        script.Circle = Scene.Sprite("Circle", prefab, "circle", -250, -150).gameObject;
        script.rubin = Piece("rubin", prefab, 0, 50, 220, -250);
        // The ruby's start (0, 50) is added to its temp positions, and it is placed at z -10.
        script.rubin.temp_positions.Add(new Vector2(0, 50));
        script.rubin.transform.localPosition = new Vector3(0, 50, -10);
        GameObject door = Load(prefab);
        Transform lift = Child(door, "lift").transform;

        // One lever pull raises the lift to 210 after 19 frames, and it is back at 0 after 25
        // more; a ruby dropped on its target while the lift is down returns to y 50.
        Player.Click("lever");
        Frames(19);
        Assert.Equal(210, lift.localPosition.y);
        Frames(25);
        Assert.Equal(0, lift.localPosition.y);
        Move(door, "rubin", 220, -250);
        Assert.Equal(50, Child(door, "rubin").transform.localPosition.y);
        // Pulling again and tilting for 20 frames leaves the lift at 130 instead of falling back
        // to 0, after which the ruby glows on its target and the door can be opened.
        Player.Click("lever");
        Player.Tilt(1, 0);
        Frames(20);
        Player.Tilt(0, 0);
        Frames(10);
        Assert.Equal(130, lift.localPosition.y);
        Move(door, "rubin", 220, -250);
        Assert.Equal("red_glow", Child<UISprite>(door, "rubin").spriteName);
        Player.Click("Door");
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }
}
