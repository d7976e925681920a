using UnityEngine;

namespace Velvovex {
    /// <summary>
    /// IEventPublisher interface.
    /// Base for the plugin manager
    /// </summary>
	public interface IEventPublisher {
	    /// <summary>
	    /// pluginClass is a type name, which implementations resolve to a component on the plugins
	    /// holder.
	    /// </summary>
	    void AddPlugin(string pluginClass);
        void RemovePlugin(string pluginClass);
	}
}
