using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Velvovex;

public enum PluginEvent {
    Start,
    OnAppPause,
    OnAppUnPause,
    OnAppQuit
}

/// <summary>
/// Class Plugins manager allow plugins to be handled easily with a singleton behaviour
/// Plugins need to inherit from the IEventListener abstract class
/// </summary>
public partial class PluginsManager : MonoBehaviour, Velvovex.IEventPublisher {
    private static PluginsManager instance;

    //Needed to have a separate gameObject holding the plugins for the singleton.
    private GameObject pluginsHolder;

    //Needed to have custom managers
    private GameObject customManagers;

    //Plugins List
    [SerializeField]
    private List<IEventListener> plugins;

    //Plugins' initialisation delays
    [SerializeField]
    private List<float> initDelays;

    public static PluginsManager Instance {
        get {
            // An existing "PluginsManager" object in the scene is reused before a new one is
            // built, so scene-placed setups keep their serialized lists.
            if (instance == null) {
                var pm = GameObject.Find ("PluginsManager");
                if(pm == null){
                    instance = new GameObject ("PluginsManager").AddComponent<PluginsManager> ();
                    instance.pluginsHolder = new GameObject ("PluginsHolder");
                    instance.pluginsHolder.transform.parent = instance.gameObject.transform;
                    instance.customManagers = new GameObject ("CustomManagers");
                    instance.customManagers.transform.parent = instance.gameObject.transform;
                    instance.plugins = new List<IEventListener> ();
                    instance.initDelays = new List<float> ();
                }else{
                    instance = pm.GetComponent<PluginsManager> ();
                    // Holder references are not serialized, so after a reload they are found again
                    // by name.
                    if (instance.pluginsHolder == null) {
                        instance.pluginsHolder = GameObject.Find ("PluginsHolder");
                    }
                    if (instance.customManagers == null) {
                        instance.customManagers = GameObject.Find ("CustomManagers");
                    }
                }
            }
            return instance;
        }
    }

    //A readable event treated just after the plugins init
    public static event Action OnInitCompleteEvent;

    /// <summary>
    /// Guards against lists left null when the component is added outside the Instance getter.
    /// </summary>
    private void Awake(){
        if (plugins == null) {
            plugins = new List<IEventListener> ();
        }
        if (initDelays == null) {
            initDelays = new List<float> ();
        }
    }

    /// <summary>
    /// Start method which initialize all the plugins
    /// </summary>
    private IEnumerator Start () {
        // plugins and initDelays are parallel lists, so initDelays must hold at least as many
        // entries as plugins or indexing throws.
        for (int i = 0; i < plugins.Count; i++) {
            if (plugins [i].enabled) {
                // Delays add up: each enabled plugin waits after the previous one started, so
                // delays 1 and 2 start the second plugin at about 3 seconds. Disabled plugins add
                // no wait.
                yield return new WaitForSeconds (initDelays [i]);
                plugins [i].HandleEvent (PluginEvent.Start, this);
            }
        }
        // Raised only after every enabled plugin has had its Start event, and is skipped if the
        // coroutine stops early.
        if (OnInitCompleteEvent != null) {
            OnInitCompleteEvent ();
        }
    }

    /// <summary>
    /// Called on pause or unpause
    /// </summary>
    /// <param name="isPause">If set to <c>true</c> is pause.</param>
    private void OnApplicationPause(bool isPause){
        if(isPause){
            HandlePluginsEvent(PluginEvent.OnAppPause);
        }else{
            HandlePluginsEvent(PluginEvent.OnAppUnPause);
        }
    }

    /// <summary>
    /// Called on application quit
    /// </summary>
    private void OnApplicationQuit(){
        HandlePluginsEvent(PluginEvent.OnAppQuit);
    }

    /// <summary>
    /// Handle all the plugins event
    /// </summary>
    /// <param name="plugEvent">Plugin event.</param>
    private void HandlePluginsEvent(PluginEvent plugEvent){
        // Disabled plugins receive no pause, resume or quit events.
        plugins.ForEach(p => {
            if (p.enabled) {
                p.HandleEvent (plugEvent, this);
            }
        });
    }

    /// <summary>
    /// Adds a plugin: the component of that class on the plugins holder, added if missing,
    /// registered once with an init delay of 0
    /// </summary>
    /// <param name="pluginClass">Plugin class.</param>
    public void AddPlugin(string pluginClass){
        var plugin = (IEventListener)pluginsHolder.GetComponent (pluginClass);
        if (plugin == null) {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
                var type = assembly.GetType (pluginClass);
                if (type != null) {
                    plugin = (IEventListener)pluginsHolder.AddComponent (type);
                    break;
                }
            }
        }
        if (plugin != null && !plugins.Contains (plugin)) {
            plugins.Add (plugin);
            initDelays.Add (0);
        }
    }

    /// <summary>
    /// Removes a plugin
    /// </summary>
    /// <param name="pluginClass">Plugin class.</param>
    public void RemovePlugin(string pluginClass){
        // The delay is removed first because IndexOf needs the plugin still in the list to locate
        // its paired delay.
        var plugin = pluginsHolder.GetComponent (pluginClass);
        // Remove first the initDelay
        initDelays.RemoveAt(plugins.IndexOf((IEventListener)plugin));
        plugins.Remove ((IEventListener)plugin);
        DestroyImmediate (plugin);
    }

    /// <summary>
    /// Test if the plugins manager has loaded a plugin
    /// </summary>
    /// <returns><c>true</c>, if plugin was hased, <c>false</c> otherwise.</returns>
    /// <param name="pluginClass">Plugin name.</param>
    public bool HasPlugin(string pluginClass){
        var plugin = (IEventListener)pluginsHolder.GetComponent (pluginClass);
        return plugin != null && plugins.Contains(plugin);
    }

    /// <summary>
    /// Fixs the plugins references if a inconsistency is detected between the plugin list
    /// and the holder object
    /// </summary>
    public void FixPluginsReferences(){
        // Plugins are matched by exact type, so a component whose type is already in the list is
        // not registered again.
        var p = new List<IEventListener> (pluginsHolder.GetComponents<IEventListener>());
        p.ForEach (r => {
            var isOK = false;
            plugins.ForEach (o => {
                if(o.GetType() == r.GetType()){
                    isOK = true;
                }
            });
            if(!isOK){
                Debug.LogWarning (r.GetType ().ToString () + " is not registered in the plugins manager, but it present in the holder. Registering.");
                AddPlugin(r.GetType ().ToString());
            }
        });
    }

    /// <summary>
    /// Removes the null plugins
    /// </summary>
    public void RemoveNullPlugins(){
        // Destroyed components compare equal to null under Unity's overloaded equality, so this
        // also drops entries whose component was destroyed.
        plugins.RemoveAll (p => p == null);
    }

    /// <summary>
    /// Returns the existing component of type T if there is one, so each type appears at most once
    /// on the holder.
    /// </summary>
    public T AddCustomManager<T>() where T : Component{
        T manager = customManagers.GetComponent<T> ();
        if (manager == null) {
            manager = customManagers.AddComponent<T> ();
        }
        return manager;
    }
}
