/*
 * Tests the game's screens and menus from a fresh scene that starts on the menu. PlayerPrefs
 * EndLevel sets how far the player has come. Player clicks, taps, drags, keys and GUI buttons
 * drive each flow. Output captures what the game prints for platform calls such as opening a link,
 * quitting or a store purchase. The flows covered are the level screen and its paging, key slots,
 * the Escape dialogs, interface sizing, a separately built DragLevel picker, and the plugin
 * lifecycle run through Program.Main.
 */
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    /// <summary>
    /// Screens are found by name through the loader, whether active or not.
    /// </summary>
    static GameObject Screen(string name) { return ScreenLoader.instance.GetScreen(name); }

    static AudioSource Music { get { return SoundManager.Instance.Music; } }

    [Fact]
    public void StartShowsTheMenuAloneWithItsMusic()
    {
        Assert.True(Screen("menu").activeSelf);
        foreach (string name in new[] { "levels", "ingame", "quit", "open" }) Assert.False(Screen(name).activeSelf);
        Assert.Equal("menu_music", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void PlayShowsTheFurthestLevelOpened()
    {
        // With EndLevel 2, Play must load a clone of door_2 and show 2 in the level label.
        PlayerPrefs.SetInt("EndLevel", 2);
        Player.Click("Play");
        Assert.True(Screen("ingame").activeSelf);
        Assert.False(Screen("menu").activeSelf);
        Assert.Equal("door_2(Clone)", LevelManager.Instance.DoorsAction.name);
        Assert.Equal("2", GUI_Ingame.Instance.LevelCount.text);
        Assert.Equal("ingame_music", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void LevelScreenShowsEveryLevelOpenUpToTheEndLevelAndBackReturnsToTheMenu()
    {
        // With EndLevel 2, buttons 1_1 to 1_3 exist and 1_4 does not. Level 1 is checked, level 2
        // is open but unchecked, and level 3 is locked with its number hidden.
        PlayerPrefs.SetInt("EndLevel", 2);
        Player.Click("Level");
        Assert.True(Screen("levels").activeSelf);
        LevelButton one = GameObject.Find("1_1").GetComponent<LevelButton>();
        LevelButton two = GameObject.Find("1_2").GetComponent<LevelButton>();
        LevelButton three = GameObject.Find("1_3").GetComponent<LevelButton>();
        Assert.Null(GameObject.Find("1_4"));
        Assert.True(one.ButtonOpen && one.Check.enabled && !one.Lock.enabled);
        Assert.Equal("1", one.Count_label.text);
        Assert.True(two.ButtonOpen && !two.Check.enabled);
        Assert.Equal("2", two.Count_label.text);
        Assert.True(!three.ButtonOpen && three.Lock.enabled && !three.Count_label.enabled && !three.Check.enabled);
        // The second button stands at x 120.
        Assert.Equal(new Vector3(120, 0, 0), two.transform.localPosition);

        Player.Click("Back");
        Assert.True(Screen("menu").activeSelf);
        Player.Click("Play");
        // LevelChange inside the game returns to the level screen and hides the game.
        Player.Click("LevelChange");
        Assert.True(Screen("levels").activeSelf);
        Assert.False(Screen("ingame").activeSelf);
    }

    [Fact]
    public void NextPrevAndASwipePageTheLevelScreenWithItsCirclesAndArrows()
    {
        Player.Click("Level");
        GUI_LevelDrag pages = Screen("levels").GetComponent<GUI_LevelDrag>();
        // One Next moves to page 1. Its circle takes circle_page01, the old one goes back to
        // circle_page02, and the previous arrow shows its back sprite.
        Player.Click("Next");
        EngineHost.Run(1f);
        Assert.Equal("circle_page01", pages.circles[1].spriteName);
        Assert.Equal("circle_page02", pages.circles[0].spriteName);
        Assert.Equal("back", pages.Pred_img.spriteName);
        Assert.InRange(pages.screens[1].transform.localPosition.x, -1, 1);
        Player.Click("Next");
        EngineHost.Run(1f);
        Player.Click("Next");
        EngineHost.Run(1f);
        // After three Nexts the last page, index 3, is lit and the forward arrow shows
        // forward_tap.
        Assert.Equal("forward_tap", pages.Next_img.spriteName);
        Assert.Equal("circle_page01", pages.circles[3].spriteName);
        Player.Click("Prev");
        EngineHost.Run(1f);
        Assert.Equal("circle_page01", pages.circles[2].spriteName);

        // A 200-unit swipe left leaves page 2 in place. The 400-unit swipe right then settles on
        // page 1.
        Player.Drag("swipe", -200, 0);
        EngineHost.Run(1f);
        Assert.Equal("circle_page01", pages.circles[2].spriteName);
        Assert.InRange(pages.screens[2].transform.localPosition.x, -1, 1);
        Player.Drag("swipe", 400, 0);
        EngineHost.Run(1f);
        Assert.Equal("circle_page01", pages.circles[1].spriteName);
        Assert.InRange(pages.screens[1].transform.localPosition.x, -1, 1);
    }

    [Fact]
    public void ClickAndTapOnAnOpenLevelButtonLoadTheLevelALockedOneDoesNothing()
    {
        PlayerPrefs.SetInt("EndLevel", 2);
        Player.Click("Level");
        // Clicking locked level 3 keeps the level screen. Clicking open level 2 loads it.
        Player.Click("1_3");
        Assert.True(Screen("levels").activeSelf);
        Player.Click("1_2");
        Assert.True(Screen("ingame").activeSelf);
        Assert.Equal(2, LevelManager.Instance.LevelCount);

        Player.Click("LevelChange");
        GameObject one = GameObject.Find("1_1");
        // After RegistrateClickListener(null), a raw screen tap on button 1_1 must still load
        // level 1.
        one.GetComponent<LevelButton>().RegistrateClickListener(null);
        Vector3 at = Player.ScreenPoint(one);
        Player.Tap(at.x, at.y);
        Assert.True(Screen("ingame").activeSelf);
        Assert.Equal(1, LevelManager.Instance.LevelCount);
    }

    [Fact]
    public void MenuMoreOpensTheMarketLink()
    {
        // More prints an Application.OpenURL call carrying the store link.
        Assert.Contains("Application.OpenURL(market://details?id=it.alvera.bubble)", Output(() => Player.Click("More")));
    }

    [Fact]
    public void SkipBuysThePackUnpaidAndOnlyAPaidPackLoadsTheNextLevel()
    {
        Player.Click("Play");
        // Skip prints an unpaid purchase and stays on level 1. A purchase callback for another
        // item changes nothing, and only PACK1 moves on to level 2.
        Assert.Contains("not completed (unpaid)", Output(() => Player.Click("Skip")));
        EngineHost.Run(1f);
        Assert.Equal(1, LevelManager.Instance.LevelCount);
        GUI_Ingame.Instance.onMarketPurchase(new PurchasableVirtualItem("other_item"), "", null);
        Assert.Equal(1, LevelManager.Instance.LevelCount);
        GUI_Ingame.Instance.onMarketPurchase(SoomlaIntegration.PACK1, "", null);
        Assert.Equal(2, LevelManager.Instance.LevelCount);
    }

    [Fact]
    public void KeysFillTheSlotsAndTheSelectedSlotsKeyOpensItsDoor()
    {
        GameObject prefab = Prefab();
        // The door opens only with key k2. The four keys have empty key codes, and the slots show
        // their names.
        Scene.Door(prefab, 0, 100).KeyCodeOpen = "k2";
        for (int i = 1; i <= 4; i++) Scene.Button("k" + i, prefab, -260 + 130 * i, -250, BaseButton.ButtonType.Key)._KeyCode = "";
        GameObject door = Load(prefab);
        BaseButton[] slots = GUI_Ingame.Instance.slots.ToArray();

        // Clicking an empty slot keeps the plain slot sprite and selects no key code.
        Player.Click("slot0");
        Assert.Equal("inv_slot", slots[0]._sprite_slot.spriteName);
        Assert.True(string.IsNullOrEmpty(GUI_Ingame.Instance.ActionSlot_keyCode));
        for (int i = 1; i <= 4; i++) Player.Click("k" + i);
        Assert.Null(Child(door, "k1"));
        // After four pickups into the three slots, k1 is gone from the door and slot 0 holds k4,
        // followed by k2 and k3.
        Assert.Equal(new[] { "k4", "k2", "k3" }, System.Array.ConvertAll(slots, s => s.SlotKey_name));
        Assert.True(slots[0].SlotKeySprite_Slot.enabled);
        Assert.Equal("k4", slots[0].SlotKeySprite_Slot.spriteName);

        BaseButton leaf = Child<BaseButton>(door, "Door");
        Player.Click("Door");
        // With k3 selected, the door stays shut.
        Player.Click("slot2");
        Player.Click("Door");
        Assert.False(Opening(leaf));
        // Selecting slot 1 clears the selection on slot 2. Clicking slot 1 again deselects it and
        // leaves an empty key code.
        Player.Click("slot1");
        Assert.Equal("inv_slot", slots[2]._sprite_slot.spriteName);
        Assert.Equal("inv_slot_select", slots[1]._sprite_slot.spriteName);
        Player.Click("slot1");
        Assert.Equal("", GUI_Ingame.Instance.ActionSlot_keyCode);
        Player.Click("Door");
        Assert.False(Opening(leaf));
        // Selecting k2 a third time and tapping the door starts it opening.
        Player.Click("slot1");
        Player.Click("Door");
        Assert.True(Opening(leaf));
    }

    [Fact]
    public void EscapeOnTheMenuAsksToQuit()
    {
        // Escape opens the quit dialog and closes it again. No closes it too, and Yes prints
        // Application.Quit().
        Player.Key(KeyCode.Escape);
        Assert.True(Screen("quit").activeSelf);
        Player.Key(KeyCode.Escape);
        Assert.False(Screen("quit").activeSelf);
        Player.Key(KeyCode.Escape);
        Player.Click("No");
        Assert.False(Screen("quit").activeSelf);
        Player.Key(KeyCode.Escape);
        Assert.Contains("Application.Quit()", Output(() => Player.Click("Yes")));
    }

    [Fact]
    public void EscapeInTheGameOpensTheDialogWhoseFriendButtonPrintsTheDoorPicture()
    {
        Player.Click("Play");
        LevelManager.Instance.LoadLevel(3);
        Player.Key(KeyCode.Escape);
        Assert.True(Screen("open").activeSelf);
        // In level 3, Friend prints a text with the door_03 picture address and closes the dialog.
        // Close and a second Escape also close it, and the game screen stays active.
        Assert.Contains("2http://cdn.example/doors/door_03.jpg", Output(() => Player.Click("Friend")));
        Assert.False(Screen("open").activeSelf);
        Player.Key(KeyCode.Escape);
        Player.Click("Close");
        Assert.False(Screen("open").activeSelf);
        Player.Key(KeyCode.Escape);
        Player.Key(KeyCode.Escape);
        Assert.False(Screen("open").activeSelf);
        Assert.True(Screen("ingame").activeSelf);
    }

    [Fact]
    public void RootDebugButtonsResizeTheInterface()
    {
        Player.Gui("Dec Size By 20px");
        // Decreasing by 20 gives a height of 980. At the default screen size, Tune Size keeps it.
        Assert.Equal(980, UIRoot.list[0].manualHeight);
        Player.Gui("Tune Size");
        Assert.Equal(980, UIRoot.list[0].manualHeight);
        UnityEngine.Screen.width = 480;
        UnityEngine.Screen.height = 800;
        Player.Gui("Tune Size");
        // At 480 × 800 the height becomes 1066, which matches 640 × 800 / 480 = 1066.7 cut to an
        // integer. Scale then sets the game screen's scale to 0.9.
        Assert.Equal(1066, UIRoot.list[0].manualHeight);
        Player.Gui("Scale");
        Assert.InRange(Scene.Ingame.transform.localScale.x, 0.899f, 0.901f);
    }

    [Fact]
    public void AlignerAndStretcherFollowTheScreenInUIRootUnits()
    {
        Player.Click("Play");
        Transform label = GUI_Ingame.Instance.LevelCount.transform;
        Transform bar = GUI_Ingame.Instance.Shadow.transform;
        Assert.Equal(new Vector3(0, 430, 0), label.localPosition);
        Assert.Equal(640, bar.localScale.x);
        UnityEngine.Screen.width = 480;
        UnityEngine.Screen.height = 800;
        Scene.UIRoot.manualHeight = 1200;
        EngineHost.Frame();
        // In UIRoot units the screen is now 1200 × 480 / 800 = 720 wide, which becomes the bar's x
        // scale. The label keeps its 50-unit gap below the top: 600 - 50 = 550, as 480 - 50 = 430
        // before.
        Assert.Equal(new Vector3(0, 550, 0), label.localPosition);
        Assert.Equal(720, bar.localScale.x);
    }

    [Fact]
    public void DragLevelSettlesOnTheNearerPageScrollsByButtonsAndLoadsATappedLevel()
    {
        // The menu is hidden so drags and taps reach the picker built here. The picker has three
        // page targets, a 640 × 960 drag area, circles, arrows and two level buttons.
        Screen("menu").SetActive(false);
        GameObject picker = Scene.Obj("picker", Scene.UIRoot.gameObject);
        DragLevel drag = picker.AddComponent<DragLevel>();
        drag.target1 = Scene.Obj("target1", picker);
        drag.target2 = Scene.Obj("target2", picker);
        drag.target3 = Scene.Obj("target3", picker);
        GameObject area = Scene.Obj("area", picker);
        area.AddComponent<BoxCollider>().size = new Vector3(640, 960, 0);
        drag._drag_object = area.AddComponent<UIDragObject>();
        drag._drag_object.target = drag.target1.transform;
        drag.circle1 = Scene.Sprite("c1", picker, "");
        drag.circle2 = Scene.Sprite("c2", picker, "");
        drag.Pred_img = Scene.Sprite("p", picker, "");
        drag.Next_img = Scene.Sprite("n", picker, "");
        drag.Pred_img_btn = drag.Pred_img.gameObject.AddComponent<UIImageButton>();
        drag.Next_img_btn = drag.Next_img.gameObject.AddComponent<UIImageButton>();
        LevelButton[] buttons = new LevelButton[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject b = Scene.Obj("lb" + i, drag.target1, 150 * i, 200);
            b.transform.localPosition = new Vector3(150 * i, 200, -10);
            // The level buttons are on layer 9, tagged level_btn, at z -10, and worth level 2.
            // Only the first is open.
            b.layer = 9;
            b.tag = "level_btn";
            b.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0);
            buttons[i] = b.AddComponent<LevelButton>();
            buttons[i].LevelCount_btn = 2;
            buttons[i].ButtonOpen = i == 0;
        }
        EngineHost.Frame();

        // A 200-unit drag settles back on page 0. A 400-unit drag moves one page, to target1 at
        // -640, with target2 at 0.
        Player.Drag(area, -200, 0);
        EngineHost.Run(1f);
        Assert.InRange(drag.target1.transform.localPosition.x, -1, 0);
        Player.Drag(area, -400, 0);
        EngineHost.Run(1f);
        Assert.InRange(drag.target1.transform.localPosition.x, -641, -639);
        Assert.Equal(0, drag.target2.transform.localPosition.x, 0);
        // Pred and Next slide a whole page back and forth and light the matching circle.
        drag.Pred();
        EngineHost.Run(1f);
        Assert.InRange(drag.target1.transform.localPosition.x, -1, 0);
        Assert.Equal("circle_page01", drag.circle1.spriteName);
        drag.Next();
        EngineHost.Run(1f);
        Assert.Equal(-640, drag.target1.transform.localPosition.x, 0);
        Assert.Equal("circle_page01", drag.circle2.spriteName);
        drag.Pred();
        EngineHost.Run(1f);

        foreach (LevelButton b in buttons) b.RegistrateClickListener(null);
        Vector3 locked = Player.ScreenPoint(buttons[1].gameObject);
        // Tapping the locked button loads nothing. The open one loads its level 2 and shows the
        // game screen.
        Player.Tap(locked.x, locked.y);
        Assert.Null(LevelManager.Instance.DoorsAction);
        Vector3 open = Player.ScreenPoint(buttons[0].gameObject);
        Player.Tap(open.x, open.y);
        Assert.Equal(2, LevelManager.Instance.LevelCount);
        Assert.True(Screen("ingame").activeSelf);
    }

    [Fact]
    public void TheExamplesPluginGetsStartPauseResumeAndQuitFromTheCommands()
    {
        // The engine is reset before Program.Main runs its own session.
        EngineHost.Reset();
        TextReader input = System.Console.In;
        // The scripted commands wait, pause, resume and quit must reach the plugin as Start,
        // pause, unpause and quit, in that order. Standard input is restored even if Main throws.
        System.Console.SetIn(new StringReader("wait 0.2\npause\nresume\nquit\n"));
        try { Output(Program.Main); }
        finally { System.Console.SetIn(input); }
        ExamplePlugin plugin = (ExamplePlugin)Object.FindObjectOfType(typeof(ExamplePlugin));
        Assert.Equal(new[] { PluginEvent.Start, PluginEvent.OnAppPause, PluginEvent.OnAppUnPause, PluginEvent.OnAppQuit }, plugin.Received);
    }
}
