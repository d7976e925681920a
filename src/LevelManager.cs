/*
 * The manager loads door levels and keeps progress, through a singleton that Instance hands out.
 * LoadLevel replaces the live copy (DoorsAction) with a fresh instance of Doors[level - 1] placed
 * under the in-game screen. NextLevel unlocks and saves the following level under the PlayerPrefs
 * key "EndLevel" before loading it; after the last door it returns to the menu.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the door levels into the in-game screen and keeps the player's progress.
/// </summary>
public class LevelManager : MonoBehaviour {

	private static LevelManager _instance;

	public List<GameObject> Doors = new List<GameObject>();
	public GameObject AntiClick;
	public GameObject DoorsAction;

	public int LevelCount = 1;
	public int EndLevel = 1;
	public bool OpenDoor;

	public int FinishLevel
	{
		get { return Doors.Count; }
	}

	public static LevelManager Instance
	{
		get
		{
			if (_instance == null)
			{
				Debug.LogError("Instance of LevelManager wasn't find");
			}
			return _instance;
		}
	}

	void Awake()
	{
		// The first instance to wake stays as Instance; any later one is ignored here.
		if (_instance != null)
		{
			return;
		}
		_instance = this;
	}

	public void LoadDate()
	{
		EndLevel = PlayerPrefs.GetInt("EndLevel", 1);
	}

	/// <summary>
	/// The level is 1-based and must lie between 1 and Doors.Count, or the list indexer throws. The
	/// old copy is destroyed first, and the HUD is refreshed after LevelCount is updated.
	/// </summary>
	public void LoadLevel(int level)
	{
		if (DoorsAction != null)
		{
			Destroy(DoorsAction);
		}
		GameObject prefab = Doors[level - 1];
		DoorsAction = Instantiate(prefab) as GameObject;
		DoorsAction.transform.parent = ScreenLoader.instance.GetScreen("ingame").transform;
		DoorsAction.transform.localPosition = prefab.transform.localPosition;
		DoorsAction.transform.localScale = prefab.transform.localScale;
		LevelCount = level;
		GUI_Ingame.Instance.UpdatGUI();
	}

	public void ResetLevel()
	{
		LoadLevel(LevelCount);
	}

	public void NextLevel()
	{
		// With 3 doors and EndLevel 2, finishing level 2 saves EndLevel 3 and loads level 3.
		// Finishing level 3 goes to the menu and saves nothing.
		if (LevelCount >= FinishLevel)
		{
			ScreenManager.Instance.MenuOn();
			return;
		}
		if (LevelCount >= EndLevel)
		{
			EndLevel = LevelCount + 1;
			PlayerPrefs.SetInt("EndLevel", EndLevel);
			PlayerPrefs.Save();
		}
		LoadLevel(LevelCount + 1);
	}

	public void OnSkipPurchaseSuccessed(bool success)
	{
		if (success)
		{
			NextLevel();
		}
	}
}
