/*
 * Exercises doors 39 to 49 and the IceDestroy melt. It follows the same steps: wire the script
 * fields on a prefab, Load it, then act through Player and check the loaded copy by name. Holder
 * makes a draggable torch or fire, Part makes a hidden animated shard, TapBox makes a box moved by
 * taps, and Rope wires the rope fields that doors 39 and 40 share. DragTo turns an absolute target
 * into the relative move Player.Drag takes. Time advances either by seconds with EngineHost.Run or
 * by a count of frames with Frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Doors39To49Tests : GameTest
{
    // A torch or fire the player drags; dropped off every spot it goes back to where it started.
    static Drag_Object_Listner Holder(string name, GameObject parent, float x, float y)
    {
        GameObject go = Scene.Button(name, parent, x, y, BaseButton.ButtonType.Default, 60).gameObject;
        Drag_Object_Listner holder = Listener(Draggable(go), new Vector2(0, 0), 40);
        holder.open_end = false;
        return holder;
    }

    static SpriteAnimation Anim(GameObject go, bool active = true)
    {
        // The frames are named a, b and c, so the door 40 test can look for a sprite name of a and
        // the door 47 test for c.
        SpriteAnimation anim = GameTest.Anim(go, "a", "b", "c");
        go.SetActive(active);
        return anim;
    }

    static GameObject Part(string name, GameObject parent)
    {
        GameObject go = Scene.Obj(name, parent);
        go.AddComponent<Animation>();
        // Parts start hidden and are only seen once the box breaks.
        go.SetActive(false);
        return go;
    }

    // A box moved 50 to the right by each tap until x reaches endX; its picture is the first child.
    static ObjectTapDrag TapBox(GameObject parent, float x, float y, float endX)
    {
        BaseButton box = Scene.Button("Box", parent, x, y);
        // For door 44, a box starting at x -150 with endX 100 reaches 50 after four taps and 100
        // after the fifth.
        ObjectTapDrag tap = box.gameObject.AddComponent<ObjectTapDrag>();
        tap.speed = 50;
        tap.End_position = new Vector2(endX, 0);
        tap.Need_End_Position = true;
        // Scene.Button's first child is the picture, which the tests later find as Box_sprite.
        tap.ActivSprite = box.transform.GetChild(0).gameObject;
        tap.Child = Scene.Obj("box_back", parent, x, y);
        Part("box_part", box.gameObject);
        return tap;
    }

    // The rope that doors 39 and 40 burn, and the fire the player drags to it.
    static void Rope(dynamic script, GameObject prefab)
    {
        script.Fire = Holder("Fire", prefab, 200, -250).gameObject;
        script.Det = Scene.Obj("Det", prefab, 0, -75);
        script.static_animation = Scene.Sprite("rope", prefab, "rope", 0, -75);
        script._animation = Anim(Scene.Obj("burn", prefab, 0, -75), false);
    }

    static void DragTo(GameObject go, float x, float y)
    {
        // The target is given in local coordinates. For example, Fire at 200, -250 sent to 150,
        // -75 is dragged by -50, 175.
        Vector3 p = go.transform.localPosition;
        Player.Drag(go, x - p.x, y - p.y);
    }

    [Fact]
    public void GUI_Door_39_FireInTheBoxBurnsThenTheKeyFalls()
    {
        GameObject prefab = Prefab();
        GUI_Door_39 script = prefab.AddComponent<GUI_Door_39>();
        Rope(script, prefab);
        script.Key = Scene.Button("key39", prefab, 0, 200, BaseButton.ButtonType.Key).gameObject;
        GameObject door = Load(prefab);
        GameObject key = Child(door, "key39");

        // The fire stops 150 right of Det, so after a second the rope still shows and the key's
        // collider is still off.
        DragTo(Child(door, "Fire"), 150, -75);
        EngineHost.Run(1f);
        Assert.True(Child(door, "rope").activeSelf);
        Assert.False(key.GetComponent<BoxCollider>().enabled);
        // On Det, the burn plays out within two seconds. The key's collider turns on and the key
        // drops to y -250.
        DragTo(Child(door, "Fire"), 0, -75);
        EngineHost.Run(2f);
        Assert.False(Child(door, "burn").activeSelf);
        Assert.True(key.GetComponent<BoxCollider>().enabled);
        Assert.Equal(-250, key.transform.localPosition.y);
    }

    [Fact]
    public void GUI_Door_40_ButtonBreaksTheBoxOnlyOnceItHasDropped()
    {
        GameObject prefab = Prefab();
        GUI_Door_40 script = prefab.AddComponent<GUI_Door_40>();
        Rope(script, prefab);
        script.Box = Scene.Obj("Box", prefab, 0, 100);
        script.box_boss = Scene.Sprite("box_boss", script.Box, "box").gameObject;
        script.box_1 = Part("box_1", script.Box);
        script.box_2 = Part("box_2", script.Box);
        script.box_3 = Part("box_3", script.Box);
        script.Key = Scene.Button("key40", script.Box, 0, 0, BaseButton.ButtonType.Key).gameObject;
        script.button = Scene.Button("button", prefab, 200, 150);
        script._animation_down = Anim(script.button.transform.GetChild(0).gameObject);
        GameObject door = Load(prefab);

        // Pressing the button while the box still hangs does not break it.
        Player.Click("button");
        EngineHost.Run(1f);
        DragTo(Child(door, "Fire"), 0, -75);
        EngineHost.Run(1.5f);
        // Once the rope burns, the box drops from 100 to -200 but is still whole.
        Assert.Equal(-200, Child(door, "Box").transform.localPosition.y);
        Assert.True(Child(door, "box_boss").activeSelf);
        // The same button now hides box_boss, plays the shard, and makes the key clickable.
        Player.Click("button");
        Assert.False(Child(door, "box_boss").activeSelf);
        Assert.True(Child<Animation>(door, "box_3").isPlaying);
        Assert.True(Child<BoxCollider>(door, "key40").enabled);
        EngineHost.Run(1.2f);
        // After 1.2 seconds the button picture has returned to frame a.
        Assert.Equal("a", Child<UISprite>(door, "button_sprite").spriteName);
    }

    [Fact]
    public void GUI_Door_41_EachLockTakesItsOwnKeyAndAllFourUnlockTheDoor()
    {
        GameObject prefab = Prefab();
        GUI_Door_41 script = prefab.AddComponent<GUI_Door_41>();
        script.Door = Scene.Door(prefab);
        script.Door.ButtonOpen = false;
        // The order matches Lock1 to Lock4, so Lock3 takes key41.
        string[] keys = { "key_red", "key_green", "key41", "key_blue" };
        for (int i = 0; i < 4; i++)
        {
            BaseButton lockButton = Scene.Button("Lock" + (i + 1), prefab, -225 + 150 * i, 250);
            lockButton.gameObject.AddComponent<Animation>();
            // Set assigns the script field by its name as a string, one per lock.
            Set(script, "Lock" + (i + 1), lockButton);
            Scene.Button(keys[i], prefab, -225 + 150 * i, -250, BaseButton.ButtonType.Key);
        }
        GameObject door = Load(prefab);
        List<BaseButton> slots = GUI_Ingame.Instance.slots;

        // The first three keys fill slots 0 to 2, with key_red in slot0.
        for (int i = 0; i < 3; i++) Player.Click(keys[i]);
        Player.Click("slot0");
        // Using key_red on Lock2 does nothing, and the key stays in slot0.
        Player.Click("Lock2");
        Assert.False(Child<Animation>(door, "Lock2").isPlaying);
        Assert.Equal("key_red", slots[0].SlotKey_name);
        // Clicking Lock1 right after uses the key already chosen from slot0.
        Player.Click("Lock1");
        Player.Click("slot1");
        Player.Click("Lock2");
        Player.Click("slot2");
        Player.Click("Lock3");
        // key_blue is picked up after the first three are used and lands in slot0 again.
        Player.Click("key_blue");
        Player.Click("slot0");
        Player.Click("Lock4");
        Assert.True(Child<Animation>(door, "Lock4").isPlaying);
        // Once all four locks are open, every slot is back to default.
        Assert.All(slots, slot => Assert.Equal("default", slot.SlotKey_name));
        Player.Click("Door");
        Assert.True(Opening(Child<BaseButton>(door, "Door")));
    }

    [Fact]
    public void GUI_Door_42_LitTorchesOnTheirSlotsOpenTheDoorAndSlotsTwoAndThreeMirror()
    {
        GameObject prefab = Prefab();
        GUI_Door_42 script = prefab.AddComponent<GUI_Door_42>();
        script.Door = Scene.Door(prefab, 0, 150);
        script.Door.ButtonOpen = false;
        script.cand = Scene.Obj("cand", prefab, -250, 200);
        List<GameObject> slots = new List<GameObject>();
        // The slots sit at x -240, -80, 80 and 240 on row -100.
        for (int i = 0; i < 4; i++) slots.Add(Scene.Obj("s" + i, prefab, -240 + 160 * i, -100));
        for (int i = 1; i <= 4; i++)
        {
            // The holders start at x -200, -70, 60 and 190 on row -300.
            Drag_Object_Listner holder = Holder("hold" + i, prefab, -330 + 130 * i, -300);
            holder.tempGOs = slots;
            // All four flags start as true.
            holder.tempGOs_bool = new List<bool> { true, true, true, true };
            Set(script, "Fire_hold" + i, holder);
            Set(script, "Fire_hold" + i + "_image", holder.transform.GetChild(0).GetComponent<UISprite>());
            Set(script, "_animation" + i, Anim(Scene.Obj("fire" + i, holder.gameObject, 0, 40), false));
        }
        GameObject door = Load(prefab);
        BaseButton leaf = Child<BaseButton>(door, "Door");

        // Each holder is brought to 100 below the candle at -250, 200, which lights it.
        for (int i = 1; i <= 4; i++) DragTo(Child(door, "hold" + i), -250, 100);
        Assert.True(Child(door, "fire4").activeSelf);
        DragTo(Child(door, "hold1"), -240, -100);
        DragTo(Child(door, "hold2"), -80, -100);
        // With three torches on the first three slots, the door stays shut. The torch on the slot
        // at x 80 shows a mirrored sprite.
        DragTo(Child(door, "hold3"), 80, -100);
        Assert.False(Opening(leaf));
        Assert.True(Child(door, "hold3_sprite").transform.localScale.x < 0);
        // hold3 is moved off, hold4 is put on the slot at 80, and hold3 goes to the slot at 240.
        // The door opens, hold3 is still mirrored, and hold1 is not.
        DragTo(Child(door, "hold3"), 0, -300);
        DragTo(Child(door, "hold4"), 80, -100);
        DragTo(Child(door, "hold3"), 240, -100);
        Assert.True(Opening(leaf));
        Assert.True(Child(door, "hold3_sprite").transform.localScale.x < 0);
        Assert.True(Child(door, "hold1_sprite").transform.localScale.x > 0);
    }

    [Fact]
    public void GUI_Door_43_HandlerKeyBreaksTheBox()
    {
        GameObject prefab = Prefab();
        GUI_Door_43 script = prefab.AddComponent<GUI_Door_43>();
        script.Door = Scene.Door(prefab, 0, 150);
        script.Box = Scene.Button("Box", prefab, 0, -200, BaseButton.ButtonType.Default, 150);
        script._sprite = script.Box.transform.GetChild(0).gameObject;
        // Parts is added to as given, with three hidden shards.
        for (int i = 0; i < 3; i++) script.Parts.Add(Part("part" + i, script.Box.gameObject));
        Scene.Button("key_handler", prefab, 200, -250, BaseButton.ButtonType.Key);
        GameObject door = Load(prefab);

        // Without the key, clicking the box leaves its picture on.
        Player.Click("Box");
        Assert.True(Child(door, "Box_sprite").activeSelf);
        Player.Click("key_handler");
        Player.Click("slot0");
        // After key_handler is used, the click hides the picture, plays a shard, and turns off the
        // box collider.
        Player.Click("Box");
        Assert.False(Child(door, "Box_sprite").activeSelf);
        Assert.True(Child<Animation>(door, "part2").isPlaying);
        Assert.False(Child<BoxCollider>(door, "Box").enabled);
    }

    [Fact]
    public void GUI_Door_44_TapsPushTheBoxOffItsEndThenItFallsAndBreaksOnce()
    {
        GameObject prefab = Prefab();
        prefab.AddComponent<GUI_Door_44>().Box = TapBox(prefab, -150, 100, 100);
        GameObject door = Load(prefab);
        GameObject box = Child(door, "Box");

        // Four taps move the box from x -150 to 50.
        for (int i = 0; i < 4; i++) Player.Click(box);
        EngineHost.Run(1f);
        Assert.Equal(new Vector3(50, 100, 0), box.transform.localPosition);
        // The fifth tap reaches endX 100. Within a second the box falls to y -300, its picture is
        // gone, and the shard plays for under another second.
        Player.Click(box);
        EngineHost.Run(1f);
        Assert.Equal(-300, box.transform.localPosition.y);
        Assert.False(Child(door, "Box_sprite").activeSelf);
        Assert.True(Child<Animation>(door, "box_part").isPlaying);
        EngineHost.Run(1f);
        Assert.False(Child<Animation>(door, "box_part").isPlaying);
    }

    [Fact]
    public void GUI_Door_45_LeverLiftsThePlatformOnceAndTheBoxBreaksWhenItIsDown()
    {
        GameObject prefab = Prefab();
        GUI_Door_45 script = prefab.AddComponent<GUI_Door_45>();
        script.parentUP = Scene.Obj("platform", prefab, 150, 50);
        script.Mass = Scene.Sprite("Mass", prefab, "mass", 150, -200).gameObject;
        GameObject link = Scene.Button("Link", prefab, 150, -100).gameObject;
        Draggable(link);
        script.Link = link.AddComponent<DragLink>();
        // The link runs from y -100 to -200.
        script.Link.Start_pos = new Vector2(150, -100);
        script.Link.End_pos = new Vector2(150, -200);
        script.Link.speed = 5;
        script.Lever = Scene.Button("Lever", prefab, -200, 200);
        Anim(script.Lever.gameObject);
        script.Box = TapBox(prefab, -250, -250, -50);
        GameObject door = Load(prefab);
        Transform platform = Child(door, "platform").transform;

        // The drag aims past End_pos, at y -250. Afterwards Mass is parented to the platform.
        DragTo(Child(door, "Link"), 150, -250);
        Assert.Same(platform, Child(door, "Mass").transform.parent);
        // Two quick clicks still give a single rise. After 47 frames the platform is 470 up at
        // 520, and a second later it is back at 50.
        Player.Click("Lever");
        Player.Click("Lever");
        Frames(47);
        Assert.Equal(520, platform.localPosition.y);
        Assert.True(Child<SpriteAnimation>(door, "Lever").Revers);
        EngineHost.Run(1f);
        Assert.Equal(50, platform.localPosition.y);
        // From x -250, four taps reach endX -50 and break the box.
        for (int i = 0; i < 4; i++) Player.Click("Box");
        Assert.False(Child(door, "Box_sprite").activeSelf);
        Assert.True(Child<Animation>(door, "box_part").isPlaying);
    }

    [Fact]
    public void GUI_Door_46_EachSwingOutBreaksOnePartThenTheKeyFalls()
    {
        GameObject prefab = Prefab();
        GUI_Door_46 script = prefab.AddComponent<GUI_Door_46>();
        script.parent1 = Scene.Obj("hammer", prefab);
        script.Box = Scene.Obj("Box", prefab, 0, -50).AddComponent<ObjectDestroy>();
        script.Main_part = Scene.Sprite("box_main", script.Box.gameObject, "box").gameObject;
        script.Box.Main_parts = script.Main_part;
        script.Box.Parts = new List<GameObject> { Part("part1", script.Box.gameObject), Part("part2", script.Box.gameObject) };
        script.key = Scene.Button("key46", script.Main_part, 40, 0, BaseButton.ButtonType.Key).gameObject;
        GameObject door = Load(prefab);

        // Half tilt shows only the first part after ten frames.
        Player.Tilt(0.5f, 0);
        Frames(10);
        Assert.True(Child(door, "part1").activeSelf);
        Assert.False(Child(door, "part2").activeSelf);
        // Swinging both ways hides the main part.
        foreach (float x in new[] { -0.3f, -0.5f, 0.3f, 0.5f }) Player.Tilt(x, 0);
        Assert.False(Child(door, "box_main").activeSelf);
        Frames(5);
        // The key, a child of the main part, falls to -150 within five frames. The Box object
        // hides a second later.
        Assert.Equal(-150, Child(door, "key46").transform.localPosition.y);
        Assert.True(Child(door, "Box").activeSelf);
        EngineHost.Run(1f);
        Assert.False(Child(door, "Box").activeSelf);
    }

    [Fact]
    public void GUI_Door_47_FireAtTheBoxBurnsItThenTheKeyOpensAndFalls()
    {
        GameObject prefab = Prefab();
        GUI_Door_47 script = prefab.AddComponent<GUI_Door_47>();
        script.Box = Anim(Scene.Obj("Box", prefab));
        script.Key = Scene.Button("key47", prefab, 0, 150, BaseButton.ButtonType.Key);
        script.Key.ButtonOpen = false;
        script.Fire = Holder("Fire", prefab, 200, -250).gameObject;
        GameObject door = Load(prefab);
        BaseButton key = Child<BaseButton>(door, "key47");

        // The fire held 100 right of the box does not free the key after a second.
        DragTo(Child(door, "Fire"), 100, 0);
        EngineHost.Run(1f);
        Assert.False(key.ButtonOpen);
        // On the box, within 1.5 seconds the box shows frame c, the key falls to -150, and
        // clicking it puts key47 in slot0.
        DragTo(Child(door, "Fire"), 0, 0);
        EngineHost.Run(1.5f);
        Assert.Equal("c", Child<UISprite>(door, "Box").spriteName);
        Assert.Equal(-150, key.transform.localPosition.y);
        Player.Click("key47");
        Assert.Equal("key47", GUI_Ingame.Instance.slots[0].SlotKey_name);
    }

    [Fact]
    public void GUI_Door_48_FullTiltPutsTheFireOutAndTheKeyFallsOnceTheCountIsUp()
    {
        GameObject prefab = Prefab();
        GUI_Door_48 script = prefab.AddComponent<GUI_Door_48>();
        script.Fire = Scene.Sprite("Fire", prefab, "fire_out", 0, -100);
        script.Fire.gameObject.SetActive(false);
        script.fire_animation = Anim(Scene.Obj("fire", prefab, 0, -100));
        // The flame plays on its own and loops.
        script.fire_animation.Auto_Play = script.fire_animation.Repeat = true;
        script.Key = Scene.Button("key48", prefab, 0, 150, BaseButton.ButtonType.Key);
        script.Key.ButtonOpen = false;
        GameObject door = Load(prefab);
        BaseButton key = Child<BaseButton>(door, "key48");

        // A tilt of 0.6 leaves the fire burning and the key locked.
        Player.Tilt(0.6f, 0);
        Assert.True(Child(door, "fire").activeSelf);
        Assert.False(key.ButtonOpen);
        // Full tilt swaps the flame for the burnt-out sprite and unlocks the key.
        Player.Tilt(1, 0);
        Assert.False(Child(door, "fire").activeSelf);
        Assert.True(Child(door, "Fire").activeSelf);
        Assert.True(key.ButtonOpen);
        // The key stays at 150 until PublicCount is set to 1, then falls to -150 within a second.
        EngineHost.Run(1f);
        Assert.Equal(150, key.transform.localPosition.y);
        GUI_Ingame.Instance.PublicCount = 1;
        EngineHost.Run(1f);
        Assert.Equal(-150, key.transform.localPosition.y);
    }

    [Fact]
    public void GUI_Door_49_TorchLightsAtTheMarkerAndTheWoodStaysInItsTrack()
    {
        GameObject prefab = Prefab();
        GUI_Door_49 script = prefab.AddComponent<GUI_Door_49>();
        script.Fire_hold1 = Holder("hold1", prefab, 200, -250);
        script._animation1 = Anim(Scene.Obj("fire1", script.Fire_hold1.gameObject, 0, 40), false);
        script.det = Scene.Obj("det", prefab, -200, 100);
        script.Wood = Draggable(Scene.Button("Wood", prefab, 100, -150).gameObject);
        // The scale has a zero x, and the wood's x stays at 100 while it moves.
        script.Wood.scale = new Vector3(0, 1, 0);
        GameObject door = Load(prefab);
        GameObject wood = Child(door, "Wood");

        // 200 right of the marker at -200, 100, the torch stays unlit. 100 below the marker, it
        // lights.
        DragTo(Child(door, "hold1"), 0, 100);
        Assert.False(Child(door, "fire1").activeSelf);
        DragTo(Child(door, "hold1"), -200, 0);
        Assert.True(Child<SpriteAnimation>(door, "fire1").Auto_Play);
        // Dragged up 300 from -150, the wood stops at -65. Dragged down 400, it stops at -270.
        Player.Drag(wood, 0, 300);
        Assert.Equal(new Vector3(100, -65, 0), wood.transform.localPosition);
        Player.Drag(wood, 0, -400);
        Assert.Equal(-270, wood.transform.localPosition.y);
    }

    [Fact]
    public void IceDestroy_TorchAtTheIceMeltsItStepByStepUntilBothHide()
    {
        GameObject prefab = Prefab();
        IceDestroy melt = Scene.Obj("IceMelt", prefab).AddComponent<IceDestroy>();
        melt.ice = Scene.Sprite("ice", prefab, "ice", 0, 100);
        // The ice starts at a scale of 150 and full alpha.
        melt.ice.transform.localScale = new Vector3(150, 150, 1);
        melt.Des = Scene.Button("torch", prefab, 200, -250).gameObject;
        Draggable(melt.Des);
        melt.Destoy_object = Anim(Scene.Obj("flame", melt.Des, 0, 40));
        GameObject door = Load(prefab);
        UISprite ice = Child<UISprite>(door, "ice");

        // The torch 110 below the ice leaves it untouched after a second.
        DragTo(Child(door, "torch"), 0, -10);
        EngineHost.Run(1f);
        Assert.Equal(1f, ice.alpha);
        // 50 below the ice, the first step sets alpha to 0.9 and scale to 140 at once. After 16
        // more frames, alpha is 0.8.
        DragTo(Child(door, "torch"), 0, 50);
        Assert.Equal(0.9f, ice.alpha, 3);
        Assert.Equal(140, ice.transform.localScale.x);
        Frames(16);
        Assert.Equal(0.8f, ice.alpha, 3);
        // After six more seconds, both the ice and the IceMelt object are hidden.
        EngineHost.Run(6f);
        Assert.False(Child(door, "ice").activeSelf);
        Assert.False(Child(door, "IceMelt").activeSelf);
    }
}
