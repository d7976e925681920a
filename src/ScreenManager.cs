/*
 * ScreenManager switches screens by name through ScreenLoader and opens the menu in Start. GameOn
 * loads the saved progress, shows the in-game screen and loads the highest unlocked level. Each
 * frame, Escape lays the quit dialog over the menu or the open dialog over the game.
 */
using UnityEngine;

/// <summary>
/// Switches the game's screens through ScreenLoader; Escape (Android's back key) opens the quit
/// dialog on the menu and the open dialog in the game.
/// </summary>
public class ScreenManager : MonoBehaviour {

	private static ScreenManager _instance;

	public static ScreenManager Instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogError("Instance of ScreenManager wasn't find");
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance != null)
		{
			return;
		}
		_instance = this;
	}

	void Start()
	{
		MenuOn();
	}

	public void MenuOn()
	{
		ScreenLoader.instance.Load("menu");
	}

	public void GameOn()
	{
		// LoadDate must come before LoadLevel; otherwise EndLevel keeps its value in memory, 1 at
		// first.
		LevelManager.Instance.LoadDate();
		ScreenLoader.instance.Load("ingame");
		LevelManager.Instance.LoadLevel(LevelManager.Instance.EndLevel);
	}

	public void LevelChangeOn()
	{
		ScreenLoader.instance.Load("levels");
	}

	public void LevelChangeOff()
	{
		ScreenLoader.instance.Load("ingame");
	}

	public void OpenOff()
	{
		ScreenLoader.instance.Disable("open");
	}

	public void QuitOff()
	{
		ScreenLoader.instance.Disable("quit");
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The two checks are independent, and a dialog already shown is not enabled again.
			if (ScreenLoader.instance.GetScreen("menu").activeSelf && !ScreenLoader.instance.GetScreen("quit").activeSelf)
			{
				ScreenLoader.instance.Enable("quit");
			}
			if (ScreenLoader.instance.GetScreen("ingame").activeSelf && !ScreenLoader.instance.GetScreen("open").activeSelf)
			{
				ScreenLoader.instance.Enable("open");
			}
		}
	}
}
