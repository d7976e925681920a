using UnityEngine;
using System.Collections.Generic;

namespace Velvovex{
    /// <summary>
    /// Abstract class
    /// All plugins have to inherit the IEventListener class
    /// </summary>
    public abstract class IEventListener : MonoBehaviour {
        /// <summary>
        /// Serialized so the keys survive scene and inspector reloads, but hidden because
        /// subclasses fill it through InitPluginKeys.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        protected List<string> pluginKeys;

        /// <summary>
        /// Handle an Event passed in parameter 
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="manager">PluginsManagerInstance (optionnal)</param>
        public abstract void HandleEvent (PluginEvent eventType, PluginsManager manager);

        //Custom method to declare GUI visual for inspectors.
        public abstract void DrawContent ();

        //Custom method to build the pluginKeys list.
        public abstract void InitPluginKeys();

        /// <summary>
        /// Never returns null: a missing list is replaced by an empty one on first read, so callers
        /// can add to it directly.
        /// </summary>
        public List<string> PluginKeys{
            get{
                if (pluginKeys == null) {
                    pluginKeys = new List<string> ();
                }
                return pluginKeys;
            }
            // Assigning null is allowed; the next read replaces it with an empty list.
            set{
                pluginKeys = value;
            }
        }
    }
}
