/*
 * Tests door levels 60 to 67. Each test builds a door prefab in code, points the level script's
 * public fields at objects made by the local factories, and loads the prefab with Load. It then
 * drives clicks, drags, tilts, direct trigger hits and frame steps, and asserts what the player
 * would see. The factories build only the parts each script reads, so a test stays small. Hit by
 * name looks objects up under the running DoorsAction, so it only works after Load. IceLevel is
 * shared by levels 60 and 61, whose scripts expose the same field names.
 */
using UnityEngine;
using Xunit;

public class Doors60To67Tests : GameTest
{
    static GameObject Box(string name, GameObject p, float x, float y)
    {
        // Collider-only object that serves as a trigger target. Hit sends OnTriggerEnter with the
        // other object's BoxCollider, so anything passed as the other side needs one.
        return Scene.Obj(name, p, x, y).AddComponent<BoxCollider>().gameObject;
    }

    static GameObject Hidden(string name, GameObject p, float x = 0, float y = 0)
    {
        GameObject go = Scene.Sprite(name, p, name, x, y).gameObject;
        // Starts inactive so a test can tell when the level script switches it on, as with the
        // flames, lights and ring outlines.
        go.SetActive(false);
        return go;
    }

    static FireBig_ Fire(GameObject p, float x, float y)
    {
        FireBig_ fire = Scene.Obj("fire", p, x, y).AddComponent<FireBig_>();
        // The ash sprite is the fire's Fire field. Level 60 asserts it becomes active once the ice
        // has been clicked and a few frames have run.
        fire.Fire = Scene.Sprite("ash", fire.gameObject, "ash");
        fire.fire_animation = Anim(Hidden("flames", fire.gameObject), "fire1", "fire2");
        return fire;
    }

    static Drag_Object_Listner Mover(string name, GameObject p, float x, float y, float ex, float ey)
    {
        GameObject go = Scene.Sprite(name, p, name, x, y).gameObject;
        // An 80 × 80 collider lets Player.Drag grab the sprite.
        go.AddComponent<BoxCollider>().size = new Vector3(80, 80, 0);
        // With padding 40, a drop within 40 units of (ex, ey) keeps the piece there, and any other
        // drop sends it back. For example, the ring starts at (100, -300); dragging it by (0, 300)
        // lands exactly on its end (100, 0).
        return Listener(Draggable(go), new Vector2(ex, ey), 40);
    }

    static DetactionOb Grip(string name, GameObject p, float x, float y)
    {
        GameObject go = Scene.Button(name, p, x, y).gameObject;
        // The Rigidbody, the drag and the DetactionOb let a grip be both moved by hand and
        // reported in trigger hits, as the links and rings below need.
        go.AddComponent<Rigidbody>();
        Draggable(go);
        return go.AddComponent<DetactionOb>();
    }

    static void Hit(string detector, string other)
    {
        // Names resolve under the loaded clone, not the prefab, because Load instantiates a copy.
        // Before Load, DoorsAction does not hold this level.
        GameObject door = LevelManager.Instance.DoorsAction;
        Hit(Child(door, detector), Child(door, other));
    }

    /// <summary>
    /// The script is dynamic so the same field assignments serve GUI_Door_60 and GUI_Door_61. A
    /// misspelled field fails only at run time, inside the binder.
    /// </summary>
    static void IceLevel(dynamic script, GameObject p, params string[] frames)
    {
        script.fire = Fire(p, -220, 0);
        script.ices = Scene.Button("ices", p, -220, 250);
        script.det = Scene.Obj("det", p, -220, 50);
        // A default-type button 300 units in size that the player taps to step the door animation.
        BaseButton door = script._door = Scene.Button("door", p, 50, 50, BaseButton.ButtonType.Default, 300);
        (script.Key = Scene.Button("key", p, 220, -250, BaseButton.ButtonType.Key)).ButtonOpen = false;
        // Door animates the button's first child through the frames passed in, so the frame count
        // fixes how many taps the door takes.
        script.Door = Anim(door.transform.GetChild(0).gameObject, frames);
    }

    [Fact]
    public void GUI_Door_60_IceFreesKeyAndDoorTapsMakeNextButton()
    {
        // Six frames, d0 to d5, so after the five taps the sprite stands on d5 and the sixth tap
        // must turn the door into a next-level button.
        GameObject p = Prefab();
        IceLevel(p.AddComponent<GUI_Door_60>(), p, "d0", "d1", "d2", "d3", "d4", "d5");
        GameObject door = Load(p);

        // The key starts locked, so this click must leave it in the door. The following NotNull
        // checks that.
        Player.Click("key");
        Assert.NotNull(Child(door, "key"));
        // Clicking the ices and waiting 10 frames lets the fire burn down to its ash sprite. Only
        // after that does the key go into slot 0.
        Player.Click("ices");
        Frames(10);
        Assert.True(Child(door, "ash").activeSelf);
        Player.Click("key");
        Assert.Equal("key", GUI_Ingame.Instance.slots[0].SlotKey_name);
        for (int i = 0; i < 5; i++) Player.Click("door");
        Assert.Equal("d5", Child<UISprite>(door, "door_sprite").spriteName);
        Player.Click("door");
        Assert.Equal(BaseButton.ButtonType.nextLevel, Child<BaseButton>(door, "door")._buttonType);
    }

    [Fact]
    public void GUI_Door_61_KeyLockedTillIceLandsDoorTapsLeadOn()
    {
        // Four frames, d0 to d3. Clicking the key right after the ices is still refused. The key
        // opens only after the ice has had 8 frames to land.
        GameObject p = Prefab();
        IceLevel(p.AddComponent<GUI_Door_61>(), p, "d0", "d1", "d2", "d3");
        GameObject door = Load(p);

        Player.Click("ices");
        Player.Click("key");
        Assert.NotNull(Child(door, "key"));
        Frames(8);
        Assert.True(Child<BaseButton>(door, "key").ButtonOpen);
        for (int i = 0; i < 3; i++) Player.Click("door");
        Assert.Equal("d3", Child<UISprite>(door, "door_sprite").spriteName);
        // Two taps past d3 lead off the level, and the test expects the menu screen to be active.
        Player.Click("door");
        Player.Click("door");
        Assert.True(ScreenLoader.instance.GetScreen("menu").activeSelf);
    }

    [Fact]
    public void GUI_Door_62_RingMeltsIce3LocksAndTiltsToOpen()
    {
        // Level 62 is a chain: the ring, the torch on the ice, and the ring again melt ice3.
        // Moving the torch to the upper ices, then waiting and tilting, opens the door.
        GameObject p = Prefab();
        GUI_Door_62 s = p.AddComponent<GUI_Door_62>();
        (s.Door = Scene.Door(p, 200, 150)).ButtonOpen = false;
        s.fire = Fire(p, -200, -50);
        s.ices = Scene.Button("ices", p, -200, 250);
        s.det = Scene.Obj("det", p, -200, 50);
        // The torch starts at (-50, -300) and ends at (100, 180). Its temp position (-200, -150)
        // is a second spot where it may rest.
        s.torch = Mover("torch", p, -50, -300, 100, 180);
        s.torch.temp_positions.Add(new Vector2(-200, -150));
        s._animation1 = Anim(Hidden("flame", s.torch.gameObject), "flame1", "flame2");
        s.ice3 = Scene.Sprite("ice3", p, "ice", 200, -150).gameObject;
        // The two upper ice blocks each get an IceDestroy wired to the torch object and its flame
        // animation.
        foreach (GameObject ice in new[] { s.ice2 = Scene.Obj("ice2", p, 100, 130), s.ice1 = Scene.Obj("ice1", p, 100, 230) })
        {
            IceDestroy melt = ice.AddComponent<IceDestroy>();
            melt.ice = ice.AddComponent<UISprite>();
            melt.Des = s.torch.gameObject;
            melt.Destoy_object = s._animation1;
        }
        s.circle = Mover("ring", p, 100, -300, 100, 0);
        s.circle.temp_positions.Add(new Vector2(100, -150));
        // open_end is false, so the ring's end is not a place it simply stays.
        s.circle.open_end = false;
        GameObject door = Load(p);

        // (100, -300) + (0, 300) puts the ring on its end (100, 0). ice3 is still shown, because
        // the torch is not yet in place.
        Player.Drag("ring", 0, 300);
        Assert.True(Child(door, "ice3").activeSelf);
        // (-50, -300) + (-150, 150) = (-200, -150), the torch's temp position next to the fire.
        Player.Drag("torch", -150, 150);
        Player.Drag("ring", 0, 150);
        Player.Click("ices");
        Frames(10);
        Assert.False(Child(door, "ice3").activeSelf);
        Player.Drag("ring", 0, 150);
        // (-200, -150) + (300, 330) = (100, 180), the torch's end by the upper ices. The 210
        // frames give the melt time before the tilt.
        Player.Drag("torch", 300, 330);
        Frames(210);
        Player.Tilt(0, 0.5f);
        Frames(18);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Theory]
    [InlineData(true, 200)]
    [InlineData(false, 100)]
    public void GUI_Door_63_HookedWeightsDroppedLiftDoor(bool right, float rise)
    {
        // right true means both weights are hooked, and the leaf must rise 200. With only the left
        // weight it rises 100.
        GameObject p = Prefab();
        GUI_Door_63 s = p.AddComponent<GUI_Door_63>();
        (s.Next = Scene.Button("Next", p, 200, 300, BaseButton.ButtonType.nextLevel)).ButtonOpen = false;
        s.Big_btn = Scene.Button("Big_btn", p, 0, -250);
        s.left_btn = Scene.Button("left_btn", p, -200, -250);
        s.right_btn = Scene.Button("right_btn", p, 200, -250);
        s.parent = Box("parent", p, 0, 250);
        s.Door_Open = (s.Door = Scene.Obj("leaf", p)).AddComponent<DetactionOb>();
        Box("det_door", p, 0, 200);
        s.link2 = (s.Handler_Link_2 = Grip("link2", p, -60, 500)).gameObject;
        s.link3 = (s.Handler_Link_3 = Grip("link3", p, 60, 500)).gameObject;
        (s.Weight_left = Mover("Weight_left", p, -200, -100, -200, 0).gameObject).AddComponent<Rigidbody>();
        s.Handler_left = (s.Link_left = Box("Link_left", p, -200, 100)).AddComponent<DetactionOb>();
        (s.Weight_right = Box("Weight_right", p, 200, 0)).AddComponent<Rigidbody>();
        s.Handler_right = (s.Link_right = Box("Link_right", p, 200, 100)).AddComponent<DetactionOb>();
        GameObject door = Load(p);

        // A hit before the weight is dragged to its link must not move the link under a new
        // parent. The next assertion checks that it still hangs from the door.
        Hit("Link_left", "Weight_left");
        Assert.Equal(door.transform, Child(door, "Link_left").transform.parent);
        // (-200, -100) + (0, 100) = (-200, 0), exactly the end, so the weight stays for the second
        // hit.
        Player.Drag("Weight_left", 0, 100);
        Hit("Link_left", "Weight_left");
        if (right) Hit("Link_right", "Weight_right");
        Hit("link2", "parent");
        Hit("link3", "parent");
        Player.Click("Big_btn");
        // Lowering the chosen weight by 100 local units is what the script reacts to on the next
        // frame.
        Child(door, right ? "Weight_right" : "Weight_left").transform.localPosition -= new Vector3(0, 100, 0);
        Frames(1);
        // InDoor divides the world offset by the door's scale, so 200 or 100 are in the door's own
        // units, whichever parents the leaf moved under.
        Assert.Equal(rise, InDoor(Child(door, "leaf")).y, 3);
        Hit("leaf", "det_door");
        Assert.True(Child<BaseButton>(door, "Next").ButtonOpen);
    }

    [Fact]
    public void GUI_Door_64_RubiesUnderLitHerbsOpenDoor()
    {
        // The red gem goes from (-150, -250) to its end (-100, -100). The blue gem goes from (150,
        // -250) to (100, -100).
        GameObject p = Prefab();
        GUI_Door_64 s = p.AddComponent<GUI_Door_64>();
        (s.Door = Scene.Door(p, 0, 200)).ButtonOpen = false;
        s.Big = Scene.Sprite("Big", p, "crystal01");
        (s.HerbLeft = Scene.Button("HerbLeft", p, -250, -100)).gameObject.AddComponent<Rigidbody>();
        (s.HerbRight = Scene.Button("HerbRight", p, 250, -100)).gameObject.AddComponent<Rigidbody>();
        s.light_left_1 = Hidden("light_left_1", p, -250);
        s.light_right_1 = Hidden("light_right_1", p, 250);
        s.light_left_2 = Hidden("light_left_2", p, -50);
        s.light_right_2 = Hidden("light_right_2", p, 50);
        s.rubin_red = Mover("red", p, -150, -250, -100, -100);
        s.rubin_blue = Mover("blue", p, 150, -250, 100, -100);
        GameObject door = Load(p);
        UISprite red = Child<UISprite>(door, "red");

        Player.Drag("red", 50, 150);
        Frames(30);
        // Placed but unlit, red keeps its plain sprite. It glows only once both herbs have been
        // clicked.
        Assert.Equal("red", red.spriteName);
        Player.Click("HerbLeft");
        Player.Click("HerbRight");
        Assert.Equal("red_glow", red.spriteName);
        Player.Drag("blue", -50, 150);
        Frames(30);
        // The big crystal's sprite changes to crystal04 and the door opens once both glowing gems
        // are in place.
        Assert.Equal("crystal04", Child<UISprite>(door, "Big").spriteName);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_65_AlignedTilesAndGemsOpenDoor()
    {
        // Each gem sits at y -280 with its end straight above at y 0, so a drag of (0, 280) drops
        // it exactly on its end.
        GameObject p = Prefab();
        GUI_Door_65 s = p.AddComponent<GUI_Door_65>();
        (s.Door = Scene.Door(p, 0, 200)).ButtonOpen = false;
        s.rubin_red = Mover("red", p, -150, -280, -150, 0);
        s.rubin_blue = Mover("violet", p, 0, -280, 0, 0);
        s.rubin_yellow = Mover("yellow", p, 150, -280, 150, 0);
        foreach (BaseButton tile in new[] { s.btn_1 = Scene.Button("btn_1", p, -150, -100),
            s.btn_2 = Scene.Button("btn_2", p, 0, -100), s.btn_3 = Scene.Button("btn_3", p, 150, -100) })
            tile.gameObject.AddComponent<UISprite>();
        GameObject door = Load(p);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        foreach (string gem in new[] { "red", "violet", "yellow" }) Player.Drag(gem, 0, 280);
        // After 90 frames the gems glow, but the door stays shut until the tiles are set.
        Frames(90);
        Assert.Equal("violet_glow", Child<UISprite>(door, "violet").spriteName);
        Assert.False(Opening(leaf));
        Player.Click("btn_2");
        Player.Click("btn_3");
        // btn_1 is still active 30 frames after the two tile clicks and is gone 36 frames later,
        // when the door also opens.
        Frames(30);
        Assert.True(Child(door, "btn_1").activeSelf);
        Frames(36);
        Assert.False(Child(door, "btn_1").activeSelf);
        Assert.True(Opening(leaf));
    }

    [Fact]
    public void GUI_Door_66_RingInSlot2GrowsAndOpensDoor()
    {
        // Level 66 moves a ring first into slot par at (0, -50), then into par_up at (0, 150). The
        // ring grows there and opens the door.
        GameObject p = Prefab();
        GUI_Door_66 s = p.AddComponent<GUI_Door_66>();
        (s.Door = Scene.Door(p, 0, 200)).ButtonOpen = false;
        (s.circle = (s.det1 = Grip("circle", p, 0, -250)).gameObject).AddComponent<UISprite>();
        // With a unit-size collider, the 110 local scale makes the ring's collider span 110 units.
        s.circle.GetComponent<BoxCollider>().size = Vector3.one;
        s.circle.transform.localScale = new Vector3(110, 110, 1);
        s.det2 = Scene.Obj("det2", s.circle).AddComponent<DetactionOb>();
        s.cir = Hidden("cir", p, 0, -50);
        s.cir2 = Hidden("cir2", p, 0, 150);
        s.slot1 = Box("par", p, 0, -50);
        s.slot2 = Box("par_up", p, 0, 150);
        GameObject door = Load(p);
        GameObject ring = Child(door, "circle");

        // A sideways drag to (100, -250) reaches no slot, so cir stays hidden.
        Player.Drag(ring, 100, 0);
        Assert.False(Child(door, "cir").activeSelf);
        Hit("circle", "par");
        // (100, -250) + (-100, 200) = (0, -50), slot par. After the hit on par, this shows cir.
        Player.Drag(ring, -100, 200);
        Assert.True(Child(door, "cir").activeSelf);
        Hit("circle", "par_up");
        Hit("det2", "par_up");
        // (0, -50) + (0, 200) = (0, 150), slot par_up. Over 90 frames the ring's scale grows past
        // 110 to at least 112.
        Player.Drag(ring, 0, 200);
        Frames(90);
        Assert.True(ring.transform.localScale.x >= 112);
        Assert.True(Child(door, "cir2").activeSelf);
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    static Spring Link(string name, GameObject p, float x, float dx)
    {
        // The spring starts inactive and pushes along x with power 10: -1 for the left link, +1
        // for the right. Its detaction is the grip's own DetactionOb.
        Spring spring = Grip(name, p, x, 100).gameObject.AddComponent<Spring>();
        spring.detaction = spring.GetComponent<DetactionOb>();
        spring.vector = new Vector3(dx, 0, 0);
        spring.power = 10;
        spring.activ = false;
        return spring;
    }

    [Fact]
    public void GUI_Door_67_LockedLinksLetButtonsOpenNext()
    {
        // Both red gems must sit in their holders and be hooked by the links before the buttons
        // can open Next.
        GameObject p = Prefab();
        GUI_Door_67 s = p.AddComponent<GUI_Door_67>();
        (s.Next = Scene.Button("Next", p, 0, 250, BaseButton.ButtonType.nextLevel)).ButtonOpen = false;
        s.Left_btn = Scene.Button("Left_btn", p, -200, -300);
        s.Right_btn = Scene.Button("Right_btn", p, 200, -300);
        s.cir1 = Box("par", p, -100, 0);
        s.cir2 = Box("par2", p, 100, 0);
        s.det1 = Grip("red1", p, -200, -150);
        s.det2 = Grip("red2", p, 200, -150);
        s.Link_left = (s.link_left_det = Link("Link_left", p, -250, -1).detaction).gameObject;
        s.Link_right = (s.link_right_det = Link("Link_right", p, 250, 1).detaction).gameObject;
        s.door_left = Scene.Obj("door_left", p, -50, 250);
        s.door_right = Scene.Obj("door_right", p, 50, 250);
        GameObject door = Load(p);

        // Pressing the button with nothing hooked must leave the left spring inactive.
        Player.Click("Left_btn");
        Assert.False(Child<Spring>(door, "Link_left").activ);
        // (-200, -150) + (100, 150) = (-100, 0), holder par. Likewise red2 goes from (200, -150)
        // to (100, 0), holder par2.
        Player.Drag("red1", 100, 150);
        Hit("red1", "par");
        Player.Drag("red2", -100, 150);
        Hit("red2", "par2");
        Hit("Link_left", "red1");
        Hit("Link_right", "red2");
        Player.Click("Left_btn");
        Player.Click("Right_btn");
        Assert.True(Child<BaseButton>(door, "Next").ButtonOpen);
        // The left door half must end left of its start x of -50, in door units.
        Assert.True(InDoor(Child(door, "door_left")).x < -50);
    }
}
