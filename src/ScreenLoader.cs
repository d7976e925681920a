/*
 * Keeps named screen objects and shows one at a time. Awake sets the static instance. Start builds
 * the name map from the inspector list and hides every screen. Load hides all, shows the named one
 * and starts the matching music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenLoader : MonoBehaviour
{
    public static ScreenLoader instance;

    public ScreenLoaderEntry[] screens;

    private Dictionary<string, GameObject> _dict = new Dictionary<string, GameObject>();

	private string lastScreenName = "main";

    /// <summary>
    /// One inspector entry. A name given twice makes Dictionary.Add throw in Start.
    /// </summary>
    [Serializable]
    public class ScreenLoaderEntry
    {
        public string name;
        public GameObject gameObject;
    }


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (var screen in screens)
        {
            _dict.Add(screen.name, screen.gameObject);
            Disable(screen.gameObject);
        }
    }

    /// <summary>
    /// Unknown names only log an error, so after such a call every screen stays hidden.
    /// </summary>
    public void Load(string screenName)
    {
        foreach (var gameObject in _dict.Values)
            Disable(gameObject);

        Enable(screenName);

        // Only the names "ingame" and "menu" start music.
        if (screenName == "ingame") SoundManager.Instance.MusicIngamePlay();
        if (screenName == "menu") SoundManager.Instance.MusicMenuplay();

        if (lastScreenName == "ingame")
        {
        }
        lastScreenName = screenName;
    }

    public void Enable(string screenName)
    {
        if (_dict.ContainsKey(screenName))
        {
            Enable(_dict[screenName].gameObject);
        }
        else
        {
            Debug.LogError("Screen with name " + screenName + " was not found in screen list, skipping.");
        }
    }

    public void Disable(string screenName)
    {
        if (_dict.ContainsKey(screenName))
        {
            Disable(_dict[screenName].gameObject);
        }
        else
        {
            Debug.LogError("Screen with name " + screenName + " was not found in screen list, skipping.");
        }
    }

    public void Enable(GameObject gameObject)
    {
        NGUITools.SetActive(gameObject, true);
    }

    public void Disable(GameObject gameObject)
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Returns null, after logging, for an unknown name.
    /// </summary>
    public GameObject GetScreen(string screenName)
    {
        if (_dict.ContainsKey(screenName))
        {
            return _dict[screenName];
        }
        else
        {
            Debug.LogError("Screen with name " + screenName + " was not found in screen list, skipping.");
            return null;
        }
    }

    /// <summary>
    /// Hides every screen when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        foreach (var gameObject in _dict.Values)
            Disable(gameObject);
    }
}
