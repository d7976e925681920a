/*
 * Tests door levels 68 to 76, each with its own prefab built through Level<T>. Level<T> attaches
 * script T and a locked Door. The factories set up the parts these levels share: Box adds trigger
 * zones and Body adds gravity-free bodies whose Falls tells whether the level switched gravity on.
 * Springy and SpringButton add springs, Fire adds a lit or unlit fire, and Herb and Piece serve
 * level 75. DragInto splits a drag over frames, so a trigger hit lands while the touch is still
 * held, which the drag-and-drop levels need.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Doors68To76Tests : GameTest
{
    // The prefab with script T and its Door, locked.
    T Level<T>(out GameObject prefab) where T : Component
    {
        prefab = Prefab();
        T script = prefab.AddComponent<T>();
        BaseButton door = Scene.Door(prefab, 0, 250);
        door.ButtonOpen = false;
        // The field is set by reflection. Every script used here must declare a public field named
        // Door, or GetField returns null and SetValue throws.
        typeof(T).GetField("Door").SetValue(script, door);
        return script;
    }

    static bool Opens(GameObject door)
    {
        return Opening(Child<BaseButton>(door, "Door"));
    }

    // Lies behind what touches reach.
    static GameObject Box(string name, GameObject parent, float x, float y)
    {
        GameObject go = Scene.Obj(name, parent);
        // At z 10 these boxes act as zones for Hit, not as things the player grabs.
        go.transform.localPosition = new Vector3(x, y, 10);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Body(string name, GameObject parent, float x, float y)
    {
        GameObject go = Scene.Button(name, parent, x, y).gameObject;
        // Gravity starts off, so Falls reports true only after the level script turns it on.
        go.AddComponent<Rigidbody>().useGravity = false;
        return go;
    }

    static bool Falls(GameObject go)
    {
        return go.GetComponent<Rigidbody>().useGravity;
    }

    // Player.Drag over two frames, the zone (a sibling) reached while held.
    static void DragInto(GameObject go, float dx, float dy, string zone)
    {
        Vector3 p = Player.ScreenPoint(go);
        NGUIHost.TouchDown(p);
        EngineHost.Frame();
        // The touch first moves halfway, then to the full offset. The hit on the zone comes after
        // the last move but before TouchUp, so the script sees the overlap while the object is
        // still held.
        NGUIHost.TouchMove(new Vector2(p.x + dx / 2, p.y + dy / 2));
        EngineHost.Frame();
        NGUIHost.TouchMove(new Vector2(p.x + dx, p.y + dy));
        // The zone is found among the descendants of the dragged object's parent, normally the
        // door clone.
        Hit(go, Child(go.transform.parent.gameObject, zone));
        EngineHost.Frame();
        NGUIHost.TouchUp();
        EngineHost.Frame();
    }

    static Spring Springy(GameObject go, int dy, bool activ)
    {
        Spring spring = go.AddComponent<Spring>();
        spring.detaction = go.AddComponent<DetactionOb>();
        spring.power = 10;
        spring.vector = new Vector3(0, dy, 0);
        spring.activ = activ;
        // start_pos is read here, so the object must already stand where the spring should return
        // it.
        spring.start_pos = go.transform.localPosition;
        return spring;
    }

    static BaseButton SpringButton(string name, GameObject parent, float x, float y, int dy, bool activ = false)
    {
        BaseButton button = Scene.Button(name, parent, x, y);
        Draggable(Springy(button.gameObject, dy, activ).gameObject);
        return button;
    }

    static FireBig_ Fire(GameObject parent, bool lit)
    {
        FireBig_ fire = Scene.Obj("Fire", parent, 0, -150).AddComponent<FireBig_>();
        // The DetactionOb gives the fire a trigger presence. startFireOn chooses whether it starts
        // lit.
        fire.gameObject.AddComponent<DetactionOb>();
        fire.Fire = Scene.Sprite("fire_off", fire.gameObject, "fire_off");
        fire.fire_animation = Anim(Scene.Obj("fire_on", fire.gameObject), "f1", "f2");
        fire.startFireOn = lit;
        return fire;
    }

    [Fact]
    public void GUI_Door_68_TiltsDropWoodsAndStoneLightsFireThatOpensTheDoor()
    {
        // Level 68: tilts make the three logs fall, a log reaches the fire, and the stone hits the
        // big stone. The blast that follows lights the fire and opens the door.
        GUI_Door_68 script = Level<GUI_Door_68>(out GameObject prefab);
        script.stone = Body("stone", prefab, -200, 0);
        script.stone.AddComponent<DetactionOb>();
        Box("big_stone", prefab, 200, -250);
        script.bum = Anim(Scene.Obj("bum", prefab, 200, -250), "f1", "f2");
        script.bum.gameObject.SetActive(false);
        // Three logs, at x -100, 0 and 100 and y 50.
        for (int i = 0; i < 3; i++) script.woods.Add(Body("wood", prefab, 100 * i - 100, 50));
        script.Fire = Fire(prefab, false);
        script.fire_wood_det = script.Fire.GetComponent<DetactionOb>();
        script.fire_wood_det.tag = "wood";
        GameObject door = Load(prefab);
        List<GameObject> woods = door.GetComponent<GUI_Door_68>().woods;

        // A 0.9 tilt is not enough to drop the first log. After three full tilts, all three logs
        // have gravity on.
        Player.Tilt(0.9f, 0);
        Assert.False(Falls(woods[0]));
        Player.Tilt(1, 0);
        Assert.False(Falls(woods[1]));
        Player.Tilt(1, 0);
        Player.Tilt(1, 0);
        Assert.True(woods.TrueForAll(Falls));
        Hit(Child(door, "Fire"), woods[0]);
        // Tapping the door while it is still locked must not start it opening.
        Player.Click("Door");
        Assert.False(Opens(door));
        Hit(Child(door, "stone"), Child(door, "big_stone"));
        Assert.True(Child(door, "bum").activeSelf);
        Assert.True(Child(door, "fire_on").activeSelf);
        Assert.True(Opens(door));
        // After the opening animation, 1.2 seconds later, a tap on the door leaves the level for
        // the menu.
        EngineHost.Run(1.2f);
        Player.Click("Door");
        Assert.True(ScreenLoader.instance.GetScreen("menu").activeSelf);
    }

    [Fact]
    public void GUI_Door_69_LogsBurnInTurnAshesOpenTheDoor()
    {
        // Level 69: three logs must each be burnt in turn. Each one leaves ash that is dragged to
        // the end zone.
        GUI_Door_69 script = Level<GUI_Door_69>(out GameObject prefab);
        script.Fire = Fire(prefab, true);
        script.det = Box("det", prefab, 0, -150);
        GameObject end = Box("end", prefab, 200, -300);
        for (int i = 0; i < 3; i++)
        {
            // Log i and ash i share the spot (-200, 100 × i - 250), that is y -250, -150 and -50.
            // Only log 0 starts draggable.
            GameObject wood = Body("wood" + i, prefab, -200, 100 * i - 250);
            wood.AddComponent<DetactionOb>().tag = "det";
            Draggable(wood, i == 0);
            Anim(wood.transform.GetChild(0).gameObject, "f1", "f2");
            script.woods.Add(wood);
            GameObject ash = Body("ash" + i, prefab, -200, 100 * i - 250);
            script.dets.Add(ash.AddComponent<DetactionOb>());
            script.dets[i].tag = "end";
            // The ash drag is not free. It is tied to the end object as its detection target.
            ash.AddComponent<Drag>().DetactionObject = end;
            ash.GetComponent<Drag>().Free = false;
            Draggable(ash);
        }
        GameObject door = Load(prefab);

        // Log 1's drag is off, so the attempt leaves it at x -200.
        Player.Drag("wood1", 200, 0);
        Assert.Equal(-200, Child(door, "wood1").transform.localPosition.x);
        for (int i = 0; i < 3; i++)
        {
            GameObject wood = Child(door, "wood" + i), ash = Child(door, "ash" + i);
            // Log i moves from (-200, 100 × i - 250) by (190, 90 - 100 × i) to (-10, -160), next
            // to the det zone at (0, -150). Nine frames later it has been destroyed, which Unity
            // reports as equal to null.
            DragInto(wood, 190, 90 - 100 * i, "det");
            Frames(9);
            Assert.True(wood == null);
            // Its ash has moved to x 0 and is then dragged by (200, -150) into the end zone.
            Assert.Equal(0, ash.transform.localPosition.x);
            DragInto(ash, 200, -150, "end");
        }
        Frames(2);
        Assert.True(Opens(door));
    }

    [Fact]
    public void GUI_Door_70_StarsInOrderThenButtonOpens()
    {
        // Level 70: eight stars are tapped in order, and then the button opens the door.
        GUI_Door_70 script = Level<GUI_Door_70>(out GameObject prefab);
        // Stars at x -280 to 280 in steps of 80.
        for (int i = 0; i < 8; i++) script.stars.Add(Scene.Obj("star" + i, prefab, 80 * i - 280));
        script.Parts = Scene.Obj("Parts", prefab);
        script.Parts.AddComponent<Animation>();
        script.Btn = Scene.Button("Btn", prefab, 200, -250);
        script.Circle = Scene.Obj("Circle", prefab, 0, -300);
        GameObject door = Load(prefab);
        // The Parts animation state 55_1 shows the progress.
        AnimationState display = Child<Animation>(door, "Parts")["55_1"];

        // The tap points are screen coordinates 40 + 80 × i. Two taps in turn leave the display at
        // 0.1.
        for (int i = 0; i < 2; i++) Player.Tap(40 + 80 * i, 480);
        Assert.Equal(0.1f, display.normalizedTime);
        // The tap at index 4 breaks the order and sets the display back to 0.
        Player.Tap(40 + 80 * 4, 480);
        Assert.Equal(0f, display.normalizedTime);
        for (int i = 2; i < 8; i++) Player.Tap(40 + 80 * i, 480);
        Player.Click("Btn");
        // After the remaining taps and Btn, Circle must stand at y 180 and the door must open.
        Assert.Equal(180, Child(door, "Circle").transform.localPosition.y);
        Assert.True(Opens(door));
    }

    [Fact]
    public void GUI_Door_72_LeverSetsOffBlastThatOpens()
    {
        // Level 72: the lever drops the box onto the bomb, whose blast opens the door.
        GUI_Door_72 script = Level<GUI_Door_72>(out GameObject prefab);
        script.Lever = Scene.Button("Lever", prefab, -200, -250);
        Anim(script.Lever.gameObject, "f1", "f2");
        // The spring pushes down (0, -1) and starts inactive. NameDet Bomb and the bomb's tag Box
        // name the pair that must meet.
        script.Box = Springy(Box("Box", prefab, 100, 0), -1, false);
        script.Box.NameDet = "Bomb";
        script.Boom = Box("Bomb", prefab, 100, -200).AddComponent<DetactionOb>();
        script.Boom.tag = "Box";
        script.boom_animation = Anim(script.Boom.gameObject, "f1", "f2");
        GameObject door = Load(prefab);
        GameObject box = Child(door, "Box"), bomb = Child(door, "Bomb");

        Player.Click("Lever");
        Assert.True(Child<SpriteAnimation>(door, "Lever").Auto_Play);
        // After 18 frames the box has fallen from y 0 to y -200, the bomb's height.
        Frames(18);
        Assert.Equal(-200, box.transform.localPosition.y);
        // Hits in both directions, then a frame, start the bomb's animation. Nine more frames
        // start the door.
        Hit(bomb, box);
        Hit(box, bomb);
        Frames(1);
        Assert.True(Child<SpriteAnimation>(door, "Bomb").Auto_Play);
        Frames(9);
        Assert.True(Opens(door));
    }

    [Fact]
    public void GUI_Door_73_ButtonsDownThenAcrossOpen()
    {
        // Level 73: each button is pulled down into det_down and then across into det_end.
        GUI_Door_73 script = Level<GUI_Door_73>(out GameObject prefab);
        // Both springs push up (0, 1) and start inactive.
        script.Btn1 = SpringButton("Btn1", prefab, -200, -100, 1);
        script.Btn2 = SpringButton("Btn2", prefab, 200, -100, 1);
        Box("det", prefab, -200, -100);
        Box("det_down", prefab, 0, -200);
        // det_down and det_end share the point (0, -200).
        Box("det_end", prefab, 0, -200);
        GameObject door = Load(prefab);
        GameObject b1 = Child(door, "Btn1"), b2 = Child(door, "Btn2");

        // A plain 50-unit drag is not enough. After the hit on det, at its start, the button
        // stands at y -100 again.
        Player.Drag(b1, 0, -50);
        Frames(4);
        Hit(b1, Child(door, "det"));
        Assert.Equal(-100, b1.transform.localPosition.y);
        DragInto(b1, 0, -100, "det_down");
        DragInto(b1, 150, 0, "det_end");
        // (200, -100) + (0, -100) puts the second button at y -200, in the det_down zone.
        DragInto(b2, 0, -100, "det_down");
        Assert.Equal(-200, b2.transform.localPosition.y);
        DragInto(b2, -150, 0, "det_end");
        Assert.True(Opens(door));
    }

    [Fact]
    public void GUI_Door_74_CircleRaisedRolledDroppedOpens()
    {
        // Level 74: the circle is raised, rolled by a tilt, then dropped onto Stone_circle at
        // (100, -100).
        GUI_Door_74 script = Level<GUI_Door_74>(out GameObject prefab);
        script.Circle = Scene.Button("Circle", prefab, -300, 0).gameObject;
        // The circle starts undraggable, so the first drag must leave x at -300.
        Draggable(script.Circle, false);
        script.Circle_btn = Scene.Button("Circle_btn", prefab, -300, -250);
        script.Stone_circle = Scene.Obj("Stone_circle", prefab, 100, -100);
        script.end = Scene.Obj("end", prefab, 250, -300);
        script.Btn1 = SpringButton("Btn1", prefab, 250, -150, 1, true);
        script.Btn1.GetComponent<Spring>().enabled = false;
        GameObject door = Load(prefab);
        Transform circle = Child(door, "Circle").transform;

        Player.Drag(circle.gameObject, 300, 0);
        Assert.Equal(-300, circle.localPosition.x);
        // Three button clicks lift the circle to y 200.
        for (int i = 0; i < 3; i++) Player.Click("Circle_btn");
        Assert.Equal(200, circle.localPosition.y);
        Player.Tilt(1, 0);
        // Eleven tilted frames roll the circle. Afterwards its UIDragObject must be enabled.
        Frames(11);
        Player.Tilt(0, 0);
        Assert.True(circle.GetComponent<UIDragObject>().enabled);
        // The offset is computed from where the circle ended up, so the drop lands exactly on
        // (100, -100).
        Player.Drag(circle.gameObject, 100 - circle.localPosition.x, -100 - circle.localPosition.y);
        Assert.True(Opens(door));
    }

    [Fact]
    public void GUI_Door_75_QuickTapsReleaseRedAndBlueToOpen()
    {
        // Level 75: herb taps in the right rhythm free a piece, and the two pieces are each
        // dragged into place.
        GUI_Door_75 script = Level<GUI_Door_75>(out GameObject prefab);
        script.herb1 = Herb(prefab, 1);
        script.herb2 = Herb(prefab, 2);
        script.herb3 = Herb(prefab, 3);
        // Red starts at (-200, -150) and is released to (-250, 80). Blue starts at (200, -150) and
        // is released to (250, 80).
        script.Red = Piece("Red", prefab, -200, -250, out script.start_p1, out script.end_p1);
        script.Blue = Piece("Blue", prefab, 200, 250, out script.start_p2, out script.end_p2);
        GameObject door = Load(prefab);
        Animation red = Child<Animation>(door, "Red");

        Player.Click("herb1");
        Player.Click("herb2");
        // The 1.3-second pause separates the first two taps from the rest. Red stays idle after
        // herb3 and herb1 and starts playing once herb2 follows.
        EngineHost.Run(1.3f);
        Player.Click("herb3");
        Player.Click("herb1");
        Assert.False(red.isPlaying);
        Player.Click("herb2");
        Assert.True(red.isPlaying);
        Frames(1);
        // (-200, -150) + (-50, 230) = (-250, 80), the exact top with padding 0. In 1.5 seconds the
        // piece sinks to its end at y 0.
        Player.Drag("Red", -50, 230);
        EngineHost.Run(1.5f);
        Assert.Equal(0, red.transform.localPosition.y);
        for (int i = 1; i < 4; i++) Player.Click("herb" + i);
        Frames(1);
        // (200, -150) + (50, 230) = (250, 80), Blue's top. After a second there, the door opens.
        Player.Drag("Blue", 50, 230);
        EngineHost.Run(1f);
        Assert.True(Opens(door));
    }

    static BaseButton Herb(GameObject prefab, int i)
    {
        BaseButton herb = Scene.Button("herb" + i, prefab, 200 * i - 400, -280);
        herb.gameObject.AddComponent<Animation>();
        return herb;
    }

    // Dragged from (x, -150) to (ex, 80), where its spring starts.
    static Drag_Object_Listner Piece(string name, GameObject parent, float x, float ex, out GameObject top, out GameObject end)
    {
        // top is the drop point and end, 80 below it, is where the piece settles.
        top = Scene.Obj(name + "_start", parent, ex, 80);
        end = Scene.Obj(name + "_end", parent, ex, 0);
        GameObject go = Scene.Button(name, parent, x, -150).gameObject;
        go.AddComponent<Animation>();
        // The drag starts off and padding 0 demands an exact drop. The level enables the drag when
        // the taps succeed.
        Drag_Object_Listner piece = Listener(Draggable(go, false), new Vector2(ex, 80), 0);
        // The spring points down and is active but disabled, so it acts only once the level
        // enables it.
        Springy(go, -1, true).enabled = false;
        return piece;
    }

    [Fact]
    public void GUI_Door_76_IdolRidesTheButtonUpToOpen()
    {
        // Level 76: the ice holds the idol in place. Once the ice is gone, a tilt slides the idol
        // onto the button, and pulling the button lifts it to open the door.
        GUI_Door_76 script = Level<GUI_Door_76>(out GameObject prefab);
        script.Idol = Body("Idol", prefab, -200, -150);
        script.Ice = Scene.Obj("Ice", prefab, -200, -150);
        script.End_pos = Scene.Obj("End_pos", prefab, 100, -250);
        script.Btn1 = SpringButton("Btn1", prefab, 100, -50, 1);
        Box("det", prefab, 100, -50);
        GameObject door = Load(prefab);
        Transform idol = Child(door, "Idol").transform;

        Player.Tilt(1, 0);
        // While the ice stands, the tilt must not move the idol from x -200.
        Assert.Equal(-200, idol.localPosition.x);
        Child(door, "Ice").SetActive(false); // IceDestroy's part
        Frames(30);
        Player.Tilt(0, 0);
        // Thirty tilted frames without ice carry the idol to x 100, over the button.
        Assert.Equal(100, idol.localPosition.x);
        Player.Drag("Btn1", 0, -200);
        EngineHost.Run(1.5f);
        // After 1.5 seconds the idol must still have gravity off.
        Assert.False(Falls(idol.gameObject));
        Frames(18);
        Hit(Child(door, "Btn1"), Child(door, "det"));
        EngineHost.Frame();
        Assert.True(Opens(door));
        // The door opens after the button hits det, and the idol ends at y -20.
        Assert.Equal(-20, idol.localPosition.y);
    }
}
