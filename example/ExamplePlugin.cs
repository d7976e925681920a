// A small plugin, handed to the PluginsManager as a caller of that library would.
using System.Collections.Generic;
using UnityEngine;
using Velvovex;

public class ExamplePlugin : IEventListener
{
    public List<PluginEvent> Received = new List<PluginEvent>();

    public override void HandleEvent(PluginEvent eventType, PluginsManager manager)
    {
        Received.Add(eventType);
        Debug.Log("ExamplePlugin: " + eventType);
    }

    public override void DrawContent()
    {
    }

    public override void InitPluginKeys()
    {
        PluginKeys.Add("example");
    }
}
