// The host's part of the start: builds in code the scene that Unity would load, each object
// configured before it is activated. Its building blocks are used by the tests too.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build returns these three handles: Prefabs is the root of the level templates, Ingame is the
/// in-game screen and UIRoot is the UI root's component.
/// </summary>
public class Scene
{
    public GameObject Prefabs;
    public GameObject Ingame;
    public UIRoot UIRoot;

    // A new object under parent at (x, y); a root object starts inactive, until Build wakes it.
    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Only root objects are switched off; a child follows its parent's activity. Position and
        // scale are set after the parent is assigned, so both are relative to the parent:
        // Obj("Play", menu, 0, 100) sits 100 units above the menu's origin.
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
    {
        UISprite sprite = Obj(name, parent, x, y).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    // A button with a collider of size x size and its picture as first child.
    public static BaseButton Button(string name, GameObject parent, float x, float y, BaseButton.ButtonType type = BaseButton.ButtonType.Default, float size = 100)
    {
        GameObject go = Obj(name, parent, x, y);
        // The box is flat (z size 0), and the raycast tests only whether the ray's x and y fall
        // inside it. So a button of size 100 catches touches within 50 units of its center on each
        // axis.
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 0);
        BaseButton button = go.AddComponent<BaseButton>();
        button._buttonType = type;
        // The picture child is named after the button and shows a sprite of that name. As first
        // child, it is what Door, the level screen and the slots fetch with GetChild(0).
        Sprite(name + "_sprite", go, name);
        return button;
    }

    // A door: its leaf (the first child) has the animation that OpenDoor plays.
    public static BaseButton Door(GameObject parent, float x = 0, float y = 0)
    {
        BaseButton door = Button("Door", parent, x, y, BaseButton.ButtonType.Door, 300);
        // The animation sits on the picture child (the leaf), not on the button object. The door's
        // collider is 300 units wide.
        door.transform.GetChild(0).gameObject.AddComponent<Animation>();
        return door;
    }

    public static Scene Build()
    {
        Scene scene = new Scene();
        GameObject managers = Obj("LevelManager", null);
        LevelManager levels = managers.AddComponent<LevelManager>();
        GameObject loaderObject = Obj("ScreenLoader", null);
        ScreenLoader loader = loaderObject.AddComponent<ScreenLoader>();
        GameObject screenManager = Obj("ScreenManager", null);
        screenManager.AddComponent<ScreenManager>();
        GameObject soundObject = Obj("SoundManager", null);
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        // The clips carry only names, which AudioSource.Play logs.
        sound.Music = soundObject.AddComponent<AudioSource>();
        sound.MenuClip = new AudioClip { name = "menu_music" };
        sound.IngameClip = new AudioClip { name = "ingame_music" };
        GameObject date = Obj("DateGame", null);
        date.AddComponent<DateGame>();

        GameObject root = Obj("UIRoot", null);
        scene.UIRoot = root.AddComponent<UIRoot>();
        // Root's IngameElement field is set by reflection further down, once the in-game screen
        // exists.
        Root debug = root.AddComponent<Root>();
        GameObject cam = Obj("Camera", root);
        // Depth decides which collider takes a touch: the raycast runs from the camera's plane
        // along +z and picks the box with the smallest z ahead. Here the camera is at -100,
        // AntiClick at -50, the dialogs at -20, buttons at 0 and the swipe area at +10.
        cam.transform.localPosition = new Vector3(0, 0, -100);
        cam.tag = "MainCamera";
        // With orthographicSize 1 the camera shows 2 world units of height. UIRoot scales by
        // 2/960, so 960 UI units fill a 960-pixel screen: one unit per pixel at the default screen
        // size.
        cam.AddComponent<Camera>().orthographicSize = 1;
        levels.AntiClick = Obj("AntiClick", root);
        levels.AntiClick.transform.localPosition = new Vector3(0, 0, -50);
        // At 2000 by 2000 and z -50, an active AntiClick covers the whole screen in front of every
        // button and dialog, taking all touches. It starts switched off.
        levels.AntiClick.AddComponent<BoxCollider>().size = new Vector3(2000, 2000, 0);
        levels.AntiClick.SetActive(false);

        GameObject menu = Obj("menu", root);
        GUI_Menu guiMenu = menu.AddComponent<GUI_Menu>();
        guiMenu.Play = Button("Play", menu, 0, 100, BaseButton.ButtonType.Default, 200);
        guiMenu.Level = Button("Level", menu, 0, -100, BaseButton.ButtonType.Default, 150);
        guiMenu.More = Button("More", menu, 0, -300);

        scene.Prefabs = Obj("Prefabs", null);
        GameObject levelButton = Obj("level_btn", scene.Prefabs);
        levelButton.layer = 9;
        levelButton.tag = "level_btn";
        levelButton.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0);
        LevelButton prefab = levelButton.AddComponent<LevelButton>();
        prefab.Lock = Sprite("Lock", levelButton, "lock");
        // The check mark is offset 30 right and 30 down on each level button; the count label
        // starts empty.
        prefab.Check = Sprite("Check", levelButton, "check", 30, -30);
        prefab.Count_label = Label("Count_label", levelButton, "");

        GameObject levelScreen = Obj("levels", root);
        GUI_ChangeLevel change = levelScreen.AddComponent<GUI_ChangeLevel>();
        GUI_LevelDrag pages = levelScreen.AddComponent<GUI_LevelDrag>();
        change._level_drag = pages;
        change.Level_btn_prefab = levelButton;
        GameObject swipe = Obj("swipe", levelScreen);
        // At z 10 the swipe area lies behind the level screen's buttons, so they take touches
        // first. At 640 by 960 it covers the rest of a default screen.
        swipe.transform.localPosition = new Vector3(0, 0, 10);
        swipe.AddComponent<BoxCollider>().size = new Vector3(640, 960, 0);
        pages._drag = swipe.AddComponent<UIDragObject>();
        // Scale (1, 0, 0) keeps only the x part of each drag delta, so pages move sideways only.
        pages._drag.scale = new Vector3(1, 0, 0);
        pages.screens = new List<GameObject>();
        pages.circles = new List<UISprite>();
        List<UIGrid> grids = new List<UIGrid>();
        for (int i = 0; i < 4; i++)
        {
            // Pages lie one screen width (640) apart. In each grid, child k goes to column k % 5
            // and row k / 5 in 120-unit cells; child 7 lands at (240, -120) from the grid, which
            // is (0, 180) on the page.
            GameObject page = Obj("page" + (i + 1), levelScreen, 640 * i, 0);
            pages.screens.Add(page);
            UIGrid grid = Obj("grid", page, -240, 300).AddComponent<UIGrid>();
            grid.maxPerLine = 5;
            grid.cellWidth = grid.cellHeight = 120;
            grids.Add(grid);
            // The page circles sit at x -90, -30, 30 and 90, at y -330.
            pages.circles.Add(Sprite("circle" + (i + 1), levelScreen, "circle_page02", -90 + 60 * i, -330));
        }
        // This ties page1 to grid, page2 to grid_next, page3 to grid_pred and page4 to grid_new.
        change.grid = grids[0];
        change.grid_next = grids[1];
        change.grid_pred = grids[2];
        change.grid_new = grids[3];
        change.Prev = Button("Prev", levelScreen, -250, -420);
        change.Next = Button("Next", levelScreen, 250, -420);
        change.Back = Button("Back", levelScreen, 0, -420);
        pages.Pred_img = (UISprite)change.Prev.transform.GetChild(0).GetComponent("UISprite");
        pages.Next_img = (UISprite)change.Next.transform.GetChild(0).GetComponent("UISprite");
        // UIImageButton goes on the button object because NGUIHost sends OnPress to the object
        // holding the collider. Its target is the picture child.
        pages.Pred_img_btn = change.Prev.gameObject.AddComponent<UIImageButton>();
        pages.Pred_img_btn.target = pages.Pred_img;
        pages.Next_img_btn = change.Next.gameObject.AddComponent<UIImageButton>();
        pages.Next_img_btn.target = pages.Next_img;

        GameObject ingame = Obj("ingame", root);
        scene.Ingame = ingame;
        GUI_Ingame hud = ingame.AddComponent<GUI_Ingame>();
        hud.Shadow = Sprite("top_bar", ingame, "shadow", 0, 430);
        hud.Shadow.gameObject.AddComponent<ScreenStretcher>().StretchType = ScreenStretchType.Horizontal;
        hud.LevelCount = Label("level_label", ingame, "");
        ScreenAligner aligner = hud.LevelCount.gameObject.AddComponent<ScreenAligner>();
        aligner.AlignTo = ScreenAlignType.TopCenter;
        aligner.Offset = new Vector2(0, -50);
        hud.Reset = Button("Reset", ingame, -250, 400);
        hud.LevelChange = Button("LevelChange", ingame, -130, 400);
        hud.Skip = Button("Skip", ingame, 130, 400);
        hud.More = Button("More", ingame, 250, 400);
        for (int i = 0; i < 3; i++)
        {
            // The three slots sit at x -150, 0 and 150. Each slot's picture is its first child and
            // its key sprite a second child with an empty sprite name.
            BaseButton slot = Button("slot" + i, ingame, -150 + 150 * i, -420, BaseButton.ButtonType.Slot);
            slot._sprite_slot = (UISprite)slot.transform.GetChild(0).GetComponent("UISprite");
            slot.SlotKeySprite_Slot = Sprite("slot" + i + "_key", slot.gameObject, "");
            hud.slots.Add(slot);
        }
        // GetField returns null if no non-public instance field of that name exists on Root, and
        // SetValue would then throw a NullReferenceException.
        typeof(Root).GetField("IngameElement", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(debug, ingame.transform);

        GameObject quit = Obj("quit", root);
        // At z -20 the quit dialog's buttons lie in front of the menu's buttons, so they take
        // touches where the two overlap.
        quit.transform.localPosition = new Vector3(0, 0, -20);
        GUI_Quit guiQuit = quit.AddComponent<GUI_Quit>();
        guiQuit.Yes_btn = Button("Yes", quit, -100, 0);
        guiQuit.No_btn = Button("No", quit, 100, 0);

        GameObject open = Obj("open", root);
        open.transform.localPosition = new Vector3(0, 0, -20);
        GUI_Open guiOpen = open.AddComponent<GUI_Open>();
        guiOpen.Open_btn = Button("Open", open, 0, 150);
        guiOpen.Friend_btn = Button("Friend", open, 0, 0);
        guiOpen.Quit_btn = Button("Close", open, 0, -150);

        // Each entry's name is its object's name: "menu", "levels", "ingame", "quit" and "open".
        // These are the names ScreenManager passes to Load, Enable, Disable and GetScreen.
        loader.screens = new ScreenLoader.ScreenLoaderEntry[5];
        GameObject[] screens = { menu, levelScreen, ingame, quit, open };
        for (int i = 0; i < screens.Length; i++)
            loader.screens[i] = new ScreenLoader.ScreenLoaderEntry { name = screens[i].name, gameObject = screens[i] };

        // Level 1: a plain door. Level 2: a door that opens with key1 from the inventory.
        // Level 3: GUI_Door_5, the stone and the open button.
        GameObject door1 = Obj("door_1", scene.Prefabs);
        Door(door1);
        GameObject door2 = Obj("door_2", scene.Prefabs);
        // The door opens with the code "key1", which matches the name of the key button placed
        // beside it.
        Door(door2).KeyCodeOpen = "key1";
        Button("key1", door2, 200, -250, BaseButton.ButtonType.Key);
        GameObject door3 = Obj("door_3", scene.Prefabs);
        GUI_Door_5 stone = door3.AddComponent<GUI_Door_5>();
        stone.Door = Door(door3);
        stone.Stone = Button("Stone", door3, -150, -250);
        // The stone is handed over twice: as its button and as its game object.
        stone._stone = stone.Stone.gameObject;
        stone.OpenButton = Button("OpenButton", door3, 200, -250);
        // The list order gives the level numbers: level n uses Doors[n - 1].
        levels.Doors = new List<GameObject> { door1, door2, door3 };

        // The objects wake in this order: managers first, then the loader, screen manager, sound,
        // date and finally the UI root. The plugin is added only once the scene is active.
        foreach (GameObject go in new[] { managers, loaderObject, screenManager, soundObject, date, root }) go.SetActive(true);
        PluginsManager.Instance.AddPlugin("ExamplePlugin");
        return scene;
    }
}
