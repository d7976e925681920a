/*
 * Exercises level flow, sprite animation and plugin management on a simulated engine host. Each
 * test advances frames and time with EngineHost.Frame and EngineHost.Run, acts through Player
 * clicks, and asserts on the state of LevelManager, ScreenLoader, SpriteAnimation or
 * PluginsManager. TestPlugin records every event it receives together with EngineHost.time, so the
 * plugin tests can check both which events arrived and when. PluginsManagerTests read the
 * manager's private plugins and initDelays lists through reflection to check the bookkeeping
 * behind AddPlugin and RemovePlugin.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Velvovex;
using Xunit;

/// <summary>
/// Listener that appends each event it is handed to Got and the host clock at that moment to Times,
/// so entries at the same index belong together; its drawing and key hooks do nothing.
/// </summary>
public class TestPlugin : IEventListener
{
    public List<PluginEvent> Got = new List<PluginEvent>();
    public List<float> Times = new List<float>();

    public override void HandleEvent(PluginEvent eventType, PluginsManager manager)
    {
        Got.Add(eventType);
        Times.Add(EngineHost.time);
    }

    public override void DrawContent() { }
    public override void InitPluginKeys() { }
}

/// <summary>
/// These subclasses give the manager distinct type names to add, find and remove, while keeping
/// TestPlugin's recording.
/// </summary>
public class SecondPlugin : TestPlugin { }
public class ThirdPlugin : TestPlugin { }

public class LevelTests : GameTest
{
    [Fact]
    public void PlainDoorOpensOnClickThenLeadsToTheNextLevelAndTheProgressIsSaved()
    {
        ScreenManager.Instance.LevelChangeOff();
        LevelManager.Instance.LoadLevel(1);
        // One frame after LoadLevel lets the loaded level settle before its Door child is fetched
        // from DoorsAction.
        EngineHost.Frame();
        BaseButton door = Child<BaseButton>(LevelManager.Instance.DoorsAction, "Door");

        // The first click starts the door opening and raises AntiClick; a second click while
        // AntiClick is active must not advance the level, so LevelCount stays at 1.
        Player.Click("Door");
        Assert.True(Opening(door));
        Assert.True(LevelManager.Instance.AntiClick.activeSelf);
        Player.Click("Door");
        Assert.Equal(1, LevelManager.Instance.LevelCount);

        // After one simulated second AntiClick is down again, and the next click moves to level 2,
        // updates the in-game label and raises EndLevel to 2.
        EngineHost.Run(1f);
        Assert.False(LevelManager.Instance.AntiClick.activeSelf);
        Player.Click("Door");
        Assert.Equal(2, LevelManager.Instance.LevelCount);
        Assert.Equal("2", GUI_Ingame.Instance.LevelCount.text);
        Assert.Equal(2, LevelManager.Instance.EndLevel);

        // After the reset and rebuild, a fresh LevelManager starts with EndLevel 1, and only
        // LoadDate brings back 2, showing that the reached level is kept in the saved data
        // LoadDate reads.
        EngineHost.Reset(false);
        Scene.Build();
        EngineHost.Frame();
        Assert.Equal(1, LevelManager.Instance.EndLevel);
        LevelManager.Instance.LoadDate();
        Assert.Equal(2, LevelManager.Instance.EndLevel);
    }

    [Fact]
    public void OpenDoorOnTheLastLevelReturnsToTheMenu()
    {
        // The prefab holds only a door; opening it and clicking again after a second must hide the
        // ingame screen, show the menu and leave EndLevel at 1.
        GameObject prefab = Prefab();
        Scene.Door(prefab);
        Load(prefab);
        Player.Click("Door");
        EngineHost.Run(1f);
        Player.Click("Door");
        Assert.True(ScreenLoader.instance.GetScreen("menu").activeSelf);
        Assert.False(ScreenLoader.instance.GetScreen("ingame").activeSelf);
        Assert.Equal(1, LevelManager.Instance.EndLevel);
    }

    [Fact]
    public void ResetLevelGivesAFreshCopyOfTheRunningDoor()
    {
        ScreenManager.Instance.LevelChangeOff();
        LevelManager.Instance.LoadLevel(1);
        EngineHost.Frame();
        // The container captured before Reset must be destroyed by it, which Unity's overloaded ==
        // reports as null; the new container holds a closed door of type Door and the level number
        // is unchanged.
        GameObject before = LevelManager.Instance.DoorsAction;
        Player.Click("Door");
        EngineHost.Run(1f);

        Player.Click("Reset");
        GameObject after = LevelManager.Instance.DoorsAction;
        BaseButton door = Child<BaseButton>(after, "Door");
        Assert.True(before == null);
        Assert.Equal(BaseButton.ButtonType.Door, door._buttonType);
        Assert.False(Opening(door));
        Assert.Equal(1, LevelManager.Instance.LevelCount);
    }

    /// <summary>
    /// Builds a standalone three-frame animation on a sprite that shows the first frame, so tests
    /// can watch spriteName step through a, b and c.
    /// </summary>
    static SpriteAnimation Animated()
    {
        GameObject go = new GameObject("anim");
        UISprite sprite = go.AddComponent<UISprite>();
        SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
        animation.Frames = new List<string> { "a", "b", "c" };
        sprite.spriteName = "a";
        return animation;
    }

    [Fact]
    public void SpriteAnimationPlaysToTheEndAndBackThenStops()
    {
        SpriteAnimation animation = Animated();
        UISprite sprite = animation.GetComponent<UISprite>();
        // With Auto_Play on and Repeat off, one second is enough to reach the last frame, and the
        // animation then clears Auto_Play itself.
        animation.Auto_Play = true;
        EngineHost.Run(1f);
        Assert.Equal("c", sprite.spriteName);
        Assert.False(animation.Auto_Play);

        // ReversOn plays backwards from c: 0.15 s reaches b, and another second reaches a and
        // stops with Auto_Play cleared again.
        animation.ReversOn();
        EngineHost.Run(0.15f);
        Assert.Equal("b", sprite.spriteName);
        EngineHost.Run(1f);
        Assert.Equal("a", sprite.spriteName);
        Assert.False(animation.Auto_Play);
    }

    [Fact]
    public void SpriteAnimationRepeatsAndStepsByHand()
    {
        SpriteAnimation animation = Animated();
        UISprite sprite = animation.GetComponent<UISprite>();
        animation.Repeat = true;
        animation.Auto_Play = true;
        List<string> seen = new List<string>();
        // With Repeat set, 40 frames are sampled and only changes of spriteName are recorded, so
        // the list shows frame order however long each frame lasts; after c it must wrap back to
        // a.
        for (int i = 0; i < 40; i++)
        {
            EngineHost.Frame();
            if (seen.Count == 0 || seen[seen.Count - 1] != sprite.spriteName) seen.Add(sprite.spriteName);
        }
        Assert.Equal(new[] { "a", "b", "c", "a", "b" }, seen.GetRange(0, 5));
        Assert.True(animation.Auto_Play);

        // With playback stopped, UP is expected to return to the first frame and NextSprite to
        // advance exactly one frame.
        animation.Auto_Play = false;
        animation.UP();
        Assert.Equal("a", sprite.spriteName);
        animation.NextSprite();
        Assert.Equal("b", sprite.spriteName);
    }
}

public class PluginsManagerTests : System.IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor and Dispose reset the host
    /// before and after every test.
    /// </summary>
    public PluginsManagerTests() { EngineHost.Reset(); }
    public void Dispose() { EngineHost.Reset(); }

    /// <summary>
    /// Reads a private instance field of the PluginsManager singleton by name and casts it to
    /// List&lt;T&gt;; the list is a reference type, so writes to the result, as with initDelays
    /// below, change the manager's own list.
    /// </summary>
    static List<T> List<T>(string field)
    {
        return (List<T>)typeof(PluginsManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PluginsManager.Instance);
    }

    /// <summary>
    /// Finds the PluginsHolder object and returns its component with the given type name cast to
    /// TestPlugin.
    /// </summary>
    static TestPlugin Plugin(string type)
    {
        return (TestPlugin)GameObject.Find("PluginsHolder").GetComponent(type);
    }

    [Fact]
    public void AddPluginRegistersOnceAndRemovePluginDropsItsDelay()
    {
        PluginsManager manager = PluginsManager.Instance;
        // Adding TestPlugin twice must register it once: the result is two plugins and two zero
        // delays, one per distinct name.
        manager.AddPlugin("TestPlugin");
        manager.AddPlugin("TestPlugin");
        manager.AddPlugin("SecondPlugin");
        manager.FixPluginsReferences();
        Assert.True(manager.HasPlugin("TestPlugin"));
        Assert.Equal(2, List<IEventListener>("plugins").Count);
        Assert.Equal(new List<float> { 0, 0 }, List<float>("initDelays"));

        // The second delay is set to 5 before the first plugin is removed, which checks that
        // RemovePlugin drops the delay at the same index, leaving SecondPlugin's 5 rather than
        // TestPlugin's 0.
        List<float>("initDelays")[1] = 5;
        manager.RemovePlugin("TestPlugin");
        Assert.False(manager.HasPlugin("TestPlugin"));
        Assert.True(manager.HasPlugin("SecondPlugin"));
        Assert.Equal(new List<float> { 5 }, List<float>("initDelays"));
    }

    [Fact]
    public void StartReachesEnabledPluginsAfterTheirDelaysAddUpThenInitCompletes()
    {
        PluginsManager manager = PluginsManager.Instance;
        manager.AddPlugin("TestPlugin");
        manager.AddPlugin("SecondPlugin");
        manager.AddPlugin("ThirdPlugin");
        List<float> delays = List<float>("initDelays");
        // Delays add up, so SecondPlugin's Start falls at 1 + 2 = 3 s: at 2.5 s only TestPlugin
        // has received an event and OnInitCompleteEvent has not fired.
        delays[0] = 1;
        delays[1] = 2;
        Plugin("ThirdPlugin").enabled = false;
        int completed = 0;
        System.Action done = () => completed++;
        // The handler goes on a static event, so it is removed in finally to keep it from counting
        // in later tests.
        PluginsManager.OnInitCompleteEvent += done;
        try
        {
            EngineHost.Run(2.5f);
            Assert.Single(Plugin("TestPlugin").Got);
            Assert.Empty(Plugin("SecondPlugin").Got);
            Assert.Equal(0, completed);
            // One more second passes the 3 s mark: SecondPlugin logs a single Start near 3,
            // ThirdPlugin gets nothing because it is disabled, and init completes exactly once.
            EngineHost.Run(1f);
            Assert.Equal(new[] { PluginEvent.Start }, Plugin("SecondPlugin").Got);
            Assert.InRange(Plugin("SecondPlugin").Times[0], 2.9f, 3.1f);
            Assert.Empty(Plugin("ThirdPlugin").Got);
            Assert.Equal(1, completed);
        }
        finally { PluginsManager.OnInitCompleteEvent -= done; }
    }

    [Fact]
    public void PauseResumeAndQuitReachEnabledPluginsOnly()
    {
        PluginsManager manager = PluginsManager.Instance;
        manager.AddPlugin("TestPlugin");
        manager.AddPlugin("SecondPlugin");
        Plugin("SecondPlugin").enabled = false;
        // The enabled plugin must log pause, unpause and quit in the order they are sent, and the
        // disabled one must log nothing.
        EngineHost.SendApplicationPause(true);
        EngineHost.SendApplicationPause(false);
        EngineHost.SendApplicationQuit();
        Assert.Equal(new[] { PluginEvent.OnAppPause, PluginEvent.OnAppUnPause, PluginEvent.OnAppQuit }, Plugin("TestPlugin").Got);
        Assert.Empty(Plugin("SecondPlugin").Got);
    }

    [Fact]
    public void RemoveNullPluginsDropsADestroyedPlugin()
    {
        PluginsManager manager = PluginsManager.Instance;
        manager.AddPlugin("TestPlugin");
        manager.AddPlugin("SecondPlugin");
        // DestroyImmediate removes the component at once, leaving a destroyed entry that
        // RemoveNullPlugins must drop from the plugins list.
        Object.DestroyImmediate(Plugin("TestPlugin"));
        manager.RemoveNullPlugins();
        Assert.Single(List<IEventListener>("plugins"));
        Assert.True(manager.HasPlugin("SecondPlugin"));
    }

    [Fact]
    public void AddCustomManagerGivesTheSameComponentTwice()
    {
        // Two calls for the same component type must return the same instance rather than adding a
        // second one.
        Assert.Same(PluginsManager.Instance.AddCustomManager<AudioSource>(), PluginsManager.Instance.AddCustomManager<AudioSource>());
    }
}
